using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Edits the strips whose bouts are streamed live and the URL of each stream. The tournament
	/// keeps them as one line per strip, the strip and the URL separated by a tab.
	/// </summary>
	internal class LiveStreamStripsForm : Form, ILocalizable
	{
		private Tournament m_tourn;

		private Label lblInfo;
		private DataGridView grid;
		private DataGridViewTextBoxColumn colStrip;
		private DataGridViewTextBoxColumn colUrl;
		private Button butOk;
		private Button butCancel;

		public LiveStreamStripsForm(Tournament t)
		{
			m_tourn = t;
			InitializeComponent();
			FontFixer.FixFonts(this);

			foreach (string line in (t.LiveStreamStrips ?? "").Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = line.Split('\t');
				grid.Rows.Add(parts[0], parts.Length > 1 ? parts[1] : "");
			}
		}

		private void butOk_Click(object sender, EventArgs e)
		{
			grid.EndEdit();
			List<string> lines = new List<string>();
			foreach (DataGridViewRow row in grid.Rows)
			{
				if (row.IsNewRow)
					continue;
				string strip = ((row.Cells[0].Value as string) ?? "").Trim();
				string url = ((row.Cells[1].Value as string) ?? "").Trim();
				if (strip.Length == 0 && url.Length == 0)
					continue;
				if (strip.Length == 0 || url.Length == 0)
				{
					UIUtil.ShowWarning(Strings.LiveStreamStripsForm_You_must_provide_both_a_strip_and_live_stream_URL_);
					return;
				}
				lines.Add(strip + "\t" + url);
			}
			m_tourn.LiveStreamStrips = string.Join("\n", lines);
			DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(LiveStreamStripsForm));
			lblInfo = new Label();
			grid = new DataGridView();
			colStrip = new DataGridViewTextBoxColumn();
			colUrl = new DataGridViewTextBoxColumn();
			butOk = new Button();
			butCancel = new Button();
			((ISupportInitialize)grid).BeginInit();
			SuspendLayout();

			lblInfo.Location = new Point(12, 9);
			lblInfo.Size = new Size(460, 32);
			lblInfo.Name = "lblInfo";
			colStrip.Name = "colStrip";
			colStrip.Width = 100;
			colUrl.Name = "colUrl";
			colUrl.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			grid.Columns.AddRange(new DataGridViewColumn[] { colStrip, colUrl });
			grid.Location = new Point(12, 44);
			grid.Size = new Size(460, 220);
			grid.RowHeadersWidth = 24;
			grid.Name = "grid";
			butOk.Location = new Point(316, 274);
			butOk.Size = new Size(75, 25);
			butOk.Text = Strings.Button_OK;
			butOk.Name = "butOk";
			butOk.Click += new EventHandler(butOk_Click);
			butCancel.Location = new Point(397, 274);
			butCancel.Size = new Size(75, 25);
			butCancel.Text = Strings.Button_Cancel;
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Name = "butCancel";

			resources.ApplyResources(lblInfo, "lblInfo");
			resources.ApplyResources(colStrip, "colStrip");
			resources.ApplyResources(colUrl, "colUrl");
			Controls.AddRange(new Control[] { lblInfo, grid, butOk, butCancel });
			CancelButton = butCancel;
			ClientSize = new Size(484, 311);
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			Name = "LiveStreamStripsForm";
			resources.ApplyResources(this, "$this");
			((ISupportInitialize)grid).EndInit();
			ResumeLayout(false);
		}
	}
}
