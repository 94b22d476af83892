/*
 * A modal dialog for choosing one competitor and a reason for taking them out of a pool; it
 * produces a WithdrawParams for the caller. The constructor lists each competitor with their name
 * and affiliation, and defaults the reason to medical. It turns on teammate reordering by default
 * and locks it off once any scores exist. The OK handler builds the parameters for the chosen
 * reason, then asks a yes/no question worded for that reason. Only a yes closes the dialog with
 * OK; a no clears the parameters and keeps the dialog open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ValneTix.Model.Core;
using System.Resources;

namespace ValneTix.UI.Forms
{
    internal class PoolWithdrawalForm : Form,ILocalizable
    {
        private WithdrawParams m_withdrawParams;
        private IContainer components;
        private Label label1;
        private ListBox lbCompetitors;
        private GroupBox groupBox1;
        private RadioButton rbIncorrect;
        private RadioButton rbBlackCard;
        private RadioButton rbMedical;
        private Button butOk;
        private Button butCancel;
        private RadioButton rbNoShow;
        private CheckBox chkReorderTeammates;

        public PoolWithdrawalForm(IEnumerable<Competitor> comps, bool bAllowIncorrectlyEntered, bool bAnyScores, bool bShowClubs, bool bShowDivs, bool bShowCountries)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            // Each entry pairs a competitor with its label, and DisplayMember and ValueMember
            // point at DisplayString and Value, so SelectedValue yields the Competitor itself.
            List<ItemInList<Competitor>> list = new List<ItemInList<Competitor>>();
            foreach (Competitor comp in comps)
            {
                list.Add(new ItemInList<Competitor>(comp, NameBuilder.BuildName(comp,false) + " " + AffiliationBuilder.Build(comp,true,bShowClubs,bShowDivs,bShowCountries)));
            }
            lbCompetitors.DisplayMember = "DisplayString";
            lbCompetitors.ValueMember = "Value";
            lbCompetitors.DataSource = list;
            // comps must hold at least one competitor, because selecting index 0 of an empty list
            // box throws.
            lbCompetitors.SelectedIndex = 0;
            rbMedical.Checked = true;
            // When this option is disabled, the user cannot reach the fallback branch in
            // butOk_Click that builds parameters without a WDXReason.
            rbIncorrect.Enabled = bAllowIncorrectlyEntered;
            // Once any scores exist, reordering is unchecked and locked; otherwise it starts
            // checked but the user may clear it.
            if (bAnyScores)
            {
                chkReorderTeammates.Enabled = false;
                chkReorderTeammates.Checked = false;
            }
            else
                chkReorderTeammates.Checked = true;
        }

        /// <summary>
        /// Null until the user confirms the prompt, and set back to null when the user declines it.
        /// </summary>
        public WithdrawParams WithdrawParams
        {
            get
            {
                return m_withdrawParams;
            }
        }

        /// <summary>
        /// butOk has no DialogResult of its own, so the form stays open unless this handler sets
        /// DialogResult to OK.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            Competitor comp = lbCompetitors.SelectedValue as Competitor;
            String question, caption;
            if (rbMedical.Checked)
            {
                this.m_withdrawParams = new WithdrawParams(comp, WDXReason.MedicalWithdraw, this.chkReorderTeammates.Checked);
                caption = Properties.Strings.PoolWithdrawalForm_WithdrawCaption;
                question = Properties.Strings.PoolWithdrawalForm_WithdrawQuestion;
            }
            else if (rbBlackCard.Checked)
            {
                m_withdrawParams = new WithdrawParams(comp, WDXReason.Exclude, this.chkReorderTeammates.Checked);
                caption = Properties.Strings.PoolWithdrawalForm_ExcludeCaption;
                question = Properties.Strings.PoolWithdrawalForm_ExcludeQuestion;
            }
            else if (rbNoShow.Checked)
            {
                m_withdrawParams = new WithdrawParams(comp, WDXReason.ScratchNoShow, this.chkReorderTeammates.Checked);
                caption = Properties.Strings.PoolWithdrawalForm_ScratchCaption;
                question = Properties.Strings.PoolWithdrawalForm_ScratchQuestion;
            }
            else
            {
                // Reached when rbIncorrect is the checked option; this constructor takes no
                // WDXReason.
                m_withdrawParams = new WithdrawParams(comp, this.chkReorderTeammates.Checked);
                caption = Properties.Strings.PoolWithdrawalForm_RemoveCaption;
                question = Properties.Strings.PoolWithdrawalForm_RemoveQuestion;
            }

            // The question is a format string whose placeholder is filled with the competitor's
            // name.
            if (UIUtil.ShowYesNoPrompt(String.Format(question,NameBuilder.BuildName(comp,false)), caption,true))
                DialogResult = DialogResult.OK;
            else
                m_withdrawParams = null;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PoolWithdrawalForm));
            this.label1 = new Label();
            this.lbCompetitors = new ListBox();
            this.groupBox1 = new GroupBox();
            this.rbNoShow = new RadioButton();
            this.rbIncorrect = new RadioButton();
            this.rbBlackCard = new RadioButton();
            this.rbMedical = new RadioButton();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.chkReorderTeammates = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // lbCompetitors
            // 
            resources.ApplyResources(this.lbCompetitors, "lbCompetitors");
            this.lbCompetitors.FormattingEnabled = true;
            this.lbCompetitors.Name = "lbCompetitors";
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.rbNoShow);
            this.groupBox1.Controls.Add(this.rbIncorrect);
            this.groupBox1.Controls.Add(this.rbBlackCard);
            this.groupBox1.Controls.Add(this.rbMedical);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // rbNoShow
            // 
            resources.ApplyResources(this.rbNoShow, "rbNoShow");
            this.rbNoShow.Name = "rbNoShow";
            this.rbNoShow.TabStop = true;
            this.rbNoShow.UseVisualStyleBackColor = true;
            // 
            // rbIncorrect
            // 
            resources.ApplyResources(this.rbIncorrect, "rbIncorrect");
            this.rbIncorrect.Name = "rbIncorrect";
            this.rbIncorrect.TabStop = true;
            this.rbIncorrect.UseVisualStyleBackColor = true;
            // 
            // rbBlackCard
            // 
            resources.ApplyResources(this.rbBlackCard, "rbBlackCard");
            this.rbBlackCard.Name = "rbBlackCard";
            this.rbBlackCard.TabStop = true;
            this.rbBlackCard.UseVisualStyleBackColor = true;
            // 
            // rbMedical
            // 
            resources.ApplyResources(this.rbMedical, "rbMedical");
            this.rbMedical.Name = "rbMedical";
            this.rbMedical.TabStop = true;
            this.rbMedical.UseVisualStyleBackColor = true;
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // chkReorderTeammates
            // 
            resources.ApplyResources(this.chkReorderTeammates, "chkReorderTeammates");
            this.chkReorderTeammates.Name = "chkReorderTeammates";
            this.chkReorderTeammates.UseVisualStyleBackColor = true;
            // 
            // PoolWithdrawalForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.chkReorderTeammates);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lbCompetitors);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "PoolWithdrawalForm";
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
