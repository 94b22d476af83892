using System;
using System.ComponentModel;
using System.Windows.Forms;
using Gma.QrCodeNet.Encoding.Windows.Forms;
using Gma.QrCodeNet.Encoding.Windows.Render;
using Gma.QrCodeNet.Encoding;

namespace NorroRel
{
    partial class Footer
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Footer));
            this.panel = new System.Windows.Forms.Panel();
            this.panelLiveResults = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.bmpQRCode = new Gma.QrCodeNet.Encoding.Windows.Forms.QrCodeGraphicControl();
            this.lblUrl = new System.Windows.Forms.Label();
            this.lblClock = new System.Windows.Forms.Label();
            this.timerClock = new System.Windows.Forms.Timer(this.components);
            this.panel.SuspendLayout();
            this.panelLiveResults.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel
            // 
            resources.ApplyResources(this.panel, "panel");
            this.panel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(75)))), ((int)(((byte)(108)))), ((int)(((byte)(158)))));
            this.panel.Controls.Add(this.panelLiveResults);
            this.panel.Controls.Add(this.lblClock);
            this.panel.Name = "panel";
            // 
            // panelLiveResults
            // 
            resources.ApplyResources(this.panelLiveResults, "panelLiveResults");
            this.panelLiveResults.Controls.Add(this.label1);
            this.panelLiveResults.Controls.Add(this.bmpQRCode);
            this.panelLiveResults.Controls.Add(this.lblUrl);
            this.panelLiveResults.Name = "panelLiveResults";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.label1.Name = "label1";
            // 
            // bmpQRCode
            // 
            resources.ApplyResources(this.bmpQRCode, "bmpQRCode");
            this.bmpQRCode.ErrorCorrectLevel = Gma.QrCodeNet.Encoding.ErrorCorrectionLevel.M;
            this.bmpQRCode.Name = "bmpQRCode";
            this.bmpQRCode.QuietZoneModule = Gma.QrCodeNet.Encoding.Windows.Render.QuietZoneModules.Two;
            this.bmpQRCode.TabStop = false;
            // 
            // lblUrl
            // 
            resources.ApplyResources(this.lblUrl, "lblUrl");
            this.lblUrl.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.lblUrl.Name = "lblUrl";
            // 
            // lblClock
            // 
            resources.ApplyResources(this.lblClock, "lblClock");
            this.lblClock.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(249)))), ((int)(((byte)(249)))), ((int)(((byte)(249)))));
            this.lblClock.Name = "lblClock";
            // 
            // timerClock
            // 
            this.timerClock.Enabled = true;
            this.timerClock.Interval = 30000;
            this.timerClock.Tick += new System.EventHandler(this.timerClock_Tick);
            // 
            // Footer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel);
            this.Name = "Footer";
            this.panel.ResumeLayout(false);
            this.panelLiveResults.ResumeLayout(false);
            this.panelLiveResults.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private bool m_bShowLiveResults;
        private Panel panel;
        private QrCodeGraphicControl bmpQRCode;
        private Label label1;
        private Label lblUrl;
        private Panel panelLiveResults;
        private Label lblClock;
        private System.Windows.Forms.Timer timerClock;
    }
}
