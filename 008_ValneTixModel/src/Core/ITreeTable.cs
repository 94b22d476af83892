/*
 * Declares match-ordering choices and one table of an elimination tree. The table links back to
 * its parent tree, holds settings for parts, strips, delay and start time, and reports bout state.
 */
using System;
using System.Collections.Generic;

using ValneTix.Model.LiveResults;
using ValneTix.Model.DBSync;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Only None is pinned to 0; the rest follow as 1 to 8, so OrderFM is 1 and Order706050 is 8.
    /// </summary>
    public enum MatchOrdering
    {
        None = 0,
        OrderFM,
        OrderMF,
        Order506070,
        Order507060,
        Order605070,
        Order607050,
        Order705060,
        Order706050
    }

    public interface ITreeTable
    {
        IEliminationTree ParentITree { get; }
        int TableSize { get; }

        int NumParts { get; set; }
        int BoutDelayMins { get; set; }
        DateTime? StartTime { get; set; }
        string BoutStrips { get; set; }

        int NumPartsByBout { get; set; }
        bool CycleByStrip { get; set; }
        int NumPartsByPart { get; set; }
        bool CascadeTo8 { get; set; }

        string PartStrips { get; set; }

        bool AllBoutsFenced { get; }
        bool AllBoutsHaveByes { get; }

        IEnumerable<IEliminationBout> IBouts { get; }
    }
}
