/*
 * Third wizard page, asking for the export folder or the import file depending on the presenter's
 * ExportMode. The constructor fills the title, text and path box from the presenter. The Browse
 * button opens a folder or file picker that starts from the box. ValidatePage checks the trimmed
 * path and writes it back to the presenter's Directory, which holds a folder when exporting and a
 * file path when importing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Third page of the database transfer wizard: the folder the transfer file goes to (export)
	/// or the transfer file to read (import).
	/// </summary>
	internal class TransferDBWizard_Browse : WizardBaseForm, ILocalizable
	{
		private TransferDatabaseWizardPresenter m_pres;
		private Label lblDesc;
		private TextBox txtPath;
		private Button butBrowse;

		public TransferDBWizard_Browse(TransferDatabaseWizardPresenter pres)
		{
			m_pres = pres;
			InitializeComponent();
			FontFixer.FixFonts(this);

			if (pres.ExportMode)
			{
				lblTitle.Text = Strings.TransferDBWizard_Browse_Where_do_you_want_the_transfer_file_placed_;
				lblDesc.Text = Strings.TransferDBWizard_Browse_Select_the_folder_where_the_exported_data_file_should_be_placed_;
				// A path that is not an existing folder, such as a file path left from an import,
				// is cut to its parent folder.
				txtPath.Text = Directory.Exists(pres.Directory) ? pres.Directory : Path.GetDirectoryName(pres.Directory);
			}
			else
			{
				lblTitle.Text = Strings.TransferDBWizard_Browse_Where_is_the_file_you_wish_to_import;
				lblDesc.Text = Strings.TransferDBWizard_Browse_Select_the_database_transfer_file_to_import_;
				// Import reads a file, so a folder left from the export default gets the file name.
				txtPath.Text = Directory.Exists(pres.Directory) ?
					Path.Combine(pres.Directory, TransferDatabaseWizardPresenter.TransferFileName) : pres.Directory;
			}
		}

		/// <summary>
		/// An empty or missing path shows a warning and returns false, leaving the presenter's
		/// Directory as it was; Directory is updated only after the checks pass.
		/// </summary>
		protected override bool ValidatePage()
		{
			string path = txtPath.Text.Trim();
			if (m_pres.ExportMode)
			{
				if (path.Length == 0)
				{
					UIUtil.ShowWarning(Strings.TransferDBWizard_Browse_InvalidFolder);
					return false;
				}
				if (!Directory.Exists(path))
				{
					UIUtil.ShowWarning(Strings.TransferDBWizard_Browse_FolderNotFound);
					return false;
				}
			}
			else
			{
				if (path.Length == 0)
				{
					UIUtil.ShowWarning(Strings.TransferDBWizard_Browse_InvalidFile);
					return false;
				}
				if (!File.Exists(path))
				{
					UIUtil.ShowWarning(Strings.TransferDBWizard_Browse_FileNotFound);
					return false;
				}
			}
			m_pres.Directory = path;
			return true;
		}

		private void butBrowse_Click(object sender, EventArgs e)
		{
			if (m_pres.ExportMode)
			{
				using (FolderBrowserDialog dlg = new FolderBrowserDialog())
				{
					dlg.Description = Strings.TransferDBWizard_Browse_Select_the_folder_for_the_transfer_file_;
					dlg.SelectedPath = txtPath.Text.Trim();
					if (dlg.ShowDialog(this) == DialogResult.OK)
						txtPath.Text = dlg.SelectedPath;
				}
			}
			else
			{
				using (OpenFileDialog dlg = new OpenFileDialog())
				{
					dlg.Title = Strings.TransferDBWizard_Browse_Select_the_database_transfer_file_to_import_;
					// The picker starts from the path in the box and shows only .ft4 files.
					dlg.Filter = TransferDatabaseWizardPresenter.TransferFileName + "|*.ft4";
					dlg.FileName = txtPath.Text.Trim();
					if (dlg.ShowDialog(this) == DialogResult.OK)
						txtPath.Text = dlg.FileName;
				}
			}
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(TransferDBWizard_Browse));
			lblDesc = new Label();
			txtPath = new TextBox();
			butBrowse = new Button();
			SuspendLayout();
			lblDesc.Location = new Point(24, 80);
			lblDesc.Size = new Size(444, 40);
			lblDesc.Name = "lblDesc";
			txtPath.Location = new Point(24, 130);
			txtPath.Size = new Size(360, 20);
			txtPath.Name = "txtPath";
			butBrowse.Location = new Point(392, 128);
			butBrowse.Size = new Size(75, 24);
			butBrowse.Name = "butBrowse";
			resources.ApplyResources(butBrowse, "butBrowse");
			butBrowse.Click += new EventHandler(butBrowse_Click);
			Controls.Add(lblDesc);
			Controls.Add(txtPath);
			Controls.Add(butBrowse);
			resources.ApplyResources(this, "$this");
			Name = "TransferDBWizard_Browse";
			ResumeLayout(false);
		}
	}
}
