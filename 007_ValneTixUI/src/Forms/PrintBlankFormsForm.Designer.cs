namespace ValneTix.UI.Forms
{
    internal partial class PrintBlankFormsForm
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.RadioButton rbPoolScoresheet;
        private System.Windows.Forms.RadioButton rbDETable;
        private System.Windows.Forms.RadioButton rbBoutSlips;
        private System.Windows.Forms.RadioButton rbTeamMatch;
        private System.Windows.Forms.RadioButton rbBioForms;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panelPoolOpts;
        private System.Windows.Forms.NumericUpDown numPoolSize;
        private System.Windows.Forms.CheckBox chkOmitTotals;
        private System.Windows.Forms.RadioButton rbPoolPortriat;
        private System.Windows.Forms.RadioButton rbPoolLandscape;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button butPrint;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Panel panelDEOpts;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbFontSize;
        private System.Windows.Forms.ComboBox cbTableSize;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbBest2of3;
        private System.Windows.Forms.RadioButton rb10Touch;
        private System.Windows.Forms.RadioButton rb15Touch;
        private System.Windows.Forms.Panel panelSlipType;
        private System.Windows.Forms.CheckBox chkExpandedScores;
        private System.Windows.Forms.Panel panelBoutSlips;
        private System.Windows.Forms.RadioButton rbTeamTrack;
        private System.Windows.Forms.RadioButton rbPodRefForm;
        private System.Windows.Forms.RadioButton rbVideoRefForm;
        private System.Windows.Forms.ComboBox cbVideoFrom;
        private System.Windows.Forms.ComboBox cbTeamScoresheetType;
        private System.Windows.Forms.CheckBox chkElimAppeals;
        private System.Windows.Forms.FlowLayoutPanel panelPodRefs;
        private System.Windows.Forms.RadioButton rb4x8;
        private System.Windows.Forms.RadioButton rb2x16;
        private System.Windows.Forms.RadioButton rbMixedPara;

        /// <summary>
        ///   Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintBlankFormsForm));
            this.rbPoolScoresheet = new System.Windows.Forms.RadioButton();
            this.rbDETable = new System.Windows.Forms.RadioButton();
            this.rbBoutSlips = new System.Windows.Forms.RadioButton();
            this.rbTeamMatch = new System.Windows.Forms.RadioButton();
            this.rbBioForms = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.panelPoolOpts = new System.Windows.Forms.Panel();
            this.chkOmitTotals = new System.Windows.Forms.CheckBox();
            this.rbPoolPortriat = new System.Windows.Forms.RadioButton();
            this.rbPoolLandscape = new System.Windows.Forms.RadioButton();
            this.label4 = new System.Windows.Forms.Label();
            this.numPoolSize = new System.Windows.Forms.NumericUpDown();
            this.butPrint = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.panelDEOpts = new System.Windows.Forms.Panel();
            this.cbTableSize = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cbFontSize = new System.Windows.Forms.ComboBox();
            this.rbBest2of3 = new System.Windows.Forms.RadioButton();
            this.rb10Touch = new System.Windows.Forms.RadioButton();
            this.rb15Touch = new System.Windows.Forms.RadioButton();
            this.panelSlipType = new System.Windows.Forms.Panel();
            this.chkExpandedScores = new System.Windows.Forms.CheckBox();
            this.panelBoutSlips = new System.Windows.Forms.Panel();
            this.chkElimAppeals = new System.Windows.Forms.CheckBox();
            this.rbTeamTrack = new System.Windows.Forms.RadioButton();
            this.rbPodRefForm = new System.Windows.Forms.RadioButton();
            this.rbVideoRefForm = new System.Windows.Forms.RadioButton();
            this.cbVideoFrom = new System.Windows.Forms.ComboBox();
            this.cbTeamScoresheetType = new System.Windows.Forms.ComboBox();
            this.panelPodRefs = new System.Windows.Forms.FlowLayoutPanel();
            this.rb4x8 = new System.Windows.Forms.RadioButton();
            this.rb2x16 = new System.Windows.Forms.RadioButton();
            this.rbMixedPara = new System.Windows.Forms.RadioButton();
            this.panelPoolOpts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPoolSize)).BeginInit();
            this.panelDEOpts.SuspendLayout();
            this.panelSlipType.SuspendLayout();
            this.panelBoutSlips.SuspendLayout();
            this.panelPodRefs.SuspendLayout();
            this.SuspendLayout();
            // 
            // rbPoolScoresheet
            // 
            resources.ApplyResources(this.rbPoolScoresheet, "rbPoolScoresheet");
            this.rbPoolScoresheet.Name = "rbPoolScoresheet";
            this.rbPoolScoresheet.TabStop = true;
            this.rbPoolScoresheet.UseVisualStyleBackColor = true;
            this.rbPoolScoresheet.CheckedChanged += new System.EventHandler(this.rbPoolScoresheet_CheckedChanged);
            // 
            // rbDETable
            // 
            resources.ApplyResources(this.rbDETable, "rbDETable");
            this.rbDETable.Name = "rbDETable";
            this.rbDETable.TabStop = true;
            this.rbDETable.UseVisualStyleBackColor = true;
            this.rbDETable.CheckedChanged += new System.EventHandler(this.rbDETable_CheckedChanged);
            // 
            // rbBoutSlips
            // 
            resources.ApplyResources(this.rbBoutSlips, "rbBoutSlips");
            this.rbBoutSlips.Name = "rbBoutSlips";
            this.rbBoutSlips.TabStop = true;
            this.rbBoutSlips.UseVisualStyleBackColor = true;
            this.rbBoutSlips.CheckedChanged += new System.EventHandler(this.rbBoutSlips_CheckedChanged);
            // 
            // rbTeamMatch
            // 
            resources.ApplyResources(this.rbTeamMatch, "rbTeamMatch");
            this.rbTeamMatch.Name = "rbTeamMatch";
            this.rbTeamMatch.TabStop = true;
            this.rbTeamMatch.UseVisualStyleBackColor = true;
            this.rbTeamMatch.CheckedChanged += new System.EventHandler(this.rbTeamMatch_CheckedChanged);
            // 
            // rbBioForms
            // 
            resources.ApplyResources(this.rbBioForms, "rbBioForms");
            this.rbBioForms.Name = "rbBioForms";
            this.rbBioForms.TabStop = true;
            this.rbBioForms.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panelPoolOpts
            // 
            resources.ApplyResources(this.panelPoolOpts, "panelPoolOpts");
            this.panelPoolOpts.Controls.Add(this.chkOmitTotals);
            this.panelPoolOpts.Controls.Add(this.rbPoolPortriat);
            this.panelPoolOpts.Controls.Add(this.rbPoolLandscape);
            this.panelPoolOpts.Controls.Add(this.label4);
            this.panelPoolOpts.Controls.Add(this.numPoolSize);
            this.panelPoolOpts.Controls.Add(this.label2);
            this.panelPoolOpts.Name = "panelPoolOpts";
            // 
            // chkOmitTotals
            // 
            resources.ApplyResources(this.chkOmitTotals, "chkOmitTotals");
            this.chkOmitTotals.Name = "chkOmitTotals";
            this.chkOmitTotals.UseVisualStyleBackColor = true;
            // 
            // rbPoolPortriat
            // 
            resources.ApplyResources(this.rbPoolPortriat, "rbPoolPortriat");
            this.rbPoolPortriat.Name = "rbPoolPortriat";
            this.rbPoolPortriat.UseVisualStyleBackColor = true;
            // 
            // rbPoolLandscape
            // 
            resources.ApplyResources(this.rbPoolLandscape, "rbPoolLandscape");
            this.rbPoolLandscape.Name = "rbPoolLandscape";
            this.rbPoolLandscape.TabStop = true;
            this.rbPoolLandscape.UseVisualStyleBackColor = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // numPoolSize
            // 
            resources.ApplyResources(this.numPoolSize, "numPoolSize");
            this.numPoolSize.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
            this.numPoolSize.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
            this.numPoolSize.Name = "numPoolSize";
            this.numPoolSize.Value = new decimal(new int[] { 7, 0, 0, 0 });
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // panelDEOpts
            // 
            resources.ApplyResources(this.panelDEOpts, "panelDEOpts");
            this.panelDEOpts.Controls.Add(this.cbTableSize);
            this.panelDEOpts.Controls.Add(this.label5);
            this.panelDEOpts.Controls.Add(this.label3);
            this.panelDEOpts.Controls.Add(this.cbFontSize);
            this.panelDEOpts.Name = "panelDEOpts";
            // 
            // cbTableSize
            // 
            resources.ApplyResources(this.cbTableSize, "cbTableSize");
            this.cbTableSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTableSize.Name = "cbTableSize";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // cbFontSize
            // 
            resources.ApplyResources(this.cbFontSize, "cbFontSize");
            this.cbFontSize.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFontSize.Name = "cbFontSize";
            // 
            // rbBest2of3
            // 
            resources.ApplyResources(this.rbBest2of3, "rbBest2of3");
            this.rbBest2of3.Name = "rbBest2of3";
            // 
            // rb10Touch
            // 
            resources.ApplyResources(this.rb10Touch, "rb10Touch");
            this.rb10Touch.Name = "rb10Touch";
            // 
            // rb15Touch
            // 
            resources.ApplyResources(this.rb15Touch, "rb15Touch");
            this.rb15Touch.Name = "rb15Touch";
            // 
            // panelSlipType
            // 
            resources.ApplyResources(this.panelSlipType, "panelSlipType");
            this.panelSlipType.Controls.Add(this.rbBest2of3);
            this.panelSlipType.Controls.Add(this.rb10Touch);
            this.panelSlipType.Controls.Add(this.rb15Touch);
            this.panelSlipType.Name = "panelSlipType";
            // 
            // chkExpandedScores
            // 
            resources.ApplyResources(this.chkExpandedScores, "chkExpandedScores");
            this.chkExpandedScores.Name = "chkExpandedScores";
            this.chkExpandedScores.UseVisualStyleBackColor = true;
            // 
            // panelBoutSlips
            // 
            resources.ApplyResources(this.panelBoutSlips, "panelBoutSlips");
            this.panelBoutSlips.Controls.Add(this.chkElimAppeals);
            this.panelBoutSlips.Controls.Add(this.chkExpandedScores);
            this.panelBoutSlips.Controls.Add(this.panelSlipType);
            this.panelBoutSlips.Name = "panelBoutSlips";
            // 
            // chkElimAppeals
            // 
            resources.ApplyResources(this.chkElimAppeals, "chkElimAppeals");
            this.chkElimAppeals.Name = "chkElimAppeals";
            this.chkElimAppeals.UseVisualStyleBackColor = true;
            // 
            // rbTeamTrack
            // 
            resources.ApplyResources(this.rbTeamTrack, "rbTeamTrack");
            this.rbTeamTrack.Name = "rbTeamTrack";
            this.rbTeamTrack.TabStop = true;
            this.rbTeamTrack.UseVisualStyleBackColor = true;
            // 
            // rbPodRefForm
            // 
            resources.ApplyResources(this.rbPodRefForm, "rbPodRefForm");
            this.rbPodRefForm.Name = "rbPodRefForm";
            this.rbPodRefForm.TabStop = true;
            this.rbPodRefForm.UseVisualStyleBackColor = true;
            this.rbPodRefForm.CheckedChanged += new System.EventHandler(this.rbPodRefForm_CheckedChanged);
            // 
            // rbVideoRefForm
            // 
            resources.ApplyResources(this.rbVideoRefForm, "rbVideoRefForm");
            this.rbVideoRefForm.Name = "rbVideoRefForm";
            this.rbVideoRefForm.TabStop = true;
            this.rbVideoRefForm.UseVisualStyleBackColor = true;
            this.rbVideoRefForm.CheckedChanged += new System.EventHandler(this.rbVideoRefForm_CheckedChanged);
            // 
            // cbVideoFrom
            // 
            resources.ApplyResources(this.cbVideoFrom, "cbVideoFrom");
            this.cbVideoFrom.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbVideoFrom.Name = "cbVideoFrom";
            // 
            // cbTeamScoresheetType
            // 
            resources.ApplyResources(this.cbTeamScoresheetType, "cbTeamScoresheetType");
            this.cbTeamScoresheetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTeamScoresheetType.Name = "cbTeamScoresheetType";
            // 
            // panelPodRefs
            // 
            resources.ApplyResources(this.panelPodRefs, "panelPodRefs");
            this.panelPodRefs.Controls.Add(this.rb4x8);
            this.panelPodRefs.Controls.Add(this.rb2x16);
            this.panelPodRefs.Name = "panelPodRefs";
            // 
            // rb4x8
            // 
            resources.ApplyResources(this.rb4x8, "rb4x8");
            this.rb4x8.Name = "rb4x8";
            this.rb4x8.TabStop = true;
            this.rb4x8.UseVisualStyleBackColor = true;
            // 
            // rb2x16
            // 
            resources.ApplyResources(this.rb2x16, "rb2x16");
            this.rb2x16.Name = "rb2x16";
            this.rb2x16.TabStop = true;
            this.rb2x16.UseVisualStyleBackColor = true;
            // 
            // rbMixedPara
            // 
            resources.ApplyResources(this.rbMixedPara, "rbMixedPara");
            this.rbMixedPara.Name = "rbMixedPara";
            this.rbMixedPara.TabStop = true;
            this.rbMixedPara.UseVisualStyleBackColor = true;
            // 
            // PrintBlankFormsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.Controls.Add(this.rbMixedPara);
            this.Controls.Add(this.panelPodRefs);
            this.Controls.Add(this.cbTeamScoresheetType);
            this.Controls.Add(this.cbVideoFrom);
            this.Controls.Add(this.rbVideoRefForm);
            this.Controls.Add(this.rbPodRefForm);
            this.Controls.Add(this.rbTeamTrack);
            this.Controls.Add(this.panelBoutSlips);
            this.Controls.Add(this.panelDEOpts);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.panelPoolOpts);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.rbBioForms);
            this.Controls.Add(this.rbTeamMatch);
            this.Controls.Add(this.rbBoutSlips);
            this.Controls.Add(this.rbDETable);
            this.Controls.Add(this.rbPoolScoresheet);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PrintBlankFormsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelPoolOpts.ResumeLayout(false);
            this.panelPoolOpts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numPoolSize)).EndInit();
            this.panelDEOpts.ResumeLayout(false);
            this.panelSlipType.ResumeLayout(false);
            this.panelBoutSlips.ResumeLayout(false);
            this.panelBoutSlips.PerformLayout();
            this.panelPodRefs.ResumeLayout(false);
            this.panelPodRefs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
