/*
 * Builds a team ranking number for veteran team events by taking each age band's best placing
 * among the team's members and summing those values. For each of V40, V50, V60 and V70 it looks up
 * a finished individual event with the team event's gender mix and weapon. Along the way it writes
 * each member's own placing into PrimaryRankInEvent as a side effect. A lower total comes from
 * better placings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ValneTix.Common;

namespace ValneTix.Model.Core
{
    public static class TopVetInEachAge
    {
        /// <summary>
        /// A band with a matching event but no team member in it still adds its "worse than last"
        /// value, count + 1, while a band with no event adds nothing. Example: V40 has 20 results
        /// and the team's V40 members placed 3rd and 8th, so best40 = 3; V50 has 15 results and no
        /// V50 member, so best50 = 16; V60 and V70 have no events, so the rank is 3 + 16 = 19.
        /// </summary>
        public static float ComputeTeamRank(Team t)
        {
            Tournament tourn = t.ParentBaseEvent.ParentTournament;
            var ev = t.ParentBaseEvent;

            var fr40 = GetFinalResults(tourn, "V40", ev.GenderMix, ev.Weapon);
            var fr50 = GetFinalResults(tourn, "V50", ev.GenderMix, ev.Weapon);
            var fr60 = GetFinalResults(tourn, "V60", ev.GenderMix, ev.Weapon);
            var fr70 = GetFinalResults(tourn, "V70", ev.GenderMix, ev.Weapon);

            // The starting best is one past last place; the null-conditional leaves it null when
            // the band has no event.
            int? best40 = fr40?.Count + 1;
            int? best50 = fr50?.Count + 1;
            int? best60 = fr60?.Count + 1;
            int? best70 = fr70?.Count + 1;

            // Members whose vet category is not one of the four bands are skipped and their
            // PrimaryRankInEvent is left unchanged.
            foreach (var mem in t.EventFencers)
            {
                string vetAgeCategoryAbbr = mem.Fencer.GetVetAgeCategoryInEvent(ev);
                if (vetAgeCategoryAbbr == "V40")
                {
                    if (fr40 == null)
                    {
                        // With no event for the member's band, the member's own rank becomes 0 and
                        // the band's best stays null.
                        mem.PrimaryRankInEvent = 0.0f;
                    }
                    else
                    {
                        // A result belongs to the member when the first fencer of the result's
                        // competitor is that member's fencer.
                        var rec = fr40.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        if (rec != null && !rec.BlackCarded)
                        {
                            best40 = Math.Min(best40.Value, rec.FinalPlace.Value);
                            mem.PrimaryRankInEvent = (float)rec.FinalPlace.Value;
                        }
                        else
                        {
                            // A member with no result, or a black-carded one, is ranked one past
                            // last place, so the band best cannot get worse than its starting
                            // value.
                            best40 = Math.Min(best40.Value, fr40.Count + 1);
                            mem.PrimaryRankInEvent = fr40.Count + 1;
                        }
                    }
                }
                else if (vetAgeCategoryAbbr == "V50")
                {
                    if (fr50 == null)
                    {
                        mem.PrimaryRankInEvent = 0.0f;
                    }
                    else
                    {
                        var rec = fr50.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        if (rec != null && !rec.BlackCarded)
                        {
                            best50 = Math.Min(best50.Value, rec.FinalPlace.Value);
                            mem.PrimaryRankInEvent = (float)rec.FinalPlace.Value;
                        }
                        else
                        {
                            best50 = Math.Min(best50.Value, fr50.Count + 1);
                            mem.PrimaryRankInEvent = fr50.Count + 1;
                        }
                    }
                }
                else if (vetAgeCategoryAbbr == "V60")
                {
                    if (fr60 == null)
                    {
                        mem.PrimaryRankInEvent = 0.0f;
                    }
                    else
                    {
                        var rec = fr60.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        if (rec != null && !rec.BlackCarded)
                        {
                            best60 = Math.Min(best60.Value, rec.FinalPlace.Value);
                            mem.PrimaryRankInEvent = (float)rec.FinalPlace.Value;
                        }
                        else
                        {
                            best60 = Math.Min(best60.Value, fr60.Count + 1);
                            mem.PrimaryRankInEvent = fr60.Count + 1;
                        }
                    }
                }
                else if (vetAgeCategoryAbbr == "V70")
                {
                    if (fr70 == null)
                    {
                        mem.PrimaryRankInEvent = 0.0f;
                    }
                    else
                    {
                        var rec = fr70.FirstOrDefault(r => r.Competitor.EventFencers.First().Fencer == mem.Fencer);
                        if (rec != null && !rec.BlackCarded)
                        {
                            best70 = Math.Min(best70.Value, rec.FinalPlace.Value);
                            mem.PrimaryRankInEvent = (float)rec.FinalPlace.Value;
                        }
                        else
                        {
                            best70 = Math.Min(best70.Value, fr70.Count + 1);
                            mem.PrimaryRankInEvent = fr70.Count + 1;
                        }
                    }
                }
            }

            // Only bands with an event contribute. If no band has an event the rank is 0.
            int rank = 0;
            if (best40 != null)
                rank += best40.Value;
            if (best50 != null)
                rank += best50.Value;
            if (best60 != null)
                rank += best60.Value;
            if (best70 != null)
                rank += best70.Value;

            return rank;
        }

        /// <summary>
        /// Returns null, not an empty list, when no event matches, and ComputeTeamRank relies on
        /// that to tell a missing band from an empty one.
        /// </summary>
        private static List<FinalResult> GetFinalResults(Tournament tourn, string ageAbbr, GenderMix gender, Weapon weap)
        {
            List<FinalResult> res = null;
            // The event must be finished, individual, and match gender mix, weapon and age-limit
            // abbreviation. If several events match, only the first one is used.
            var ev = tourn.Events.FirstOrDefault(e => e.IsFinished && !e.IsTeam && e.GenderMix == gender &&
                e.Weapon == weap && e.AgeLimit != null && e.AgeLimit.Abbreviation == ageAbbr);
            if (ev != null)
            {
                res = ev.GetFinalResults(gender).ToList();
            }
            return res;
        }
    }
}
