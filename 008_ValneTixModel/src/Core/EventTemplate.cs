/*
 * Describes an event format as an ordered list of round templates with per-language descriptions.
 * ApplyToEvent walks the templates in the order AddRound received them, starting from the
 * checked-in count. For each template that applies it emits a RoundFormat and carries forward the
 * number of fencers advancing, meaning those promoted plus byes. With bIncludeActual, the event's
 * existing rounds are visited through IRoundVisitor, and their byes, pool layout, promotions and
 * elimination settings replace the template values.
 */
namespace ValneTix.Model.Core
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    public class EventTemplate : IRoundVisitor
    {
        public EventTemplate(string id)
        {
            // The ID is stored upper-cased, so the "IWAS_SR_WC" check in ApplyToEvent matches
            // however the caller cased it.
            m_id = id.ToUpper();
        }

        public string ID { get { return m_id; } }
        public IEnumerable<RoundTemplate> Rounds { get { return m_rounds; } }

        public void AddRound(RoundTemplate rt)
        {
            m_rounds.Add(rt);
        }

        public void AddDescription(string lang, string desc)
        {
            // Keys are lower-cased. Dictionary.Add throws if the same language is added twice.
            m_descriptions.Add(lang.ToLowerInvariant(), desc);
        }

        /// <summary>
        /// Lookup tries the full culture first, then the two-letter code, then "en-us". For
        /// example, "FR-CA" with "fr" returns the "fr" text if no "fr-ca" entry exists. A
        /// KeyNotFoundException results if none of the three was added.
        /// </summary>
        public string GetDescription(string langFull, string langTwoLetter)
        {
            langFull = langFull.ToLowerInvariant();
            if (m_descriptions.ContainsKey(langFull))
                return m_descriptions[langFull];
            langTwoLetter = langTwoLetter.ToLowerInvariant();
            if (m_descriptions.ContainsKey(langTwoLetter))
                return m_descriptions[langTwoLetter];
            return m_descriptions["en-us"];
        }

        public IEnumerable<RoundFormat> ApplyToEvent(FencingEvent ev, bool bIncludeActual)
        {
            List<RoundFormat> formats = new List<RoundFormat>();

            // This count is replaced after each emitted round by that round's promotions plus
            // byes.
            int nFencers = ev.CheckedInCompetitors.Count();
            int roundNum = 1;
            foreach (RoundTemplate t in m_rounds)
            {
                // roundNum is used as a zero-based index, so the first template is paired with the
                // event's round at index 1. The result is null when the event has fewer rounds.
                // roundNum only advances when a format is emitted.
                Round actualRound = ev.Rounds.ElementAtOrDefault(roundNum);

                int byes = t.NumByes;
                // For this template's first round, under a WP/IWAS authority, individual events in
                // wheelchair category A or B replace the template byes. There are 2 more byes for
                // every 6 fencers from 16 upward: 30 fencers give 8 byes and 22 poolers. Fewer
                // than 16 fencers keep the template value.
                if (roundNum == 1 && m_id == "IWAS_SR_WC" && AuthDataFactory.IsWPForIWAS(ev.Authority.Abbreviation) && !ev.IsTeam)
                {
                    if (ev.Wheelchair == WheelchairCategory.A || ev.Wheelchair == WheelchairCategory.B)
                    {
                        if (nFencers >= 16 && nFencers <= 21)
                            byes = 4;
                        else if (nFencers >= 22 && nFencers <= 27)
                            byes = 6;
                        else if (nFencers >= 28 && nFencers <= 33)
                            byes = 8;
                        else if (nFencers >= 34 && nFencers <= 39)
                            byes = 10;
                        else if (nFencers >= 40 && nFencers <= 45)
                            byes = 12;
                        else if (nFencers >= 46 && nFencers <= 51)
                            byes = 14;
                        else if (nFencers >= 52)
                            byes = 16;
                    }
                }
                // Byes from an existing round override both the template value and the wheelchair
                // table.
                if (bIncludeActual && actualRound != null)
                    byes = actualRound.NumByes;

                int poolers = nFencers - byes;

                // Pool rounds
                PoolRoundTemplate ptr = t as PoolRoundTemplate;
                if (ptr != null)
                {
                    int promote;
                    // A cut applies only when enough fencers pool. A nonzero PromoteTopN wins,
                    // capped at poolers; otherwise the percentage is rounded up, so 23 poolers at
                    // 80 promote 19. Below MinNeededForCut everyone is promoted.
                    if (poolers >= ptr.MinNeededForCut)
                    {
                        if (ptr.PromoteTopN != 0)
                            promote = System.Math.Min(ptr.PromoteTopN, poolers);
                        else
                            promote = (int)System.Math.Ceiling((double)(poolers * ptr.PromotePercentFrom / 100.0));
                    }
                    else
                    {
                        promote = poolers;
                    }

                    PoolRoundFormat prf;
                    // An existing pool round is described by VisitPoolRound, and its own
                    // NumToPromote replaces the computed cut.
                    if (bIncludeActual && actualRound != null && actualRound.RoundType == RoundType.Pool)
                    {
                        prf = (PoolRoundFormat)actualRound.AcceptVisitor(this, roundNum, poolers, byes, ptr.NumRoundsToCombineResults);
                        promote = prf.NumToPromote;
                    }
                    else
                    {
                        prf = new PoolRoundFormat(roundNum, poolers, byes, promote, ptr.NumRoundsToCombineResults, 0, 0, 0, 0, ptr.Grouped);
                    }
                    formats.Add(prf);
                    nFencers = promote + byes;
                    roundNum++;
                }

                // Direct Elimination rounds
                DERoundTemplate dert = t as DERoundTemplate;
                // Each template is tested against every round kind in turn; a template matching
                // none of them emits nothing.
                if (dert != null)
                {
                    int fenceDownTo = dert.FenceDownTo;
                    bool fenceOffThird = dert.FenceOffThird;
                    int randomizeTopN = dert.RandomizeTopN;
                    // Only a single-elimination round overrides the template's fence-down-to and
                    // third-place settings. Its randomized range is taken only when that range
                    // starts at seed 1.
                    if (bIncludeActual && actualRound != null && actualRound.RoundType == RoundType.Elimination)
                    {
                        var elimType = actualRound.ElimRoundType;
                        if (elimType == EliminationType.SingleElim)
                        {
                            var val = (Tuple<int, bool>)actualRound.AcceptVisitor(this);
                            fenceDownTo = val.Item1;
                            fenceOffThird = val.Item2;
                            if (actualRound.RandomizePairsStartSeed == 1)
                                randomizeTopN = actualRound.RandomizePairsEndSeed;
                        }
                    }

                    // The round is emitted only when more fencers remain than the template's
                    // FenceDownTo. The template value, not any override, also sets the count
                    // carried forward.
                    if (poolers > dert.FenceDownTo)
                    {
                        ElimRoundFormat erf = new ElimRoundFormat(roundNum, poolers, byes, fenceDownTo, fenceOffThird, randomizeTopN);
                        formats.Add(erf);
                        nFencers = dert.FenceDownTo + byes;
                        roundNum++;
                    }
                }

                // Repechage rounds
                RepRoundTemplate rept = t as RepRoundTemplate;
                if (rept != null)
                {
                    var fenceOffThird = rept.FenceOffThird;
                    // Repechage is emitted only for more than 8 poolers. By default the size is
                    // the smallest of 16, 32 or 64 that holds them, so 20 poolers give 32.
                    if (poolers > 8)
                    {
                        int repSize = poolers <= 16 ? 16 : (poolers <= 32 ? 32 : 64);
                        // A template size can only shrink here, and both checks run in sequence.
                        // For example, RepSize 64 with 12 poolers becomes 32 and then 16.
                        if (rept.RepSize != 0)
                        {
                            repSize = rept.RepSize;
                            if (repSize == 64 && poolers <= 32)
                                repSize = 32;
                            if (repSize == 32 && poolers <= 16)
                                repSize = 16;
                        }

                        RepRoundFormat rrf = new RepRoundFormat(roundNum, poolers, byes, repSize, fenceOffThird);
                        formats.Add(rrf);
                        // After a repechage, one fencer plus the byes remain.
                        nFencers = 1 + byes;
                        roundNum++;
                    }
                }

                // All-pool final tables (16-person or 8-person final tables)
                APFRoundTemplate apft = t as APFRoundTemplate;
                if (apft != null)
                {
                    bool fenceOffThird = apft.FenceOffThird;
                    int tableSize = 0;
                    // Five or fewer poolers get a plain elimination down to one winner, with a
                    // third-place bout only when there are more than three of them. For this case
                    // tableSize stays 0, so the all-pool block below is skipped. Six to nine
                    // poolers give a table of 8; ten or more give 16.
                    if (poolers <= 5)
                    {
                        ElimRoundFormat erf = new ElimRoundFormat(roundNum, poolers, byes, 1, (poolers > 3 && fenceOffThird), 0);
                        formats.Add(erf);
                        nFencers = 1 + byes;
                        roundNum++;
                    }
                    else if (poolers <= 9)
                        tableSize = 8;
                    else
                        tableSize = 16;

                    if (tableSize > 0)
                    {
                        // An APFSize of 16 drops to 8 for nine or fewer poolers. A size of 8 is
                        // kept even with many poolers.
                        if (apft.APFSize != 0)
                        {
                            tableSize = apft.APFSize;
                            if (tableSize == 16 && poolers <= 9)
                                tableSize = 8;
                        }

                        // An existing APF round fixes the table size. Visiting it always supplies
                        // the third-place setting, even when its type is neither APF kind.
                        if (bIncludeActual && actualRound != null && actualRound.RoundType == RoundType.Elimination)
                        {
                            if (actualRound.ElimRoundType == EliminationType.APF16)
                                tableSize = 16;
                            else if (actualRound.ElimRoundType == EliminationType.APF8)
                                tableSize = 8;
                            fenceOffThird = ((Tuple<int, bool>)actualRound.AcceptVisitor(this)).Item2;
                        }

                        APFRoundFormat arf = new APFRoundFormat(roundNum, poolers, byes, tableSize, fenceOffThird, apft.PartialAPF);
                        formats.Add(arf);
                        nFencers = 1 + byes;
                        roundNum++;
                    }
                }
            }

            return formats;
        }

        public object VisitRegRound(RegRound rr, params object[] args)
        {
            return null;
        }

        public object VisitPoolRound(PoolRound pr, params object[] args)
        {
            int roundNum = (int)args[0];
            int poolers = (int)args[1];
            int byes = (int)args[2];
            int numToCombine = (int)args[3];

            int desiredMin = pr.LayoutData.MinPoolSize;
            // A max of 0 means the round uses a single pool size.
            int desiredMax = pr.LayoutData.MinPoolSize != pr.LayoutData.MaxPoolSize ? pr.LayoutData.MaxPoolSize : 0;

            int numFullPools;
            int numFullPools2;
            if (pr.IsSetupMode)
            {
                numFullPools = pr.LayoutData.TempPools.Count(p => p.CurSize == desiredMin);
                numFullPools2 = desiredMax == 0 ? 0 : pr.LayoutData.TempPools.Count(p => p.CurSize == desiredMax);
            }
            else
            {
                numFullPools = pr.Pools.Count(p => p.AllCompetitors.Count() == desiredMin);
                numFullPools2 = desiredMax == 0 ? 0 : pr.Pools.Count(p => p.AllCompetitors.Count() == desiredMax);
            }
            // Full-pool counts are kept only if they account for every pooler exactly. For
            // example, three pools of 6 and two of 7 fit 32 poolers, but with 33 poolers both
            // counts become 0. In setup mode the temporary pools' sizes are counted; otherwise the
            // competitors in each pool are counted.
            if (((numFullPools * desiredMin) + (numFullPools2 * desiredMax)) != (poolers))
            {
                numFullPools = 0;
                numFullPools2 = 0;
            }
            return new PoolRoundFormat(roundNum, poolers, byes, pr.NumToPromote, numToCombine, desiredMin, desiredMax, numFullPools, numFullPools2, pr.GroupedPools);
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            bool FenceOffThird = er.Behavior.FenceOffForThird;
            // Half the size of the last winner table, so a table of 8 yields 4.
            int FenceDownTo = er.Behavior.LastWinnerTable.TableSize / 2;

            return new Tuple<int, bool>(FenceDownTo, FenceOffThird);
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }

        private string m_id;
        /// <summary>
        /// Keyed by lower-cased language codes from AddDescription.
        /// </summary>
        private Dictionary<string,string> m_descriptions = new Dictionary<string, string>();
        private List<RoundTemplate> m_rounds = new List<RoundTemplate>();
    }
}
