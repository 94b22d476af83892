using System.Collections.Generic;

using ValneTix.Common;

namespace ValneTix.Model.CsvImport {
    /// <summary>
    /// Class to contain a series of mappings between CSV file columns
    /// and members of a FencerCard instance.
    /// </summary>
    public class CsvFileFormat {
        // description of the format
        private readonly string m_description;

        // Options
        private readonly bool m_bSemicolonSep;
        /// <summary>
        /// These are set only in the constructor. The maps below are replaced only when a non-null
        /// map is passed in.
        /// </summary>
        private readonly string m_memTypeFilter;
        private readonly string m_preProcOp;
        private readonly bool m_bMulti;
        private readonly bool m_bUserFormat;

        // Mapping of FencerCard members (keys) to CSV file column numbers.
        private Dictionary<CsvFieldType, int> m_colMap = new Dictionary<CsvFieldType, int>();

        // Mapping of column names in header row to column numbers.
        private Dictionary<int, string> m_colNames = new Dictionary<int, string>();

        // Construct from a description and a map.
        public
        CsvFileFormat(string desc, Dictionary<CsvFieldType, int> colMap,
            Dictionary<int, string> colNames,
            bool semiSep, string memTypeFilter, string ppOp,
            bool bMulti, bool bUserFormat) {
            m_description = desc;
            m_bSemicolonSep = semiSep;
            m_memTypeFilter = memTypeFilter;
            m_preProcOp = ppOp;
            m_bMulti = bMulti;
            m_bUserFormat = bUserFormat;

            // assign column mapping if it was passed
            if (colMap != null) {
                // The passed dictionaries are stored by reference, so any later change made by the
                // caller or by AddMapping shows up on both sides.
                m_colMap = colMap;
            }

            // assign column header names if it was passed
            if (colNames != null) {
                m_colNames = colNames;
            }
        }

        // readonly properties for all data members.
        public string Description {
            get { return m_description; }
        }
        public bool SemicolonSep {
            get { return m_bSemicolonSep; }
        }
        public Dictionary<CsvFieldType, int> ColumnMap {
            get { return m_colMap; }
        }
        public Dictionary<int, string> ColumnHeaders {
            get { return m_colNames; }
        }
        public string MemberTypeFilter {
            get { return m_memTypeFilter; }
        }
        public string PreProcessOp {
            get { return m_preProcOp; }
        }
        public bool Multi {
            get { return m_bMulti; }
        }
        public bool IsUserFormat {
            get { return m_bUserFormat; }
        }

        // routines to manage mapping
        public void AddMapping(CsvFieldType type, int colNum, string header) {
            // Each field maps to one column. Calling this again for the same field or column
            // overwrites the old entry, but the old column's header is not removed.
            m_colMap[type] = colNum;
            m_colNames[colNum] = header;
        }

        public override string ToString() { return m_description; }
    }
}
