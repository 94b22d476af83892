using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
	/// <summary>
	/// Shows the side draw of team matches to the fencers on the second screen, one line per
	/// match: the team on the left strip side against the team on the right.
	/// </summary>
	internal class DualScreenTeamSideDrawForm : Form, ILocalizable
	{
		private static DualScreenTeamSideDrawForm s_instance;

		private Label lblEvent;
		private Label lblMessage;
		private TableLayoutPanel tblMatches;
		private readonly Dictionary<int, Label[]> m_rows = new Dictionary<int, Label[]>();

		/// <summary>
		/// The window on the second screen while dual-screen mode is on; null otherwise.
		/// </summary>
		public static DualScreenTeamSideDrawForm Instance
		{
			get
			{
				Screen scr = Screen.AllScreens.FirstOrDefault(s => !s.Primary);
				if (!MainWindow.DualScreenCheckIn || scr == null)
				{
					if (s_instance != null && !s_instance.IsDisposed)
						s_instance.Close();
					s_instance = null;
					return null;
				}
				if (s_instance == null || s_instance.IsDisposed)
					s_instance = new DualScreenTeamSideDrawForm(scr);
				return s_instance;
			}
		}

		private DualScreenTeamSideDrawForm(Screen scr)
		{
			InitializeComponent();
			FontFixer.FixFonts(this);
			Bounds = scr.Bounds;
		}

		public void SetEvent(FencingEvent ev)
		{
			lblEvent.Text = EventNameBuilder.Build(ev);
		}

		public void ClearMessage()
		{
			lblMessage.Text = "";
		}

		public void ClearDraw()
		{
			tblMatches.Controls.Clear();
			tblMatches.RowCount = 0;
			m_rows.Clear();
		}

		public void SetLeftTeam(int matchNum, Team t)
		{
			GetRow(matchNum)[0].Text = NameBuilder.BuildName(t, true);
			Refresh();
		}

		public void SetRightTeam(int matchNum, Team t)
		{
			GetRow(matchNum)[2].Text = NameBuilder.BuildName(t, true);
			Refresh();
		}

		private Label[] GetRow(int matchNum)
		{
			Label[] row;
			if (!m_rows.TryGetValue(matchNum, out row))
			{
				row = new Label[] { NewCell(ContentAlignment.MiddleRight), NewCell(ContentAlignment.MiddleCenter), NewCell(ContentAlignment.MiddleLeft) };
				row[1].Text = "-";
				int r = tblMatches.RowCount++;
				tblMatches.RowStyles.Add(new RowStyle(SizeType.Absolute, 60));
				for (int c = 0; c < 3; c++)
					tblMatches.Controls.Add(row[c], c, r);
				m_rows[matchNum] = row;
			}
			return row;
		}

		private static Label NewCell(ContentAlignment align)
		{
			return new Label { Dock = DockStyle.Fill, TextAlign = align, Font = new Font("Microsoft Sans Serif", 24F, FontStyle.Bold) };
		}

		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(DualScreenTeamSideDrawForm));
			lblEvent = new Label();
			lblMessage = new Label();
			tblMatches = new TableLayoutPanel();
			SuspendLayout();

			lblEvent.Dock = DockStyle.Top;
			lblEvent.Height = 80;
			lblEvent.TextAlign = ContentAlignment.MiddleCenter;
			lblEvent.Font = new Font("Microsoft Sans Serif", 28F, FontStyle.Bold);
			lblEvent.Name = "lblEvent";
			lblMessage.Dock = DockStyle.Top;
			lblMessage.Height = 60;
			lblMessage.TextAlign = ContentAlignment.MiddleCenter;
			lblMessage.Font = new Font("Microsoft Sans Serif", 20F);
			lblMessage.Name = "lblMessage";
			resources.ApplyResources(lblMessage, "lblMessage");
			tblMatches.Dock = DockStyle.Fill;
			tblMatches.ColumnCount = 3;
			tblMatches.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
			tblMatches.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 10F));
			tblMatches.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45F));
			tblMatches.Name = "tblMatches";

			Controls.Add(tblMatches);
			Controls.Add(lblMessage);
			Controls.Add(lblEvent);
			BackColor = Color.White;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			Name = "DualScreenTeamSideDrawForm";
			resources.ApplyResources(this, "$this");
			ResumeLayout(false);
		}
	}
}
