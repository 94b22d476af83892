/*
 * Borderless form with no caption buttons that, on loading, measures the screen's DPI and stores
 * it in FontFixer.ScreenDPI.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	public class DpiTestForm : Form
	{
		private IContainer components = null;

		public DpiTestForm()
		{
			InitializeComponent();
		}

		private void DpiTestForm_Load(object sender, EventArgs e)
		{
			// Get the current screen's dpi and save it.
			var g = CreateGraphics();
			using (g)
			{
				// The larger axis wins, so DpiX 96 and DpiY 120 store 120.
				FontFixer.ScreenDPI = Math.Max(g.DpiX, g.DpiY);
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			var resources = new ComponentResourceManager(typeof(DpiTestForm));
			this.SuspendLayout();

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ControlBox = false;
			this.FormBorderStyle = FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "DpiTestForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Load += new EventHandler(this.DpiTestForm_Load);
			this.ResumeLayout(false);
		}
	}
}
