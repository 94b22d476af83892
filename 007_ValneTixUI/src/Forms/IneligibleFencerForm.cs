/*
 * Dialog listing fencers with their eligibility problems, one sorted text line each. When it is
 * shown for starting an event, the close button is relabelled Cancel and a Start Anyway button
 * closes the dialog with OK; otherwise Start Anyway is hidden and only the close button remains.
 * For a qualifying event, certain problems set a flag that makes Start Anyway ask for confirmation
 * first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    internal partial class IneligibleFencerForm : Form, ILocalizable
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="fencers">List of fencers to display along with their eligibility problems.</param>
        /// <param name="bStartingEvent">If true, set up the form for use when starting an event.</param>
        /// <param name="bIsQualifier">If true, set up the form for use when starting a qualifying event.</param>
        public IneligibleFencerForm(Dictionary<Person, Eligibility> fencers, bool bStartingEvent, bool bIsQualifier)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            if (bStartingEvent)
            {
                if (bIsQualifier)
                {
                    foreach (Person fencer in fencers.Keys)
                    {
                        // For a qualifier, any of these six problems counts as a blocker, and the
                        // search stops at the first one found; BirthdateUnknown, TooYoung and
                        // TooOld are not listed, so they never block.
                        if (fencers[fencer] == Eligibility.WrongGender || fencers[fencer] == Eligibility.RatingTooLow 
                            || fencers[fencer] == Eligibility.Foreign || fencers[fencer] == Eligibility.NoDivision 
                            || fencers[fencer] == Eligibility.InvalidRatingYear || fencers[fencer] == Eligibility.RatingTooHigh)
                        {
                            m_bQualBlocker = true;
                            break;
                        }
                    }                    
                }
                // butOk already returns Cancel and is both accept and cancel button, so the new
                // label shows that closing aborts the start.
                butOk.Text = Properties.Strings.Button_Cancel;
            }
            else
            {
                butStartAnyway.Visible = false;
            }

            foreach (Person fencer in fencers.Keys)
            {
                // Each line is the long name, the affiliation, a dash and the problem text, such
                // as "<long name> <affiliation> - <problem>".
                string desc = String.Format("{0} {1} - {2}", NameBuilder.MakeLongName(fencer), AffiliationBuilder.Build(fencer, true, true, true, true, true), GetEligibilityString(fencers[fencer]));
                lbStrings.Items.Add(desc);
            }
            // Setting Sorted after the items are added sorts them by the whole line, so the order
            // follows the long name.
            lbStrings.Sorted = true;            
        }

        /// <summary>
        /// Maps a problem to its localized text; any value not listed, including an eligible
        /// fencer, yields the Eligible string. Being static, it can be called without creating the
        /// form.
        /// </summary>
        public static string GetEligibilityString(Eligibility e)
        {
            switch (e)
            {
                case Eligibility.WrongGender:
                    return Properties.Strings.Eligibility_WrongGender;

                case Eligibility.BirthdateUnknown:
                    return Properties.Strings.Eligibility_BirthdateUnknown;

                case Eligibility.TooYoung:
                    return Properties.Strings.Eligibility_TooYoung;

                case Eligibility.TooOld:
                    return Properties.Strings.Eligibility_TooOld;

                case Eligibility.RatingTooHigh:
                    return Properties.Strings.Eligibility_RatingToHigh;

                case Eligibility.RatingTooLow:
                    return Properties.Strings.Eligibility_RatingTooLow;

                case Eligibility.Foreign:
                    return Properties.Strings.Eligibility_Foreign;

                case Eligibility.NoDivision:
                    return Properties.Strings.Eligibility_NoDivision;

                case Eligibility.InvalidRatingYear:
                    return Properties.Strings.Eligibility_InvaidRatingYear;

                default:
                    return Properties.Strings.Eligibility_Eligible;
            }
        }

        private void butStartAnyway_Click(object sender, EventArgs e)
        {
            // Without a blocker this closes the dialog with OK at once; with one, the user must
            // answer Yes to the warning, and any other answer leaves the dialog open.
            if (m_bQualBlocker && !UIUtil.ShowYesNoPrompt(Properties.Strings.IneligibleFencerForm_Warning, Properties.Strings.General_Warning, true))
            {
                return;
            }
            this.DialogResult = DialogResult.OK;
        }

        #region Member Variables
        /// <summary>
        /// Set only in the constructor, and only for a qualifier start with at least one blocking
        /// problem.
        /// </summary>
        private bool m_bQualBlocker;
        #endregion
    }
}
