/*
 * Builds the seeding snapshot of one round for live results as an array of entries, each holding a
 * competitor GUID, a seed value and bit flags.
 */
using System.Collections.Generic;
using System.Linq;
using ValneTix.Model.Core;
namespace ValneTix.Model.LiveResults
{
    public class HLRSeedingDTO : HLRBaseDTO
    {
        public HLRSeedingDTO(Round r) : base(HLR_DTOTypes.kSeeding, r)
        {
            List<HLRSeedData> seedDataList = new List<HLRSeedData>();
            // Pool rounds report only the seed, tie and DNF bits for each seeded competitor; other
            // rounds also get a status bit.
            if (r.RoundType == RoundType.Pool)
            {
                foreach (var comp in r.SeededCompetitors)
                {
                    Seed seed = r.GetSeed(comp);
                    HLRSeedData seedData = new HLRSeedData();
                    // GUIDs are formatted as 32 upper-case hex digits with no hyphens.
                    seedData.CompetitorGuid = comp.Guid.ToString("N").ToUpper();
                    seedData.SeedValue = seed.Value;
                    seedData.Flags |= (seed.Tie ? kSeedTie : 0);
                    seedData.Flags |= (seed.DidNotFinish ? kSeedDNF : 0);
                    seedDataList.Add(seedData);
                }
            }
            else
            {
                // Eliminated competitors for this round are fetched once here and checked per
                // competitor below.
                var elimList = r.ParentEvent.GetEliminatedCompetitors(r.RoundNum, false);
                foreach (var thing in r.GetSeeding())
                {
                    Competitor comp = thing.Item1;
                    // Tuples whose Item4 is true are left out of the seeding entirely.
                    if (!thing.Item4)   // ignore wdx competitors
                    {
                        HLRSeedData seedData = new HLRSeedData();

                        seedData.CompetitorGuid = comp.Guid.ToString("N").ToUpper();
                        seedData.SeedValue = thing.Item2.Value;
                        seedData.Flags |= (thing.Item2.Tie ? kSeedTie : 0);
                        seedData.Flags |= (thing.Item2.DidNotFinish ? kSeedDNF : 0);
                        // At most one status bit is set, chosen in this priority: exempt,
                        // excluded, no-show, eliminated, advanced. Example: with 4 byes, a tied
                        // seed 3 that did not drop out gets 0x001 | 0x004 = 0x005. A seed of 5 in
                        // round 1 that is neither eliminated nor withdrawn gets no status bit.
                        if (!thing.Item2.DidNotFinish && thing.Item2.Value <= r.NumByes)
                            seedData.Flags |= kExempt;
                        else if (thing.Item3 != null && thing.Item3 == WDXReason.Exclude)
                            seedData.Flags |= kExcluded;
                        else if (thing.Item3 != null && thing.Item3 == WDXReason.ScratchNoShow)
                            seedData.Flags |= kNoShow;
                        else if (elimList.Contains(comp))
                            seedData.Flags |= kEliminated;
                        else if (r.RoundNum > 1)
                            seedData.Flags |= kAdvanced;

                        seedDataList.Add(seedData);
                    }
                }
            }
            Seeding = seedDataList.ToArray();
        }

        public HLRSeedData[] Seeding { get; }

        /// <summary>
        /// Bit values combined into HLRSeedData.Flags.
        /// </summary>
        private const int kSeedTie = 0x001;
        private const int kSeedDNF = 0x002;
        private const int kExempt = 0x004;
        private const int kExcluded = 0x008;
        private const int kNoShow = 0x010;
        private const int kEliminated = 0x020;
        private const int kAdvanced = 0x040;
    }

    public class HLRSeedData
    {
        public string CompetitorGuid { get; set; }
        public int SeedValue { get; set; }
        public int Flags { get; set; }
    }
}
