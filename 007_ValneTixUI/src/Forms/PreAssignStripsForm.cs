using System;
using System.Collections.Generic;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Plans the strips of an elimination round before it exists, on placeholder trees; Clear all
    /// drops the stored plan.
    /// </summary>
    internal class PreAssignStripsForm : AssignElimStripsForm
    {
        public PreAssignStripsForm(FencingEvent ev, List<IEliminationTree> elimTrees, bool bUseFIERules, EliminationType eType)
            : base(ev, elimTrees)
        {
            var butClear = new Button { Text = Strings.AssignElimStripsForm_ClearAll, AutoSize = true };
            butClear.Click += new EventHandler(butClear_Click);
            buttonPanel.Controls.Add(butClear);
        }

        /// <summary>
        /// Set when the user asked to clear the plan.
        /// </summary>
        public bool ClearAssignments { get; private set; }

        private void butClear_Click(object sender, EventArgs e)
        {
            if (!UIUtil.ShowYesNoPrompt(Strings.AssignElimStripsForm_ConfirmClear, Strings.AssignElimStripsForm_ClearAll, false))
                return;
            ClearAssignments = true;
            DialogResult = DialogResult.OK;
        }
    }
}
