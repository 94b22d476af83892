/*
 * Builds a DT_MEDALS standings message across every event of the tournament. Finished events use
 * final results, and unfinished ones use the current round's provisional places. Each place from 1
 * to 3 adds a MedalInfo and bumps its country's MedalCounts. The counts are then ranked twice, by
 * gold/silver/bronze and by total medals, using ComputeRank and ComputeTotalRank. The ranks and
 * the per-gender tallies from WriteMedalNumber go into the MedalStandings XML.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;


namespace ValneTix.Model {

    public class DT_MEDALS : ODFMessage {
        /// <summary>
        /// One medal won: the event, the place (1 to 3) and the country, kept so tallies can be
        /// filtered by country and gender later.
        /// </summary>
        class MedalInfo {
            public MedalInfo(FencingEvent ev, int medal, Country c) {
                Event = ev;
                Medal = medal;
                Country = c;
            }

            public FencingEvent Event { get; }
            public int Medal { get; }   // 1 gold, 2 silver, 3 bronze
            public Country Country { get; }
        }

        /// <summary>
        /// Running medal totals for one country plus the two rankings and their tie flags, filled
        /// in after all events are scanned.
        /// </summary>
        class MedalCounts {
            public MedalCounts(Country c) {
                Country = c;
            }

            public Country Country { get; }

            public int NumGold { get; set; }

            public int NumSilver { get; set; }
                
            public int NumBronze { get; set; }

            public int NumTotal { get { return NumGold + NumSilver + NumBronze; } }

            public int Rank { get; set; }

            public bool RankTie { get; set; }

            public int RankTotal { get; set; }

            public bool RankTotalTie { get; set; }
        }

        public DT_MEDALS(IUnitOfWork uow, Tournament t) : base(uow, t) { }

        /// <summary>
        /// curEvent only supplies the message date and the LastEvent code; the standings cover
        /// every event.
        /// </summary>
        public void Create(FencingEvent curEvent) {
            var medals = new List<MedalInfo>();
            var medalCountsList = new List<MedalCounts>();

            foreach (var ev in Tournament.Events) {
                if (ev.IsFinished)
                {
                    foreach (var r in ev.GetFinalResults(GenderMix.Mixed))
                    {
                        // Hidden and black-carded results never produce medals.
                        if (r.Hide || r.BlackCarded) continue;
                        var place = r.FinalPlace;
                        // Places 1 to 3 count, and a shared place counts once per result. Two
                        // fencers placed 3 give two bronzes.
                        if (place.Value > 0 && place.Value < 4)
                        {
                            medals.Add(new MedalInfo(ev, place.Value, r.Country));

                            // Countries are matched by reference, so each Country object gets at
                            // most one MedalCounts. The list keeps the order in which countries
                            // first won.
                            var medalCounts = medalCountsList.FirstOrDefault(c => c.Country == r.Country);
                            if (medalCounts == null)
                            {
                                medalCounts = new MedalCounts(r.Country);
                                medalCountsList.Add(medalCounts);
                            }

                            if (place.Value == 1) medalCounts.NumGold++;
                            else if (place.Value == 2) medalCounts.NumSilver++;
                            else if (place.Value == 3) medalCounts.NumBronze++;
                        }
                    }
                }
                else
                {
                    // Provisional standings: the tuple holds the competitor, place, withdrawal
                    // reason and a skip flag.
                    foreach (var tup in ev.CurrentRound.GetResultsSoFar())
                    {
                        var place = tup.Item2;
                        var wdxReason = tup.Item3;

                        // Entries flagged in the fourth item are skipped, as are those excluded
                        // with WDXReason.Exclude.
                        if (tup.Item4) continue;
                        if (wdxReason != null && wdxReason == WDXReason.Exclude) continue;
                        if (place.Value > 0 && place.Value < 4)
                        {
                            medals.Add(new MedalInfo(ev, place.Value, tup.Item1.Country));

                            var medalCounts =
                                medalCountsList.FirstOrDefault(c => c.Country == tup.Item1.Country);
                            if (medalCounts == null)
                            {
                                medalCounts = new MedalCounts(tup.Item1.Country);
                                medalCountsList.Add(medalCounts);
                            }

                            if (place.Value == 1) medalCounts.NumGold++;
                            else if (place.Value == 2) medalCounts.NumSilver++;
                            else if (place.Value == 3) medalCounts.NumBronze++;
                        }
                    }
                }
            }

            // Gold, then silver, then bronze, all descending. Countries equal on all three keep
            // their insertion order.
            var medalCountsSorted = medalCountsList.OrderByDescending(c => c.NumGold)
                .ThenByDescending(c => c.NumSilver)
                .ThenByDescending(c => c.NumBronze)
                .ToList();
            // curPlace is the 1-based position in the sorted list. lastPlace and lastCounts carry
            // the previous row so equal rows share a rank and the next distinct row skips ahead.
            // With A(2,1,0), B(1,0,0), C(1,0,0), D(0,2,0), the ranks are 1, 2, 2, 4.
            int curPlace = 1;
            int lastPlace = 0;
            MedalCounts lastCounts = null;
            foreach (var c in medalCountsSorted) {
                var place = ComputeRank(curPlace, lastPlace, c, lastCounts);
                lastPlace = place.Item1;
                var tie = place.Item2;
                c.Rank = lastPlace;
                c.RankTie = tie;
                // lastCounts is non-null here, because ComputeRank reports a tie only after the
                // first row. The earlier row is marked tied too, so both sides read RankEqual Y.
                if (tie) lastCounts.RankTie = true;

                lastCounts = c;

                ++curPlace;
            }

            // The same ranking on NumTotal alone. Continuing the example, A(3), D(2), B(1), C(1)
            // get total ranks 1, 2, 3, 3.
            var medalCountsTotalSorted = medalCountsList.OrderByDescending(m => m.NumTotal).ToList();
            curPlace = 1;
            lastPlace = 0;
            lastCounts = null;
            foreach (var c in medalCountsTotalSorted) {
                var place = ComputeTotalRank(curPlace, lastPlace, c, lastCounts);
                lastPlace = place.Item1;
                var tie = place.Item2;
                c.RankTotal = lastPlace;
                c.RankTotalTie = tie;
                if (tie) lastCounts.RankTotalTie = true;

                lastCounts = c;

                ++curPlace;
            }

            // No event is passed, so the unit is the discipline-level code rather than an event
            // code.
            string unit = RSCBuilder.Build(null);

            BeginMessage(ODFDocumentType.DT_MEDALS, unit, curEvent.DateAndTime);

            BeginCompetition();

            // Write MedalStandings
            m_writer.WriteStartElement("MedalStandings");

            // Stamped with the local clock in sortable "s" format, separate from the header date
            // taken from curEvent.
            m_writer.WriteAttributeString("DateTime", DateTime.Now.ToString("s"));
            m_writer.WriteAttributeString("LastEvent", RSCBuilder.Build(curEvent, ODFPhase.Final));
            m_writer.WriteAttributeString("TotalEvents", Tournament.Events.Count().ToString());
            // Counts finished events only; partially run events still add provisional medals
            // above.
            m_writer.WriteAttributeString("FinishedEvents", Tournament.Events.Count(e => e.IsFinished).ToString());

            //
            // Summary
            //
            m_writer.WriteStartElement("MedalSummary");

            // Events that are neither Mens nor Womens add only to the TOT line.
            WriteMedalNumber("M", medals.Where(m => m.Event.GenderMix == GenderMix.Mens).ToList());
            WriteMedalNumber("W", medals.Where(m => m.Event.GenderMix == GenderMix.Womens).ToList());
            WriteMedalNumber("TOT", medals);

            m_writer.WriteEndElement();


            //
            // MedalsTables
            //
            m_writer.WriteStartElement("MedalsTable");

            // Rows follow first-medal order, not rank. SortRank gives each row's 1-based position
            // in the sorted list.
            foreach (var count in medalCountsList) {
                m_writer.WriteStartElement("MedalLine");
                m_writer.WriteAttributeString("Rank", count.Rank.ToString());
                m_writer.WriteAttributeString("SortRank", (medalCountsSorted.IndexOf(count) + 1).ToString());
                m_writer.WriteAttributeString("RankEqual", count.RankTie ? "Y" : "N");

                m_writer.WriteAttributeString("RankTotal", count.RankTotal.ToString());
                m_writer.WriteAttributeString("SortRankTotal", (medalCountsTotalSorted.IndexOf(count) + 1).ToString());
                m_writer.WriteAttributeString("RankTotalEqual", count.RankTotalTie ? "Y" : "N");

                m_writer.WriteAttributeString("Organisation", count.Country.Abbreviation);
                m_writer.WriteStartElement("Description");
                m_writer.WriteAttributeString("OrganisationName", count.Country.Name);
                m_writer.WriteEndElement();

                WriteMedalNumber("M", medals.Where(m => m.Country == count.Country && m.Event.GenderMix == GenderMix.Mens).ToList());
                WriteMedalNumber("W", medals.Where(m => m.Country == count.Country && m.Event.GenderMix == GenderMix.Womens).ToList());
                WriteMedalNumber("TOT", medals.Where(m => m.Country == count.Country).ToList());
                m_writer.WriteEndElement();
            }

            m_writer.WriteEndElement();

            m_writer.WriteEndElement();
            // end MedalStandings

            EndCompetition();
            EndMessage();
        }

        /// <summary>
        /// Writes one MedalNumber element for a list. Type is always present, and Gold, Silver,
        /// Bronze and Total appear only when non-zero. An empty list yields an element carrying
        /// Type alone.
        /// </summary>
        private void WriteMedalNumber(string type, List<MedalInfo> medals) {
            var numGold = medals.Count(m => m.Medal == 1);
            var numSilver = medals.Count(m => m.Medal == 2);
            var numBronze = medals.Count(m => m.Medal == 3);
            m_writer.WriteStartElement("MedalNumber");
            m_writer.WriteAttributeString("Type", type);
            if(numGold > 0) m_writer.WriteAttributeString("Gold", numGold.ToString());
            if(numSilver > 0) m_writer.WriteAttributeString("Silver", numSilver.ToString());
            if(numBronze > 0) m_writer.WriteAttributeString("Bronze", numBronze.ToString());
            if(numGold + numSilver + numBronze > 0) 
                m_writer.WriteAttributeString("Total", (numGold + numSilver + numBronze).ToString());
            m_writer.WriteEndElement();
        }

        /// <summary>
        /// Returns the place and whether it ties the previous row. A row ties only when gold,
        /// silver and bronze all match, and then it reuses lastPlace. Otherwise it takes its own
        /// position curPlace.
        /// </summary>
        private (int, bool) ComputeRank(int curPlace, int lastPlace, MedalCounts curCounts, MedalCounts lastCounts) {
            if (lastCounts == null)
                return (curPlace, false);

            if (curCounts.NumGold != lastCounts.NumGold) return (curPlace, false);
            if (curCounts.NumSilver != lastCounts.NumSilver) return (curPlace, false);
            if (curCounts.NumBronze != lastCounts.NumBronze) return (curPlace, false);
            return (lastPlace, true);
        }

        /// <summary>
        /// Same rule as ComputeRank, comparing only NumTotal.
        /// </summary>
        private (int, bool) ComputeTotalRank(int curPlace, int lastPlace, MedalCounts curCounts, MedalCounts lastCounts) {
            if (lastCounts == null)
                return (curPlace, false);

            if (curCounts.NumTotal != lastCounts.NumTotal) return (curPlace, false);
            return (lastPlace, true);
        }
    }
}
