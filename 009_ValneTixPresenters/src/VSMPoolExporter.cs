using System;
using System.Linq;
using System.Xml.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Writes one pool to a VSM scoring machine "pda" file: the pool, its fencers and its bouts in
    /// order, under the names VSMPoolImporter reads back.
    /// </summary>
    public class VSMPoolExporter
    {
        private readonly PoolData m_pool;

        public VSMPoolExporter(PoolData pool)
        {
            m_pool = pool;
        }

        public void Export(string fileName)
        {
            XNamespace ns = XmlUtil.FTNamespace;
            XElement fencers = new XElement(ns + "Fencers");
            foreach (Competitor c in m_pool.ActiveCompetitors)
            {
                // The importer finds a competitor by the ID of its first fencer.
                Person p = c.EventFencers.First().Fencer;
                fencers.Add(new XElement(ns + "Fencer",
                    new XElement(ns + "FencerID", p.ID),
                    new XElement(ns + "LastName", p.LastName),
                    new XElement(ns + "FirstName", p.FirstName)));
            }

            XElement bouts = new XElement(ns + "Bouts");
            foreach (Tuple<PoolBout, PoolBoutPair> b in m_pool.GetOrderedBouts())
            {
                bouts.Add(new XElement(ns + "Bout",
                    new XElement(ns + "FencerID1", m_pool.ActiveCompetitors.ElementAt(b.Item2.CompetitorNum1 - 1).EventFencers.First().Fencer.ID),
                    new XElement(ns + "FencerID2", m_pool.ActiveCompetitors.ElementAt(b.Item2.CompetitorNum2 - 1).EventFencers.First().Fencer.ID)));
            }

            XElement pool = new XElement(ns + "Pool",
                new XElement(ns + "PoolID", m_pool.ID),
                new XElement(ns + "PoolNum", m_pool.PoolNum),
                new XElement(ns + "StripNum", m_pool.StripNum ?? ""),
                fencers, bouts);
            new XDocument(new XElement(ns + "VSM", pool)).Save(fileName);
        }
    }
}
