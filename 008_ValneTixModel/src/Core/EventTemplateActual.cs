/*
 * Builds round formats purely from an event's existing rounds, with no template involved. Pool and
 * elimination rounds each yield a format and the number of fencers advancing, which becomes the
 * starting count for the next such round. Other round kinds are skipped without changing the
 * count. Round numbers come from the rounds themselves, not from a counter.
 */
using System.Collections.Generic;
using System.Linq;

namespace ValneTix.Model.Core
{
    public class EventTemplateActual : IRoundVisitor
    {
        public IEnumerable<RoundFormat> ApplyToEvent(FencingEvent ev)
        {
            List<RoundFormat> formats = new List<RoundFormat>();

            int nFencers = ev.CheckedInCompetitors.Count();
            foreach (Round actualRound in ev.Rounds)
            {
                if (actualRound.RoundType == RoundType.Pool ||
                    actualRound.RoundType == RoundType.Elimination)
                {
                    int byes = actualRound.NumByes;
                    int poolers = nFencers - byes;

                    if (actualRound.RoundType == RoundType.Pool)
                    {
                        PoolRoundFormat prf = (PoolRoundFormat)actualRound.AcceptVisitor(this, poolers, byes);
                        formats.Add(prf);
                        nFencers = prf.NumToPromote + byes;
                    }
                    else if (actualRound.RoundType == RoundType.Elimination)
                    {
                        // The visitor returns both the format and the next fencer count, because
                        // the count depends on the elimination kind.
                        var val = (System.ValueTuple<RoundFormat,int>)actualRound.AcceptVisitor(this, poolers, byes);
                        formats.Add(val.Item1);
                        nFencers = val.Item2;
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
            int poolers = (int)args[0];
            int byes = (int)args[1];
            
            int desiredMin = pr.LayoutData.MinPoolSize;
            // A max of 0 means the pools share a single size.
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
                // Outside setup mode, each pool's PoolSize is compared rather than a count of its
                // competitors.
                numFullPools = pr.Pools.Count(p => p.PoolSize == desiredMin);
                numFullPools2 = desiredMax == 0 ? 0 : pr.Pools.Count(p => p.PoolSize == desiredMax);
            }
            // Full-pool counts survive only when they add up to exactly the poolers. For example,
            // four pools of 7 fit 28 poolers; with 27 poolers both counts reset to 0.
            if (((numFullPools * desiredMin) + (numFullPools2 * desiredMax)) != (poolers))
            {
                numFullPools = 0;
                numFullPools2 = 0;
            }

            return new PoolRoundFormat(pr.RoundNum, poolers, byes, pr.NumToPromote, pr.NumToCombine, desiredMin, desiredMax, numFullPools, numFullPools2, pr.GroupedPools);
        }

        public object VisitEliminationRound(EliminationRound er, params object[] args)
        {
            int pool = (int)args[0];
            int byes = (int)args[1];

            int FenceDownTo = er.Behavior.LastWinnerTable.TableSize / 2;
            bool FenceOffThird = er.Behavior.FenceOffForThird;
            int RandomizeTopN = 0;
            // A randomized range is reported only when it starts at seed 1.
            if (er.RandomizePairsStartSeed == 1)
                RandomizeTopN = er.RandomizePairsEndSeed;
            RoundFormat rf = null;
            // The count stays -1, and rf stays null, when the elimination type matches none of the
            // branches below.
            int newNFencers = -1;
            if (er.ElimRoundType == EliminationType.SingleElim)
            {
                rf = new ElimRoundFormat(er.RoundNum, pool, byes, FenceDownTo, FenceOffThird, RandomizeTopN);
                // Fencers who reach FenceDownTo continue along with the byes.
                newNFencers = FenceDownTo + byes;
            }
            else if (er.IsRepechage)
            {
                // Rep32 maps to 32 and Rep16 to 16; any other repechage type maps to 64.
                int repSize = (er.ElimRoundType == EliminationType.Rep32 ? 32 : (er.ElimRoundType == EliminationType.Rep16 ? 16 : 64));
                rf = new RepRoundFormat(er.RoundNum, pool, byes, repSize, FenceOffThird);
                newNFencers = 1 + byes;
            }
            else if (er.ElimRoundType == EliminationType.APF16 ||
                        er.ElimRoundType == EliminationType.APF8)
            {
                int size = er.ElimRoundType == EliminationType.APF16 ? 16 : 8;
                // A partial table is used only with more than 7 fencers and when the round's
                // behavior asks for one. Third-place fencing is always passed as true.
                bool partial = pool > 7 && er.Behavior.IsPartialAPF;
                rf = new APFRoundFormat(er.RoundNum, pool, byes, size, true, partial);
                newNFencers = 1 + byes;
            }

            return new System.ValueTuple<RoundFormat, int>(rf, newNFencers);
        }

        public object VisitResultsRound(ResultsRound rr, params object[] args)
        {
            return null;
        }
    }
}
