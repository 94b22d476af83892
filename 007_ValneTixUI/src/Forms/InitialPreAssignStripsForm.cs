/*
 * Dialog that collects how many fencers will fence, an elimination type and a fence-off choice.
 * The caller shows it and then reads NumWillFence, ElimType and FenceOff, which come straight from
 * the controls.
 */
using System.Windows.Forms;
using ValneTix.UI;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	public partial class InitialPreAssignStripsForm : Form, ILocalizable
	{
		public InitialPreAssignStripsForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		
			FontFixer.FixFonts(this);								

			// Set things up
			udNumPromoted.Minimum  = 2;
			udNumPromoted.Maximum  = 512;
            udNumPromoted.Value = 64;

            // Only certain elim types are supported
			cbElimType.Items.Add ( EliminationType.SingleElim );
            cbElimType.Items.Add(EliminationType.Rep64 );
			cbElimType.Items.Add ( EliminationType.Rep32 );
            cbElimType.Items.Add(EliminationType.Rep16);

            // Default to repechage from 16
            cbElimType.SelectedItem = EliminationType.Rep16;
		}

		/// <summary>
		/// Getter for the number of fencers who will fence
		/// </summary>
		public int NumWillFence
		{
			get { return (int)udNumPromoted.Value; }
		}

		/// <summary>
		/// Getter for the selected elimination type
		/// </summary>
		public EliminationType ElimType
		{
			// The constructor selects Rep16, and a DropDownList combo box cannot be cleared by
			// typing, so the cast has a selected item to work on.
			get { return (EliminationType)cbElimType.SelectedItem; }
		}

        /// <summary>
        /// Getter for fence-off option
        /// </summary>
        public bool FenceOff
        {
            get { return chkFenceOff.Checked; }
        }

        private void cbElimType_Format(object sender, ListControlConvertEventArgs e)
        {
            // Each enum value is mapped to its localized label. A type without a case here keeps
            // the default text the list control produces.
            switch ((EliminationType)e.ListItem)
            {
                case EliminationType.SingleElim:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_Single_elimination;
                    break;

                case EliminationType.APF16:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_All_places_fenced_from_16;
                    break;

                case EliminationType.APF8:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_All_places_fenced_from_8;
                    break;

                case EliminationType.Rep64:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_Repechage_from_64;
                    break;

                case EliminationType.Rep32:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_Repechage_from_32;
                    break;

                case EliminationType.Rep16:
                    e.Value = Properties.Strings.InitialPreAssignStripsForm_Repechage_from_16;
                    break;
            }
        }
	}
}
