using ValneTix.Model.Core;
using ValneTix.Presenters;
using System;
using System.Windows.Forms;
using ValneTix.UI.Printing;

namespace ValneTix.UI.Forms
{
    /// <summary>
    ///   Printing the blank forms for the competition.
    /// </summary>
    internal partial class PrintBlankFormsForm : Form, ILocalizable
    {
        /// <summary>
        ///   Initializes a new instance of the PrintBlankFormsForm class.
        /// </summary>
        public PrintBlankFormsForm() 
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            // Select the initial printing option
            this.rbPoolScoresheet.Checked = true;
            this.panelPoolOpts.Enabled = true;
            this.rbPoolLandscape.Checked = true;
            this.panelDEOpts.Enabled = false;

            // Add size of DE tables
            this.cbTableSize.Items.AddRange(new object[] { 8, 16, 32, 64, 128, 256 });
            // Index 2 is 32. The items are boxed ints, which PrintElimTree unboxes with a direct
            // (int) cast.
            this.cbTableSize.SelectedIndex = 2;

            // Add font size choices
            this.cbFontSize.Items.Add(new ElimTreePrinterRenderParamsSmall());
            // The combo shows each object's ToString(), and PrintElimTree casts the selected item
            // back to ElimTreePrinterRenderParams, so only that type may be added here.
            this.cbFontSize.Items.Add(new ElimTreePrinterRenderParamsMedium());
            this.cbFontSize.Items.Add(new ElimTreePrinterRenderParamsLarge());
            // Index 1 is the medium parameters.
            this.cbFontSize.SelectedIndex = 1;

            this.cbVideoFrom.Items.Add(Properties.Strings.PrintBlankFormsForm_from_the_round_of_8);
            this.cbVideoFrom.Items.Add(Properties.Strings.PrintBlankFormsForm_from_the_round_of_16);
            // Index 1 means "from the round of 16" in PrintVideoRefForm, so these two items must
            // stay in this order.
            this.cbVideoFrom.SelectedIndex = 0;

            // The order of these items is the case numbering in PrintTeamMatch: 0 relay, 1 mixed
            // men first, 2 mixed women first, 3 veteran, 4 CBA.
            this.cbTeamScoresheetType.Items.Add(Properties.Strings.PrintBlankFormsForm__45_touch_relay);
            this.cbTeamScoresheetType.Items.Add(Properties.Strings.PrintBlankFormsForm_Mixed_gender_relay__men_first_);
            this.cbTeamScoresheetType.Items.Add(Properties.Strings.PrintBlankFormsForm_Mixed_gender_relay__women_first_);
            this.cbTeamScoresheetType.Items.Add(Properties.Strings.PrintBlankFormsForm_PrintBlankFormsForm_Veteran_teams);
            this.cbTeamScoresheetType.Items.Add(Properties.Strings.PrintBlankFormsForm_CBA_teams);
            this.cbTeamScoresheetType.SelectedIndex = 0;

            // This matches the 15-touch fallback in PrintBoutSlips.
            this.rb15Touch.Checked = true;
            this.chkExpandedScores.Checked = true;

            this.panelBoutSlips.Enabled = false;

            this.cbVideoFrom.Enabled = false;
            this.cbTeamScoresheetType.Enabled = false;
            this.panelPodRefs.Enabled = false;

            // rb4x8 and rb2x16 share panelPodRefs, so exactly one stays checked. Only
            // rb4x8.Checked is passed on.
            rb4x8.Checked = true;
        }

        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        ///   Enables / disables the pool scoresheet setup controls.
        /// </summary>
        private void rbPoolScoresheet_CheckedChanged(object sender, EventArgs e)
        {
            this.panelPoolOpts.Enabled = this.rbPoolScoresheet.Checked;
        }

        /// <summary>
        ///   Enables / disables the DE table setup controls.
        /// </summary>
        private void rbDETable_CheckedChanged(object sender, EventArgs e)
        {
            this.panelDEOpts.Enabled = this.rbDETable.Checked;
        }

        /// <summary>
        ///   Enables / disables the elimation type selection group.
        /// </summary>
        private void rbBoutSlips_CheckedChanged(object sender, EventArgs e)
        {
            this.panelBoutSlips.Enabled = this.rbBoutSlips.Checked;
        }

        private void rbVideoRefForm_CheckedChanged(object sender, EventArgs e)
        {
            this.cbVideoFrom.Enabled = this.rbVideoRefForm.Checked;
        }

        private void rbTeamMatch_CheckedChanged(object sender, EventArgs e)
        {
            this.cbTeamScoresheetType.Enabled = this.rbTeamMatch.Checked;
        }

        private void rbPodRefForm_CheckedChanged(object sender, EventArgs e)
        {
            this.panelPodRefs.Enabled = this.rbPodRefForm.Checked;
        }

        /// <summary>
        ///   Handles the click event on the Print button.
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e) 
        {
            // rbBioForms has no branch of its own. It is reached through the final else, so any
            // new form type needs its own branch above that else.
            if (this.rbPoolScoresheet.Checked)
            {
                this.PrintPoolScoresheet();
            }
            else if (this.rbDETable.Checked)
            {
                this.PrintElimTree();
            }
            else if (this.rbBoutSlips.Checked)
            {
                this.PrintBoutSlips();
            }
            else if (this.rbTeamMatch.Checked)
            {
                this.PrintTeamMatch();
            }
            else if (this.rbTeamTrack.Checked)
            {
                PrintTeamTrackingForm();
            }
            else if (this.rbPodRefForm.Checked)
            {
                this.PrintPodRefForm();
            }
            else if (this.rbVideoRefForm.Checked)
            {
                this.PrintVideoRefForm();
            }
            else if (this.rbMixedPara.Checked)
            {
                PrintParaMixedForm();
            }
            else
            {
                PrintBioForms();
            }
        }

        /// <summary>
        ///   Prints the blank pool scoresheet.
        /// </summary>
        private void PrintPoolScoresheet()
        {
            var doc = new PoolPrintDocument(
                new BlankPoolSheetOptions
                {
                    PoolSize = (int)this.numPoolSize.Value,
                    Landscape = this.rbPoolLandscape.Checked,
                    TotalCols = !this.chkOmitTotals.Checked
                });
            // The sheet options and the document both read the same radio button, so they always
            // agree.
            doc.PrintLandscape = this.rbPoolLandscape.Checked;
            PrintUtil.PrintDocument(doc, false);
        }

        /// <summary>
        ///   Prints the blank elimination tree.
        /// </summary>
        private void PrintElimTree()
        {
            // The table size is never null here. The list is DropDownList and an item is
            // preselected, so SelectedItem is always one of the boxed sizes, 8 to 256.
            int size = (int)cbTableSize.SelectedItem;
            var renderParams = (ElimTreePrinterRenderParams)cbFontSize.SelectedItem;
            ElimTreePrintDocument treePrintDoc = new ElimTreePrintDocument(size, renderParams);
            PrintUtil.PrintDocument(treePrintDoc, false);
        }

        /// <summary>
        ///   Prints the blank elimination bout slips.
        /// </summary>
        private void PrintBoutSlips()
        {
            // Any state other than 10-touch or best-of-three falls back to 15-touch.
            ScoreSheetType scoreSheetType;
            if (rb10Touch.Checked)
            {
                scoreSheetType = ScoreSheetType.TenTouch;
            }
            else if (rbBest2of3.Checked)
            {
                scoreSheetType = ScoreSheetType.Best2Of3;
            }
            else
            {
                scoreSheetType = ScoreSheetType.FifteenTouch;
            }

            // Expanded score boxes are the default, and the checkbox starts checked.
            var scoreBoxType = ScoreSheetScoreBoxType.Expanded;
            if (!chkExpandedScores.Checked)
            {
                scoreBoxType = ScoreSheetScoreBoxType.Collapsed;
            }

            var scoreSheetPrintDoc = new ElimBoutScoreSheetPrintDoc(scoreSheetType, scoreBoxType, chkElimAppeals.Checked);
            PrintUtil.PrintDocument(scoreSheetPrintDoc, false);
        }

        /// <summary>
        ///   Prints the blank team match score sheets.
        /// </summary>
        private void PrintTeamMatch()
        {
            System.Drawing.Printing.PrintDocument doc;
            // Index 0 (45-touch relay) is handled by the default branch, as is any unexpected
            // index.
            switch (cbTeamScoresheetType.SelectedIndex)
            {
                case 1: // mixed gender relay - men first
                    // Cases 1 and 2 differ only in the fifth argument, which is true for men
                    // first.
                    doc = new MGTeamMatchPrintDocument(null, null, null, string.Empty, true, 1, true);
                    break;
                case 2: // mixed gender relay - women first
                    doc = new MGTeamMatchPrintDocument(null, null, null, string.Empty, false, 1, true);
                    break;
                case 3: // Veteran
                    doc = new VetTeamMatchPrintDocument(null, null, null, string.Empty, 1, true);
                    break;
                case 4: // CBA teams
                    doc = new ABCTeamMatchPrintDocument();
                    break;
                default:
                    doc = new TeamMatchPrintDocument(null, null, null, string.Empty, 1, true);
                    break;
            }
            
            PrintUtil.PrintDocument(doc, false);
        }

        /// <summary>
        ///   Prints the Team Tracking Form
        /// </summary>
        private static void PrintTeamTrackingForm()
        {
            // Passing null arguments requests the empty form.
            PrintUtil.PrintDocument(new TeamTrackingPrintDocument(null, null), false);
        }

        /// <summary>
        ///   Prints the Fencer Bio forms for when a fencer has not been seeded.
        /// </summary>
        private static void PrintBioForms()
        {
            PrintUtil.PrintDocument(new FencerBioPrintDocument(), false);
        }

        /// <summary>
        /// Prints the pod referee forms where there can be either two or four pods per page.
        /// </summary>
        private void PrintPodRefForm()
        {
            PrintUtil.PrintDocument(new PodRefereePrintDocument(null, rb4x8.Checked), false);
        }

        /// <summary>
        /// Prints the video referee forms where it is one per page.
        /// </summary>
        private void PrintVideoRefForm()
        {
            // Index 0 is the round of 8 and index 1 the round of 16.
            PrintUtil.PrintDocument(new VideoRefereePrintDocument(null, (cbVideoFrom.SelectedIndex == 1)), false);
        }

        /// <summary>
        /// Prints the para and mixed bout orders.
        /// </summary>
        private void PrintParaMixedForm()
        {
            PrintUtil.PrintDocument(new ParaMixedTeamBoutOrderPrintDocument(), false);
        }
    }
}
