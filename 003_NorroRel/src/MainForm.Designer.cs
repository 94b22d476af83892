namespace NorroRel
{
    partial class MainForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            webBrowser1 = new System.Windows.Forms.WebBrowser();
            splitContainer = new System.Windows.Forms.SplitContainer();
            header1 = new EventHeader();
            splitContainer2 = new System.Windows.Forms.SplitContainer();
            webBrowser2 = new System.Windows.Forms.WebBrowser();
            header2 = new EventHeader();
            webBrowser3 = new System.Windows.Forms.WebBrowser();
            header3 = new EventHeader();
            footerPanel = new Footer();
            ((System.ComponentModel.ISupportInitialize)splitContainer).BeginInit();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            SuspendLayout();
            // 
            // webBrowser1
            // 
            resources.ApplyResources(webBrowser1, "webBrowser1");
            webBrowser1.Name = "webBrowser1";
            // 
            // splitContainer
            // 
            splitContainer.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(splitContainer, "splitContainer");
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(webBrowser1);
            splitContainer.Panel1.Controls.Add(header1);
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(splitContainer2);
            // 
            // header1
            // 
            resources.ApplyResources(header1, "header1");
            header1.Name = "header1";
            header1.Click += header1_Click;
            // 
            // splitContainer2
            // 
            resources.ApplyResources(splitContainer2, "splitContainer2");
            splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            splitContainer2.Panel1.Controls.Add(webBrowser2);
            splitContainer2.Panel1.Controls.Add(header2);
            // 
            // splitContainer2.Panel2
            // 
            splitContainer2.Panel2.Controls.Add(webBrowser3);
            splitContainer2.Panel2.Controls.Add(header3);
            // 
            // webBrowser2
            // 
            resources.ApplyResources(webBrowser2, "webBrowser2");
            webBrowser2.Name = "webBrowser2";
            // 
            // header2
            // 
            resources.ApplyResources(header2, "header2");
            header2.Name = "header2";
            header2.Click += header2_Click;
            // 
            // webBrowser3
            // 
            resources.ApplyResources(webBrowser3, "webBrowser3");
            webBrowser3.Name = "webBrowser3";
            // 
            // header3
            // 
            resources.ApplyResources(header3, "header3");
            header3.Name = "header3";
            header3.Click += header3_Click;
            // 
            // footerPanel
            // 
            resources.ApplyResources(footerPanel, "footerPanel");
            footerPanel.Name = "footerPanel";
            footerPanel.ShowClock = true;
            footerPanel.ShowLiveResults = true;
            // 
            // MainForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitContainer);
            Controls.Add(footerPanel);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            Name = "MainForm";
            FormClosing += MainForm_FormClosing;
            Load += MainForm_Load;
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer).EndInit();
            splitContainer.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            ResumeLayout(false);
        }

		#endregion

		private System.Windows.Forms.WebBrowser webBrowser1;
		private System.Windows.Forms.SplitContainer splitContainer;
		private System.Windows.Forms.WebBrowser webBrowser2;
		private EventHeader header1;
		private EventHeader header2;
		private System.Windows.Forms.SplitContainer splitContainer2;
		private EventHeader header3;
		private System.Windows.Forms.WebBrowser webBrowser3;
        private Footer footerPanel;
    }
}
