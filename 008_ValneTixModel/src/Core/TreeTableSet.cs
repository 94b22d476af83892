using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace ValneTix.Model.Core
{
    /// <summary>
    /// Groups elimination bouts for display as one set, either from whole tables or from an
    /// explicit bout list; Bouts keeps table order, so index and hash follow the same order.
    /// </summary>
    public class TreeTableSet
    {
        public enum TableSetType
        {
            SingleTable,    // 8 boxes top to bottom, with Final 4 to Gold/Bronze medal matches
            SemisAndFinal,  // 4 boxes top to bottom, with Semis to Gold/Bronze medal matches
            GoldAndBronze,  // 2 boxes top to bottom, no lines between, with Gold/Bronze medal matches
            Gold,           // Final only
            APF16_Front8,   // 8 boxes top to bottom for showing only the top half of an APF16
            APF16_Back8,    // 8 boxes top to bottom for showing only the bottom half of an APF16
            APF16_8s,       // 8 boxes top to bottom going to 1 winner
            APF16_4s,       // 4 boxes top to bottom going to Semis to Gold/Bronze medal matches
            APF16_2s,       // 2 boxes top to bottom going to Gold medal match
            APF16_2sPlusBronze, // 2 boxes top to bottom to Gold medal match, plus Bronze medal match
            APF8_4s,        // 4 boxes, same as APF16_4s but for 8 total bouts
            APF8_2s,        // 2 boxes, same as APF16_2s but for 8 total bouts
            APF8_2sPlusBronze, // same as APF16_2sPlusBronze but for 8 total bouts
            SpecificBouts,  // Used in the bout sequencer.  m_bouts is the list of bouts to fence in that order
        };

        private List<TreeTable> m_tables = null;
        private List<EliminationBout> m_bouts = null;
        private TableSetType m_type;

        private EliminationBout[] m_semis = null;
        private EliminationBout m_final = null;
        private EliminationBout m_bronze = null;

        public TreeTableSet(List<TreeTable> tables, TableSetType type)
        {
            m_tables = tables;
            m_type = type;

            m_bouts = new List<EliminationBout>();
            foreach (TreeTable table in tables)
                m_bouts.AddRange(table.Bouts);
        }

        /// <summary>
        /// A single table is always treated as SingleTable, whatever its size.
        /// </summary>
        public TreeTableSet(TreeTable table)
        {
            m_tables = new List<TreeTable>();
            m_tables.Add(table);
            m_bouts = new List<EliminationBout>(table.Bouts);
            m_type = TableSetType.SingleTable;
        }

        /// <summary>
        /// No tables are kept here, so every member below falls back to m_bouts when m_tables is
        /// null.
        /// </summary>
        public TreeTableSet(List<EliminationBout> specificBouts)
        {
            m_tables = null;
            m_bouts = new List<EliminationBout>(specificBouts);
            m_type = TableSetType.SpecificBouts;
        }
        
        /// <summary>
        /// Any of the three tables may be null; a missing table adds no bouts, so Bouts and
        /// NumBouts shrink rather than holding nulls.
        /// </summary>
        public TreeTableSet(TreeTable semis, TreeTable final, TreeTable bronze, TableSetType tsType)
        {
            m_tables = new List<TreeTable>();
            m_type = tsType;

            if (semis != null)
            {
                m_tables.Add(semis);
                // Only the first two semifinal bouts are used; a missing one is stored as null in
                // the array and skipped below.
                m_semis = new EliminationBout[2]
                {
                    semis.Bouts.ElementAtOrDefault(0),
                    semis.Bouts.ElementAtOrDefault(1)
                };
            }

            if (final != null)
            {
                m_tables.Add(final);
                m_final = final.Bouts.ElementAtOrDefault(0);
            }

            if (bronze != null)
            {
                m_tables.Add(bronze);
                m_bronze = bronze.Bouts.ElementAtOrDefault(0);
            }

            // Bouts are ordered semis, then final, then bronze, which GetBoutIndex relies on
            // matching m_tables order.
            m_bouts = new List<EliminationBout>();

            if (m_semis != null)
            {
                if (m_semis[0] != null)
                    m_bouts.Add(m_semis[0]);
                if (m_semis[1] != null)
                    m_bouts.Add(m_semis[1]);
            }
            if (m_final != null)
                m_bouts.Add(m_final);
            if (m_bronze != null)
                m_bouts.Add(m_bronze);
        }

        public TableSetType Type
        {
            get { return m_type; }
        }
        public IEnumerable<TreeTable> Tables
        {
            get { return m_tables; }
        }
        public List<EliminationBout> Bouts
        {
            get { return m_bouts; }
        }
        public int NumBouts
        {
            get { return m_bouts.Count; }
        }
        public bool AllBoutsFenced
        {
            get
            {
                // With tables, completion is decided by each table; the bout loop runs only for a
                // specific bout list.
                if (m_tables != null)
                    return m_tables.All(t => t.AllBoutsFenced);
                
                foreach (EliminationBout bout in m_bouts)
                {
                    bool tboh;
                    // A bout with no winner still counts as fenced when tboh comes back true.
                    if (bout.GetWinner(out tboh) == null && tboh == false)
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Two fencers per bout, so 4 bouts give an effective size of 8.
        /// </summary>
        public int EffectiveTableSize
        {
            get
            {
                return m_bouts.Count * 2;
            }
        }

        /// <summary>
        /// Returns the position across all tables in order, or -1 when the bout is not in this set.
        /// </summary>
        public int GetBoutIndex(EliminationBout bout)
        {
            if (m_tables == null)
                return m_bouts.IndexOf(bout);
            int i = 0;
            foreach (TreeTable table in m_tables)
            {
                foreach (EliminationBout b in table.Bouts)
                {
                    if (b == bout)
                        return i;
                    ++i;
                }
            }
            return -1;
        }

        // Return a hash of this table set.  The hash changes whenever the associated bouts and fencers change.
        // Two tables are considered the same if their table set hashes are the same.
        public string GetTableSetHash()
        {
            // SHA256 is too strong of a hash for our needs here.  The CRC32 class would be perfect if it were
            // available in .NET.  However, SHA256 will do.
            StringBuilder sb = new StringBuilder();
            // The hash rests on bout QuickIDs, their competitors' IDs and their order, so reordering
            // tables changes it even with the same bouts.
            if (m_tables != null)
            {
                foreach (TreeTable t in m_tables)
                {
                    foreach (EliminationBout bout in t.Bouts)
                        sb.Append(bout.QuickID.ToString() + ":" + bout.Competitor1?.ID + "-" + bout.Competitor2?.ID + ",");
                }
            }
            else
            {
                foreach (EliminationBout bout in m_bouts)
                    sb.Append(bout.QuickID.ToString() + ":" + bout.Competitor1?.ID + "-" + bout.Competitor2?.ID + ",");
            }

            using(SHA256Managed sha = new SHA256Managed())
            {
                byte[] bytes = System.Text.Encoding.ASCII.GetBytes(sb.ToString());
                // Yields 64 uppercase hex characters, e.g. bytes 0x0A,0xFF become "0AFF".
                return BitConverter.ToString(sha.ComputeHash(bytes)).Replace("-", "");
            }
        }

        public EliminationBout[] Semifinals
        {
            get { return m_semis; }
        }
        public EliminationBout Final
        {
            get { return m_final; }
        }
        public EliminationBout Bronze
        {
            get { return m_bronze; }
        }
    }
}
