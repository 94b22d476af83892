/*
 * Loads the shared ElimBoutPrintOptions settings into the checkboxes when the dialog is built, and
 * writes every checkbox back to them only when OK is clicked or Enter is pressed; Cancel or Escape
 * closes without writing anything.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    internal partial class ElimBoutPrintingOptionsForm : Form, ILocalizable
    {
        public ElimBoutPrintingOptionsForm(IAuthorityData authData, int maxScore)
        {
            // Must run first, because it creates the checkbox controls used below.
            InitializeComponent();
            FontFixer.FixFonts(this);

            chkFillPage.Checked = ElimBoutPrintOptions.FillPageWithBlankSlips;
            chkPrintReverse.Checked = ElimBoutPrintOptions.ReversePages;
            chkPrintTimes.Checked = ElimBoutPrintOptions.PrintStartTimes;
            chkNoBarcodes.Checked = ElimBoutPrintOptions.DontPrintBarcodes;
            chkExpandScoreBoxes.Checked = ElimBoutPrintOptions.PrintExpandedScoreBoxes;
            // The label counts 2 × maxScore − 1 boxes; for example, a maxScore of 15 gives 29
            // boxes.
            chkExpandScoreBoxes.Text = string.Format(Strings.ElimBoutPrintingOptionsForm_Show__0__boxes_for__1__points, maxScore * 2 - 1, maxScore);
            chkPrintClubs.Checked = ElimBoutPrintOptions.PrintClubs;
            // When the authority has no divisions, or no rating factory, that option is shown
            // disabled and unchecked, whatever setting is stored.
            chkPrintDivs.Checked = authData.HasDivisions && ElimBoutPrintOptions.PrintDivisions;
            chkPrintDivs.Enabled = authData.HasDivisions;
            chkPrintCountries.Checked = ElimBoutPrintOptions.PrintCountries;
            chkPrintRatings.Checked = authData.WeaponRatingFactory != null && ElimBoutPrintOptions.PrintRatings;
            chkPrintRatings.Enabled = authData.WeaponRatingFactory != null;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            ElimBoutPrintOptions.FillPageWithBlankSlips = chkFillPage.Checked;
            ElimBoutPrintOptions.ReversePages = chkPrintReverse.Checked;
            ElimBoutPrintOptions.PrintStartTimes = chkPrintTimes.Checked;
            ElimBoutPrintOptions.PrintExpandedScoreBoxes = chkExpandScoreBoxes.Checked;
            ElimBoutPrintOptions.DontPrintBarcodes = chkNoBarcodes.Checked;
            ElimBoutPrintOptions.PrintClubs = chkPrintClubs.Checked;
            // A disabled, unchecked box saves false here, replacing whatever value was stored
            // before.
            ElimBoutPrintOptions.PrintDivisions = chkPrintDivs.Checked;
            ElimBoutPrintOptions.PrintCountries = chkPrintCountries.Checked;
            ElimBoutPrintOptions.PrintRatings = chkPrintRatings.Checked;
        }
    }
}
