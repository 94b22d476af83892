/*
 * Ranks countries by Grand Prix points summed over the tournament's finished events. The
 * constructor scans final results placed 1 to 64 and skips black-carded, scratched, hidden,
 * countryless or unfinished ones. It then asks each round of the event, through the visitor
 * methods, whether the competitor counts, and only an elimination round can answer yes. Counted
 * results add points from GetPoints, which picks the individual or team scale and applies an
 * event-type multiplier. Countries are sorted by total and given places, with near-equal totals
 * sharing a place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    class NationsGrandPrixReport : TabularReport, IRoundVisitor
    {
        public NationsGrandPrixReport(Tournament t) : base(Strings.NationsGrandPrixReport_Nations__Grand_Prix_Ranking, null, t)
        {
            // Sorting is off so rows keep the computed place order.
            m_bSortable = false;

            AddNumericColumn(Strings.FinalResultsReport_Place);
            AddStringColumn(Strings.MedalsByCountryReport_Country);
            AddNumericColumn(Strings.MedalsByCountryReport_Total);

            // One entry per country holding its running total, which is updated in place when that
            // country scores again.
            List<WritableTuple<Country, float>> results = new List<WritableTuple<Country, float>>();
            foreach (var ev in t.Events.Where(e => e.IsFinished).ToList())
                foreach (var res in ev.GetFinalResults(GenderMix.Mixed).Where(r => r.FinalPlace.Value >= 1 && r.FinalPlace.Value <= 64).ToList())
                    if (!res.BlackCarded && !res.ScratchedNoShow && !res.Hide && res.Country != null)  // skip black-carded, scratched, hidden, and countryless results
                    {
                        if (!res.FinalPlace.DidNotFinish)
                        {
                            var ranked = false;
                            // Rounds are asked in order and the first true ends the search.
                            // Registration, pool and results rounds always answer false, so a
                            // result counts only if an elimination round accepts the competitor.
                            foreach (var r in ev.Rounds)
                            {
                                if ((bool) r.AcceptVisitor(this, res.Competitor))
                                {
                                    ranked = true;
                                    break;
                                }
                            }

                            if (ranked)  // Withdrawn without penalty (WDX) doesn't count for Grand Prix scores, but does for medals.
                            {
                                var points = GetPoints(ev, res.FinalPlace.Value);
                                // The first scoring result for a country creates its entry, and
                                // later ones add to it.
                                var t1 = results.FirstOrDefault(p => p.Item1 == res.Country);
                                if (t1 == null)
                                    results.Add(new WritableTuple<Country, float>(res.Country, points));
                                else
                                    t1.Item2 += points;
                            }
                        }
                    }

            // OrderByDescending is stable, so countries with equal totals keep the order in which
            // they first scored.
            results = results.OrderByDescending(p => p.Item2).ToList();

            // A tied row reuses the previous place while place keeps counting every row. For
            // example, totals 96, 96 and 80 get places 1, 1 and 3.
            int place = 1, prevPlace = 0;
            float prevScore = 0;
            foreach (var r in results)
            {
                var row = new List<object>();
                var myScore = r.Item2;

                // tie
                if (Math.Abs(myScore - prevScore) < 0.01f)
                    row.Add(prevPlace);
                // not a tie
                else
                    row.Add(place);

                row.Add(r.Item1.Abbreviation);
                row.Add(myScore);
                AddRowData(row.ToArray());

                prevScore = myScore;
                // The place is read back from the row so that a run of ties keeps the first tied
                // place.
                prevPlace = (int) row[0];
                place += 1;
            }
        }

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return false;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            return false;
        }

        /// <summary>
        /// Searches only the first table of the first tree for the competitor's bout. A competitor
        /// not found there does not count.
        /// </summary>
        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            var comp = (Competitor) args[0];
            var bout = er.Trees.First().Tables.First().Bouts.FirstOrDefault(b => b.Competitor1 == comp || b.Competitor2 == comp);
            if (bout == null)
                return false;

            var wdx = er.IsWDXInBout(bout, comp);
            // Only a MedicalWithdraw reason excludes the competitor; any other reason, or none,
            // still counts.
            if (wdx != null && wdx == WDXReason.MedicalWithdraw) // a WDX by the competitor does not count
                return false;

            return true;
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return false;
        }

        /// <summary>
        /// Team events get 2 at world championships and 1 otherwise. Individual events get 1.5 for
        /// youth or U17 worlds, 2.5 for world championships, 3 for Grand Prix and 1 for anything
        /// else.
        /// </summary>
        static float GetMultiplier(FencingEvent ev)
        {
            var mult = 1f; // individual cadet+
            if (ev.IsTeam)
            {
                if (ev.FIEEventType == FIEEventType.WorldChampionships)
                    return 2f;
                return 1f;
            }
            if (ev.FIEEventType == FIEEventType.Youth || ev.FIEEventType == FIEEventType.U17Worlds)  // individual youth, u17 worlds
                mult = 1.5f;
            if (ev.FIEEventType == FIEEventType.WorldChampionships)  // individual senior worlds
                mult = 2.5f;
            if (ev.FIEEventType == FIEEventType.GrandPrix)  // grand prix
                mult = 3f;
            return mult;
        }

        /// <summary>
        /// Rank is the final place, and the event's team flag selects which scale applies.
        /// </summary>
        public static float GetPoints(FencingEvent ev, int rank)
        {
            if (ev.IsTeam)
                return GetTeamPoints(ev, rank);
            else
                return GetIndividualPoints(ev, rank);
        }

        static float GetIndividualPoints(FencingEvent ev, int rank)
        {
            float mult = GetMultiplier(ev);

            // Ranks 1 to 4 have fixed values and the rest fall into bands, with ranks past 256
            // scoring 0. For example, an individual 5th place at world championships falls in the
            // 8-or-better band: 14 × 2.5 = 35.
            switch (rank)
            {
                case 1: return 32f * mult;
                case 2: return 26f * mult;
                case 3: return 20f * mult;
                case 4: return 18f * mult;
                default:
                    {
                        if (rank <= 8)
                            return 14f * mult;
                        else if (rank <= 16)
                            return 8f * mult;
                        else if (rank <= 32)
                            return 4f * mult;
                        else if (rank <= 64)
                            return 2f * mult;
                        else if (rank <= 96)
                            return 1f * mult;
                        else if (rank <= 128)
                            return 0.5f * mult;
                        else if (rank <= 256)
                            return 0.25f * mult;
                        else
                            return 0;
                    }
            }
        }

        static float GetTeamPoints(FencingEvent ev, int rank)
        {
            float mult = GetMultiplier(ev);
            switch(rank)
            {
                case 1: return 64 * mult;
                case 2: return 52 * mult;
                case 3: return 40 * mult;
                case 4: return 36 * mult;
                case 5: return 32 * mult;
                case 6: return 30 * mult;
                case 7: return 28 * mult;
                case 8: return 26 * mult;
                default:
                    {
                        // Places 9 to 16 score 34 minus the place, from 25 down to 18, times the
                        // multiplier. For example, 12th at team world championships gives 22 × 2 =
                        // 44.
                        if (rank <= 16)
                            return (34 - rank) * mult;
                        else if (rank <= 32)
                            return 8 * mult;
                        else if (rank <= 64)
                            return 4 * mult;
                        else
                            return 0;
                    }
            }
        }
    }
}
