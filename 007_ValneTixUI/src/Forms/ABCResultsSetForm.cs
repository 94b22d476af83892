using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	public partial class ABCResultsSetForm : System.Windows.Forms.Form, ILocalizable
	{
        private Tournament m_tournament;

		/// <summary>
		/// The list box holds the tournament's own ABCTeamResultsSet objects. Because they are the
		/// same instances, Delete can remove one from both the tournament and the list.
		/// </summary>
		public ABCResultsSetForm(Tournament t)
		{
            m_tournament = t;

			InitializeComponent();
            FontFixer.FixFonts(this);

            // Add the existing results sets to the list
            foreach (ABCTeamResultsSet rs in t.ABCResultSets)
            {
                lbResults.Items.Add(rs);
            }
		}

        /// <summary>
        /// Called when the listbox items are formatted
        /// </summary>
        private void lbResults_Format(object sender, ListControlConvertEventArgs e)
        {
            // Items that are not result sets keep their default text.
            ABCTeamResultsSet rs = e.ListItem as ABCTeamResultsSet;
            if (rs != null)
                e.Value = rs.Name + " (" + (rs.IsOrdinal ? Properties.Strings.ABCResultsSetForm_Ordinal_ : Properties.Strings.ABCResultsSetForm_Aggregate_);
        }

        /// <summary>
        /// Called when the user clicks the New button
        /// </summary>
        private void butNew_Click(object sender, EventArgs e)
        {
            // Gather the team events
            List<FencingEvent> evs = m_tournament.Events.Where(ev => ev.TeamType == TeamType.ABC).ToList();
            // Only fencing-league team events are offered for selection.
            SelectEventsForm sef = new SelectEventsForm(evs, Properties.Strings.ABCResultsSetForm_Select_three_events__one_in_each_weapon__for_tabulating_the_overall_results_, false, false, false, false);
            using ( sef )
            {
                // Get 3 team events, one in each weapon
                if (sef.ShowDialog() == DialogResult.Cancel)
                    return;

                // Make sure each weapon is represented in the events selected
                List<FencingEvent> selectedEvents = sef.SelectedEvents.ToList();
                // If more than one event of a weapon is chosen, the first one found is used and
                // the rest are ignored.
                FencingEvent evFoil   = selectedEvents.FirstOrDefault(ev => ev.Weapon == Weapon.Foil);
                FencingEvent evEpee   = selectedEvents.FirstOrDefault(ev => ev.Weapon == Weapon.Epee);
                FencingEvent evSabre  = selectedEvents.FirstOrDefault(ev => ev.Weapon == Weapon.Saber);

                if (evFoil == null || evEpee == null || evSabre == null)
                {
                    UIUtil.ShowWarning(Properties.Strings.ABCResultsSetForm_You_must_select_one_event_in_each_weapon_for_the_overall_results_to_be_tabulated_);
                    return;
                }

                // All 3 events must be of the same gender
                if (evFoil.GenderMix != evEpee.GenderMix || evFoil.GenderMix != evSabre.GenderMix )
                {
                    UIUtil.ShowWarning(Properties.Strings.ABCResultsSetForm_All_three_events_must_be_fenced_by_the_same_gender_);
                    return;
                }

                // Get the type of results desired
                ABCOverallResultsTypeForm orf = new ABCOverallResultsTypeForm();
                using ( orf )
                {
                    if (orf.ShowDialog() == DialogResult.Cancel)
                        return;

                    // Determine ordinal or aggregate
                    bool isOrdinal = (orf.ResultsType == ABCOveralResultsType.OrdinalPlace);
                
                    // Get a name for the results
                    InputDialog dlg = new InputDialog(Properties.Strings.ABCResultsSetForm_Enter_a_name_for_these_results_, Properties.Strings.ABCResultsSetForm_CBA_Result_Set_Name);
                    using ( dlg )
                    {
                        string name = null;
                        // Keeps asking until a non-empty name is entered; a name of only spaces is
                        // accepted. Cancel at any prompt returns without changing the tournament.
                        while (String.IsNullOrEmpty(name))
                        {
                            if (dlg.ShowDialog() == DialogResult.Cancel)
                                return;
                            name = dlg.Value;
                            if (String.IsNullOrEmpty(name))
                                UIUtil.ShowWarning(Properties.Strings.ABCResultsSetForm_The_results_must_be_given_a_name_);
                        }

                        // We're all set, to create the results set
                        ABCTeamResultsSet rs = new ABCTeamResultsSet(m_tournament, name, isOrdinal, evFoil, evEpee, evSabre);
                        // The new set is added to the tournament and the list together so that the
                        // two stay in step.
                        m_tournament.AddResultSet(rs);
                        lbResults.Items.Add(rs);
                    }
                }
            }
        }

        /// <summary>
        /// Called when the user clicks the Delete button
        /// </summary>
        private void butDelete_Click(object sender, EventArgs e)
        {
            // Confirm
            ABCTeamResultsSet rs = lbResults.SelectedItem as ABCTeamResultsSet;
            if (rs == null)
                return;

            // Nothing is removed unless the user confirms with OK.
            if (UIUtil.ShowOkCancelWarning("Delete \"" + rs.Name + "\" results?") == DialogResult.OK)
            {
                // Remove it from the tourney and the list
                m_tournament.RemoveResultSet(rs);
                lbResults.Items.Remove(rs);
            }
        }
    }
}
