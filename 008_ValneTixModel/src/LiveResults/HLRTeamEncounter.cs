/*
 * Builds the live-results record for one encounter within a team match. The record holds the
 * position label shown for each side, the fencers' guids and the scores. Labels depend on the team
 * type. Six-weapon events use a fixed table indexed by encounter number, para mixed and relay
 * events ask the encounter for a position, and all other events use the side's number, with "R"
 * for a reserve. Discrete-bout events report score text instead of numeric scores.
 */
using ValneTix.Model.Core;
using System;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    public class HLRTeamEncounter : HLRBaseDTO
    {
        public HLRTeamEncounter(ITeamMatch tm, ITeamEncounter enc)
            :base(HLR_DTOTypes.kTeamEncounter, enc, tm.ParentBout)
        {
            EncounterVersion = tm.EncounterVersion;
            EncounterNum = enc.EncounterNum;

            FencingEvent ev = tm.ParentBout.ParentRound.ParentEvent;
            IsPoolMatch = tm.ParentBout.ParentRound.RoundType == RoundType.Pool;

            // The table has six entries, indexed by EncounterNum - 1, so encounter numbers 1 to 6
            // are expected. When SixWeaponMenFirst has no value, the same order as false is used.
            string[] isNums = null;
            if(ev.TeamType == TeamType.SixWeapon)
            {
                if(ev.SixWeaponMenFirst.HasValue)
                    isNums = ev.SixWeaponMenFirst.Value ? new string[] { "MS", "FS", "MF", "FF", "ME", "FE" } : new string[] { "FS", "MS", "FF", "MF", "FE", "ME" };
                else
                    isNums = new string[] { "FS", "MS", "FF", "MF", "FE", "ME" };
            }


            // A side with no fencer assigned still gets a label, but its guid is null. The
            // six-weapon table is not used for an empty side.
            if(enc.FencerRight == null)
            {
                if(ev.TeamType == TeamType.ParaMixed || ev.TeamType == TeamType.ParaRelay)
                    NumRight = enc.GetRightPosition();
                else
                    NumRight = enc.NumRight.ToString();
                FencerRightGuid = null;
            }
            else
            {
                if(isNums != null) // 6 Weapon
                {
                    // Example: encounter 3 with men first gives "MF", and if that fencer is one of
                    // the match's reserves, the label becomes "MF(R)".
                    NumRight = isNums[enc.EncounterNum - 1];                    

                    if(tm.AllReserves.Contains(enc.FencerRight))
                        NumRight += "(R)";
                }
                else if(ev.TeamType == TeamType.ParaMixed || ev.TeamType == TeamType.ParaRelay)
                {
                    NumRight = enc.GetRightPosition();
                }
                else
                {
                    // Outside six-weapon and para teams, a reserve is shown only as "R", replacing
                    // the number.
                    NumRight = tm.AllReserves.Contains(enc.FencerRight) ? "R" : enc.NumRight.ToString();
                }
                
                FencerRightGuid = enc.FencerRight.Guid.ToString("N").ToUpper();
            }
            
            if(enc.FencerLeft == null)
            {
                if(ev.TeamType == TeamType.ParaMixed || ev.TeamType == TeamType.ParaRelay)
                    NumLeft = enc.GetLeftPosition();
                else
                    NumLeft = enc.NumLeft.ToString();
                FencerLeftGuid = null;
            }
            else
            {
                if(isNums != null) // 6 Weapon 
                {
                    NumLeft = isNums[enc.EncounterNum - 1];                    

                    if(tm.AllReserves.Contains(enc.FencerLeft))
                        NumLeft += "(R)";
                }
                else if(ev.TeamType == TeamType.ParaMixed || ev.TeamType == TeamType.ParaRelay)
                {
                    NumLeft = enc.GetLeftPosition();
                }
                else
                {
                    NumLeft = tm.AllReserves.Contains(enc.FencerLeft) ? "R" : enc.NumLeft.ToString();
                }
                
                FencerLeftGuid = enc.FencerLeft.Guid.ToString("N").ToUpper();
            }

            ScoreRight = null;
            ScoreLeft = null;
            // Discrete-bout events fill only the string scores, leaving both numeric scores null.
            if(ev.TeamType == TeamType.DiscreteBout)
            {
                DBScoreLeft = enc.BoutScoreLeft.VDScore;
                DBScoreRight = enc.BoutScoreRight.VDScore;
            }
            else
            {
                // A score of -1 means none has been recorded, and it is sent as null.
                if(enc.ScoreRight != -1)
                    ScoreRight = enc.ScoreRight;
                if(enc.ScoreLeft != -1)
                    ScoreLeft = enc.ScoreLeft;
            }
        }

        public int EncounterVersion { get; }
        public int EncounterNum { get; }

        public string NumRight { get; }
        public string FencerRightGuid { get; }
        public int? ScoreRight { get; }
        public string DBScoreRight { get; }

        public string NumLeft { get; }
        public string FencerLeftGuid { get; }
        public int? ScoreLeft { get; }
        public string DBScoreLeft { get; }

        public bool IsPoolMatch { get; }
    }
}
