/*
 * Lists team bouts with checkboxes, labelling each row "A vs. B" from the two competitors' names.
 * It gives no new result list: when the form closes it filters the caller's own list object in
 * place, so the caller reads the choice from that same list.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Picks the team bouts to draw sides for. On OK the list handed in keeps only the ticked
    /// bouts.
    /// </summary>
    internal class SelectTeamBoutsForSideDrawForm : CheckedItemsForm<Bout>
    {
        private readonly List<Bout> m_bouts;

        public SelectTeamBoutsForSideDrawForm(List<Bout> bouts)
            : base(Strings.TeamMatchDrawSideForm_Select_specific_bouts, Strings.TeamMatchDrawSideForm_Select_specific_bouts,
                   bouts.Select(b => new ItemInList<Bout>(b, string.Format("{0} vs. {1}", NameBuilder.BuildName(b.Competitor1), NameBuilder.BuildName(b.Competitor2)))), bouts)
        {
            m_bouts = bouts;
        }

        protected override void OnFormClosing(System.Windows.Forms.FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                List<Bout> ticked = CheckedValues;
                // RemoveAll changes the list the caller passed in, so with nothing ticked it ends
                // up empty.
                m_bouts.RemoveAll(b => !ticked.Contains(b));
            }
        }
    }
}
