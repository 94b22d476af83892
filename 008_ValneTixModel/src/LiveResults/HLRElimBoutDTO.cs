using ValneTix.Model.Core;
using System;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    public class HLRElimBoutDTO : HLRBaseDTO
    {
        public HLRElimBoutDTO(EliminationBout bout, EliminationTree tree, EliminationRound er)
            : base(HLR_DTOTypes.kElimBout, bout, tree)
        {
            // Only these three authorities run bye-less trees; every other authority shifts
            // displayed seeds down by the round's bye count.
            bool bHasByes = ((er.ParentEvent.Authority.Abbreviation != "USFA") &&
                             (er.ParentEvent.Authority.Abbreviation != "NCAA") &&
                             (er.ParentEvent.Authority.Abbreviation != "GHSFL"));
            BoutNum = bout.BoutIndex;
            TableNum = bout.ParentTable.TableNum;
            TableSize = bout.ParentTable.TableSize;
            StripNum = bout.StripNum;
            // "s" gives a sortable local time such as 2000-01-01T09:30:00 with no zone offset.
            StartTime = (bout.StartTime.HasValue) ? (bout.StartTime.Value.ToString("s")) : null;
            QuickID = bout.QuickID;

            // Information about team bouts
            if (bout.HasTeamMatch)
            {
                // -1 marks a bout with no team match.
                TeamEncVersion = bout.ITeamMatch.EncounterVersion;
                HasSetupTeamMatch = bout.ITeamMatch.AnyFencersSet;
            }
            else
            {
                TeamEncVersion = -1;
                HasSetupTeamMatch = false;
            }

            // An empty top slot sends a seed only when it is a bye; otherwise TopSeed stays null.
            if (bout.Competitor1 == null)
            {
                TopBye = bout.TopBye;
                if (bout.TopBye)
                {
                    TopSeed = bout.InherentSeedTop.ToString();
                }
            }
            else
            {
                TopCompGuid = bout.Competitor1.Guid.ToString("N").ToUpper();
                if (bHasByes)
                {
                    Seed seed = bout.TopSeed; // this is now a copy of the Seed struct not a reference.
                    // Example: seed 20 with 16 byes is shown as 4; the tie flag is kept.
                    int Offset = seed.Value - er.NumByes;
                    seed = bout.TopSeed;
                    seed = new Seed(Offset, seed.Tie); // this is now a temporary seed for the display only, which is used below.
                    TopSeed = seed.ToString();
                }
                else //bye-less USFA event
                {
                    // Since there is no real seed for a competitor coming from a bye
                    // bout, the seed is determined by its position in the next bout
                    // Use the illogical InherentSeed when competitor has no Seed of its own
                    TopSeed = bout.InherentSeedTop.ToString();
                }
            }
            if (bout.Competitor2 == null)
            {
                BottomBye = bout.BottomBye;
                if (bout.BottomBye)
                {
                    BottomSeed = bout.InherentSeedBottom.ToString();
                }
            }
            else
            {
                BottomCompGuid = bout.Competitor2.Guid.ToString("N").ToUpper();
                if (bHasByes)
                {
                    Seed seed = bout.BottomSeed;
                    int Offset = seed.Value - er.NumByes;
                    seed = bout.BottomSeed;
                    seed = new Seed(Offset, seed.Tie); // this is now a temporary seed for the display only, which is used below.
                    BottomSeed = seed.ToString();
                }
                else //bye-less USFA event
                {
                    // Since there is no real seed for a competitor coming from a bye
                    // bout, the seed is determined by its position in the next bout.
                    // Use the illogical InherentSeed when competitor has no Seed of its own
                    BottomSeed = bout.InherentSeedBottom.ToString();
                }
            }
            // Each remaining field is filled only when there is a winner; when there is none, only
            // the bye and special-seed fields are filled.
            bool bIncomplete;
            Competitor winner = bout.GetWinner(out bIncomplete);
            // Determine the winner
            if (winner != null)
            {
                WinnerGuid = winner.Guid.ToString("N").ToUpper();
                if (bHasByes)
                {
                    Seed seed = bout.WinnerSeed.Value;
                    int Offset = seed.Value - er.NumByes;
                    seed = bout.WinnerSeed.Value;
                    seed = new Seed(Offset, seed.Tie); // this is now a temporary seed for the display only, which is used below.
                    WinnerSeed = seed.ToString();
                }
                else if (bout.WinnerNextBout != null) //bye-less USFA event (except for last bout)
                {
                    // Since there is no real seed for a competitor coming from a bye
                    // bout, the seed is determined by its position in the next bout.
                    if (bout.IsTopBout)
                    {
                        WinnerSeed = bout.WinnerNextBout.InherentSeedTop.ToString();
                    }
                    else
                    {
                        WinnerSeed = bout.WinnerNextBout.InherentSeedBottom.ToString();
                    }
                }
                else
                {
                    // This must be the last bout in the tree. Usually final bouts (for gold
                    //medals) are double elims and will have both WinnerNextBout and LoserNextBout;
                    // However, if the last bout is a following bout, it is possible to not have
                    // a LoserNextBout and be the last bout. Ending position of last bout does
                    // not matter so just pass back the minimized inherent position. Should be 1.
                    WinnerSeed = (Math.Min(bout.InherentSeedTop, bout.InherentSeedBottom)).ToString();
                }
                // Determine the score
                if ((!bout.TopBye) && (!bout.BottomBye) && (!bout.DoubleWDX))
                {
                    Competitor loser = bout.GetLoser(false, out bIncomplete);
                    WDXReason? wdx = er.IsWDXInBout(bout, loser);
                    if (wdx != null)
                    {
                        WDXReason = wdx.Value.ToString();
                    }
                    else if (er.ScoreSheet == ScoreSheetType.Best2Of3)
                    {
                        // Three entries per side are read; the first undetermined pair ends the
                        // list. Each set is written winner first, e.g. "5 - 3, 2 - 5, 5 - 4".
                        var topScores = bout.TopScores;
                        var botScores = bout.BottomScores;
                        System.Text.StringBuilder builder = new System.Text.StringBuilder();
                        for (int i = 0; i < 3; i++)
                        {
                            var scTop = topScores.ElementAt(i);
                            var scBot = botScores.ElementAt(i);
                            if (scTop.Undetermined || scBot.Undetermined)
                            {
                                break;
                            }
                            else
                            {
                                if (i > 0) { builder.Append(", "); }
                                if (bout.Score1.Victory) { builder.AppendFormat("{0} - {1}", scTop.Score, scBot.Score); }
                                else { builder.AppendFormat("{0} - {1}", scBot.Score, scTop.Score); }
                            }
                        }
                        Score = builder.ToString();
                    }
                    else // left right, even for 3 touch but don't have to show
                    {
                        // Score is always written winner first, whichever side won.
                        if (bout.Score1.Victory) { Score = $"{bout.Score1} - {bout.Score2}"; }
                        else { Score = $"{bout.Score2} - {bout.Score1}"; }
                    }
                }

                // Determine the referees
                if (bout.Referee1 != null)
                {
                    Referee1Guid = bout.Referee1.Guid.ToString("N").ToUpper();
                }
                if (bout.Referee2 != null)
                {
                    Referee2Guid = bout.Referee2.Guid.ToString("N").ToUpper();
                }
                if (bout.Referee3 != null)
                {
                    Referee3Guid = bout.Referee3.Guid.ToString("N").ToUpper();
                }
                if (bout.Referee4 != null)
                {
                    Referee4Guid = bout.Referee4.Guid.ToString("N").ToUpper();
                }
            }
            else
            {
                // There is no winner due to a bye or doublewdx
                WinnerBye = bIncomplete;
                // Special Case: With USFA we do not want to logically continue the seeding
                // since it does not align with the next round due to taking 2 byes. The
                // seeding (expected in HLR.js) will be wrong in the next round and we will
                // not see the competitors that moved on show up.
                if (((bout.TopBye && bout.BottomBye) || bout.DoubleWDX) && er.NeedSpecialSeedingAfterDoubleBye)
                {
                    // Example: seeds 17 and 18 with 16 byes give "1".
                    WinnerSeed = (Math.Min(bout.TopSeed.Value, bout.BottomSeed.Value) - er.NumByes).ToString();
                }
                if (bout.DoubleWDX)
                {
                    // This fixed text is sent in place of a WDXReason name.
                    WDXReason = "BothWDX"; // special value.
                }
            }
        }

        #region Public properties (DTO fields)
        // Bout Related DTO fields
        public int BoutNum { get; }

        public int TableNum { get; }

        public int TableSize { get; }

        public string StripNum { get; }

        public string StartTime { get; }

        public string Score { get; }

        public int QuickID { get; }

        public string WDXReason { get; }

        public int TeamEncVersion { get; }

        public bool HasSetupTeamMatch { get; }

        // Competitor Related DTO fields
        public string TopCompGuid { get; }

        public string TopSeed { get; }

        public bool TopBye { get; }

        public string BottomCompGuid { get; }

        public string BottomSeed { get; }

        public bool BottomBye { get; }

        public string WinnerGuid { get; }

        public string WinnerSeed { get; }

        public bool WinnerBye { get; }

        // Referee Related DTO fields
        public string Referee1Guid { get; }

        public string Referee2Guid { get; }

        public string Referee3Guid { get; }

        public string Referee4Guid { get; }
        #endregion
    }
}
