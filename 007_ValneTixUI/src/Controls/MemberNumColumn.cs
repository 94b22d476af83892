/*
 * Grid column of MemberNumCell that carries the authority abbreviations offered in each cell's
 * editor, with a minimum width of MemberNumControl.ColumnWidth.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ValneTix.UI.Controls
{
    public class MemberNumColumn : DataGridViewColumn
    {
        IEnumerable<String> m_allAuthAbbrs;

        public MemberNumColumn(IEnumerable<String> allAuthAbbrs)
            : base(new MemberNumCell())
        {
            m_allAuthAbbrs = allAuthAbbrs;
            MinimumWidth = MemberNumControl.ColumnWidth;
        }

        public IEnumerable<String> AllAuthAbbrs
        {
            get { return m_allAuthAbbrs; }
        }
    }
}
