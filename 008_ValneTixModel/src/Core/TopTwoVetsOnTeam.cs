/*
 * Scores a veterans team as the sum of its two lowest veteran ranks. Each member is placed in the
 * finished individual event of their own veteran category, with a fallback of results plus one.
 * The rank is written back to the member's PrimaryRankInEvent, so this call changes team members
 * as well as returning the score.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public static class TopTwoVetsOnTeam
    {
        public static float ComputeTeamRank(Team t)
        {
            Tournament tourn = t.ParentBaseEvent.ParentTournament;
            FencingEvent ev = t.ParentBaseEvent;

            string currentVetAge, olderVetAge;
            // GRVET teams draw on V60 and V70 events. Every other age limit uses V40 and V50.
            if (t.ParentBaseEvent.AgeLimit.Abbreviation == "GRVET")
            {
                currentVetAge = "V60";
                olderVetAge = "V70";
            }
            else
            {
                currentVetAge = "V40";
                olderVetAge = "V50";
            }

            // These hold the current and older category results for the team's gender and weapon.
            // They are null when no such finished individual event exists.
            List<FinalResult> allVet40Mens = GetFinalResults(tourn, currentVetAge, ev.GenderMix, ev.Weapon);
            List<FinalResult> allVet50Mens = GetFinalResults(tourn, olderVetAge, ev.GenderMix, ev.Weapon);
            // Both slots start one past the last V40 place, so with 20 results they start at 21.
            // When there are no V40 results, both slots start one past the last V50 place, or at 0 when neither has results.
            int teammateValue1 = allVet40Mens != null ? allVet40Mens.Count + 1 : (allVet50Mens != null ? allVet50Mens.Count + 1 : 0);
            int teammateVal2 = teammateValue1;

            //this should update the competitor's universal rank in the event
            foreach (EventFencer mem in t.EventFencers)
            {
                string ageMem = mem.Fencer.GetVetAgeCategoryInEvent(ev);
                // A member in neither category keeps rank 0. Since 0 is at or below any slot, it
                // takes the lowest slot.
                int memVetRank = 0;
                if (ageMem == currentVetAge)
                {
                    if (allVet40Mens == null)
                        mem.PrimaryRankInEvent = 0;
                    else
                    {
                        FinalResult fr = allVet40Mens.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        // A black-carded or absent member gets one past the result count, for
                        // example 21 with 20 results.
                        if (fr != null && !fr.BlackCarded)
                            memVetRank = fr.FinalPlace.Value;
                        else
                            memVetRank = allVet40Mens.Count + 1;
                    }
                }
                else if (ageMem == olderVetAge)
                {
                    if (allVet50Mens == null)
                        mem.PrimaryRankInEvent = 0;
                    else
                    {
                        FinalResult fr = allVet50Mens.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        if (fr != null && !fr.BlackCarded)
                            memVetRank = fr.FinalPlace.Value;
                        else
                            memVetRank = allVet50Mens.Count + 1;
                    }
                }

                // Keeps the two lowest ranks seen. Starting at 21 and 21, members 5, 12 and 3 go
                // to (5, 21), then (5, 12), then (3, 5), which returns 8.
                if (memVetRank <= teammateValue1)
                {
                    teammateVal2 = teammateValue1;
                    teammateValue1 = memVetRank;
                }
                else if (memVetRank <= teammateVal2)
                {
                    teammateVal2 = memVetRank;
                }

                mem.PrimaryRankInEvent = memVetRank;
            }

            return teammateValue1 + teammateVal2;
        }

        /// <summary>
        /// Uses the first finished individual event that matches gender, weapon and age
        /// abbreviation. It returns null rather than an empty list when none exists, which callers
        /// test for.
        /// </summary>
        private static List<FinalResult> GetFinalResults(Tournament tourn, string ageAbbr, GenderMix gender, Weapon weap)
        {
            List<FinalResult> rtn = null;
            FencingEvent individualEvent = tourn.Events.FirstOrDefault(e => e.IsFinished && !e.IsTeam && e.GenderMix == gender && e.Weapon == weap && e.AgeLimit != null && e.AgeLimit.Abbreviation == ageAbbr);
            if (individualEvent != null)
                rtn = individualEvent.GetFinalResults(gender).ToList();              

            return rtn;
        }
    }
}
