/*
 * Carries the settings for creating the next round: the constructor sets the round type, last DE
 * table and round number, and property setters fill in the rest.
 */
using System;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
  public class NewRoundParams
  {
    /// <summary>
    /// FenceOffForThird starts false and DelayUntil starts at DateTimeUtil.MinDate; NewRoundNum can
    /// only be set here.
    /// </summary>
    public NewRoundParams(NewRoundType roundType, int endDE, int roundNum)
    {
      RoundType = roundType;
      EndDETable = endDE;
      FenceOffForThird = false;
      NewRoundNum = roundNum;
      DelayUntil = DateTimeUtil.MinDate;
    }

    public NewRoundType RoundType { get; set; }
    public RoundType LastRoundType { get; set; }

    public bool GroupedPools { get; set; }

    public int EndDETable { get; set; }

    public int RandomizeStartSeed { get; set; }

    public int RandomizeEndSeed { get; set; }

    public bool FenceOffForThird { get; set; }

    public int NewRoundNum { get; private set; }

    public int NumByesToNextRound { get; set; }

    public int RepApfSize { get; set; }

    public bool PartialAPF { get; set; }

    public int VideoFrom { get; set; }

    public int CallRoomFrom { get; set; }

    public ScoreSheetType ScoreSheet { get; set; }

    public DateTime DelayUntil { get; set; }
  }
}
