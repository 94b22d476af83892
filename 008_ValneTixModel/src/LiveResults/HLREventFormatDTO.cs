/*
 * Describes the planned round structure of an event as an array of HLRRoundFormat records. The
 * round formats come from the stored template matching the event's FormatID, or, when there is
 * none, from an EventTemplateActual applied to the event. Each RoundFormat is copied into a flat
 * record whose type-specific fields are filled by type checks. Fields that do not apply to a round
 * stay null. If no formats come back, the constructor returns early and RoundFormats stays null.
 */
using ValneTix.Model.Core;
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.LiveResults
{
    public class HLREventFormatDTO : HLRBaseDTO
    {
        public HLREventFormatDTO(FencingEvent ev)
            :base(HLR_DTOTypes.kEventFormat, ev, null)
        {
            IEnumerable<RoundFormat> rndFmts;
            EventTemplate template = EventTemplates.GetEventTemplate(ev.FormatID);
            if(template != null)
            {
                rndFmts = template.ApplyToEvent(ev, true);
            }
            else
            {
                EventTemplateActual eta = new EventTemplateActual();
                rndFmts = eta.ApplyToEvent(ev);
            }

            // A null or empty format list leaves RoundFormats null, not an empty array.
            if(rndFmts == null || !rndFmts.Any())
                return;
            
            List<HLRRoundFormat> res = new List<HLRRoundFormat>();
            foreach(RoundFormat rndFmt in rndFmts)
            {
                HLRRoundFormat fmt = new HLRRoundFormat()
                {
                    RoundNum = rndFmt.RoundNum,
                    NumFencers = rndFmt.NumFencers,
                    NumByes = rndFmt.NumByes
                };
                // Random-pair data is read from the event's round at index 1, the second entry in
                // Rounds. ElementAtOrDefault returns null when there are fewer than two rounds.
                if(rndFmt.RoundNum == 1)
                {
                    // Round 1 has the rand pairs. Figure out the start and end of the rand range
                    //  as well as how many straights should follow.
                    Round r = ev.Rounds.ElementAtOrDefault(1);
                    // Both seeds must be positive. Example: start 5 and end 12 give NumFixedSeeds
                    // 4, RandPairsStart 5 and RandPairsEnd 12. A start of 1 leaves NumFixedSeeds
                    // null.
                    if(r != null && r.RandomizePairsStartSeed > 0 && r.RandomizePairsEndSeed > 0)
                    {
                        if(r.RandomizePairsStartSeed != 1)
                            fmt.NumFixedSeeds = r.RandomizePairsStartSeed - 1;

                        fmt.RandPairsStart = r.RandomizePairsStartSeed;
                        fmt.RandPairsEnd = r.RandomizePairsEndSeed;
                    }
                }

                // The type checks are independent of each other, so a format matching more than
                // one of them keeps the RoundType of the last match.
                PoolRoundFormat poolRnd = rndFmt as PoolRoundFormat;
                if(poolRnd != null)
                {
                    fmt.RoundType = "Pool";
                    fmt.NumToPromote = poolRnd.NumToPromote;
                    fmt.NumToCombine = poolRnd.NumToCombine;
                    fmt.NumPoolSize1 = poolRnd.NumPoolSize1;
                    fmt.NumPoolSize2 = poolRnd.NumPoolSize2;
                    fmt.PoolSize1 = poolRnd.PoolSize1;
                    fmt.PoolSize2 = poolRnd.PoolSize2;
                }

                ElimRoundFormat elimRnd = rndFmt as ElimRoundFormat;
                if(elimRnd != null)
                {
                    fmt.RoundType = "SingleElim";
                    fmt.Complete = elimRnd.Complete;
                    fmt.TableSize = elimRnd.TableSize;
                    fmt.DETo = elimRnd.DETo;
                    fmt.FenceOff = elimRnd.FenceOff;
                }

                RepRoundFormat repRnd = rndFmt as RepRoundFormat;
                if(repRnd != null)
                {
                    fmt.RoundType = "Rep";
                    fmt.RepSize = repRnd.RepSize;
                    fmt.Complete = repRnd.Complete;
                    fmt.TableSize = repRnd.TableSize;
                    fmt.FenceOff = repRnd.FenceOff;
                }
                APFRoundFormat apfRnd = rndFmt as APFRoundFormat;
                if(apfRnd != null)
                {
                    // A partial APF is labelled "SPF" followed by its size, so APFSize 8 gives
                    // "SPF8".
                    if(apfRnd.PartialAPF)
                        fmt.RoundType = "SPF" + apfRnd.APFSize.ToString();
                    else
                        fmt.RoundType = "APF";

                    fmt.APFSize = apfRnd.APFSize;
                    fmt.Complete = apfRnd.Complete;
                    fmt.TableSize = apfRnd.TableSize;
                    fmt.FenceOff = apfRnd.FenceOff;
                }

                res.Add(fmt);
            }
            RoundFormats = res.ToArray();
        }

        public HLRRoundFormat[] RoundFormats { get; }
    }

    /// <summary>
    /// A flat record for one round format. The nullable fields are null unless the round's type
    /// sets them, and RoundType is null when the format matches none of the known types.
    /// </summary>
    public class HLRRoundFormat
    {
        public int RoundNum { get; set; }
        public int NumFencers { get; set; }
        public int NumByes { get; set; }

        public string RoundType { get; set; }

        public int? NumFixedSeeds { get; set; }
        public int? RandPairsStart { get; set; }
        public int? RandPairsEnd { get; set; }

        public int? NumToPromote { get; set; }
        public int? NumToCombine { get; set; }
        public int? NumPoolSize1 { get; set; }
        public int? NumPoolSize2 { get; set; }
        public int? PoolSize1 { get; set; }
        public int? PoolSize2 { get; set; }

        public bool? Complete { get; set; }
        public int? TableSize { get; set; }
        public int? DETo { get; set; }
        public bool? FenceOff { get; set; }

        public int? RepSize { get; set; }
        public int? APFSize { get; set; }
    }
}
