/*
 * Displays an HTML file in an embedded browser under a caller-supplied window title.
 */
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
	public class BrowserForm : Form
	{
		private IContainer components = null;
		private WebBrowser webBrowser;

		public BrowserForm(string title, string htmlFile)
		{
			InitializeComponent();
			FontFixer.FixFonts(this);

			Text = title;

			// The whole file is read before display, so a missing or unreadable path throws from
			// the constructor.
			var htmlText = File.ReadAllText(htmlFile);
			webBrowser.DocumentText = htmlText;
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
			var resources = new ComponentResourceManager(typeof(BrowserForm));
			this.webBrowser = new WebBrowser();
			this.SuspendLayout();

			resources.ApplyResources(this.webBrowser, "webBrowser");
			this.webBrowser.MinimumSize = new Size(20, 20);
			this.webBrowser.Name = "webBrowser";

			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.webBrowser);
			this.Name = "BrowserForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.ResumeLayout(false);
		}
	}
}
