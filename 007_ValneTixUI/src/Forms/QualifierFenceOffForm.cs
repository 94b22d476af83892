/*
 * Asks the user which competitors won a fence-off for the remaining qualification slots of the
 * awarder's current event. The constructor shows the event name and the number of slots left. It
 * picks a singular or plural prompt and lists the MustFenceOff competitors as checkable items. On
 * OK, checking more competitors than there are slots shows a warning and keeps the dialog open.
 * Otherwise each checked competitor goes to SetFenceOffWinner and the dialog closes with OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    class QualifierFenceOffForm : Form
    {
        private QualificationAwarder m_awarder;
        
        public QualifierFenceOffForm(QualificationAwarder qual)
        {
            m_awarder = qual;
            InitializeComponent();
            FontFixer.FixFonts(this);

            EventQualFor evt = m_awarder.CurQualEvent;

            txtEvent.Text = evt.Name;
            txtNumSlots.Text = m_awarder.QualSlotsRemaining.ToString();

            // Exactly one slot gets the singular prompt; any other count, zero included, uses the
            // formatted plural text.
            if (m_awarder.QualSlotsRemaining == 1)
            {
                lblSelect.Text = Properties.Strings.QualifierFenceOffForm_Select_the_competitor_that_has_won_the_fence_off_;
            }
            else
            {
                lblSelect.Text = String.Format(
                    Properties.Strings.QualifierFenceOffForm_Select_the__0__competitors_that_have_won_the_fence_off_,
                    m_awarder.QualSlotsRemaining
                    );
            }

            lbComps.Items.AddRange(m_awarder.MustFenceOff.ToArray());
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Only too many checks are refused; fewer than the slot count, or none at all, pass.
            // Example: with 2 slots and 3 checked, the warning is filled with 2 and "s", and no
            // winner is recorded.
            if (lbComps.CheckedItems.Count > m_awarder.QualSlotsRemaining)
            {
                string plural = m_awarder.QualSlotsRemaining > 1 ? "s" : "";
                UIUtil.ShowWarning(String.Format(
                    Properties.Strings.QualifierFenceOffForm_You_may_only_mark__0__competitor_1__as_the_winner_1__of_the_fence_off_,
                    m_awarder.QualSlotsRemaining, plural));
                return;
            }

            foreach (Competitor c in lbComps.CheckedItems)
            {
                m_awarder.SetFenceOffWinner(c);
            }

            // butOk has no DialogResult set in the designer, so the form closes only when this
            // line is reached.
            DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private IContainer components;
        private Button butOk;
        private Button butCancel;
        private Label label3;
        private Label lblSelect;
        private TextBox txtEvent;
        private CheckedListBox lbComps;
        private Label label2;
        private TextBox txtNumSlots;
        private Label label4;
        private Label label5;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(QualifierFenceOffForm));
            this.butOk = new Button();
            this.butCancel = new Button();
            this.label3 = new Label();
            this.lblSelect = new Label();
            this.txtEvent = new TextBox();
            this.lbComps = new CheckedListBox();
            this.label2 = new Label();
            this.txtNumSlots = new TextBox();
            this.label4 = new Label();
            this.label5 = new Label();
            this.SuspendLayout();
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
            this.butCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lblSelect
            // 
            resources.ApplyResources(this.lblSelect, "lblSelect");
            this.lblSelect.Name = "lblSelect";
            // 
            // txtEvent
            // 
            resources.ApplyResources(this.txtEvent, "txtEvent");
            this.txtEvent.Name = "txtEvent";
            this.txtEvent.ReadOnly = true;
            // 
            // lbComps
            // 
            this.lbComps.CheckOnClick = true;
            this.lbComps.FormattingEnabled = true;
            resources.ApplyResources(this.lbComps, "lbComps");
            this.lbComps.Name = "lbComps";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // txtNumSlots
            // 
            resources.ApplyResources(this.txtNumSlots, "txtNumSlots");
            this.txtNumSlots.Name = "txtNumSlots";
            this.txtNumSlots.ReadOnly = true;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // QualifierFenceOffForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtNumSlots);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbComps);
            this.Controls.Add(this.txtEvent);
            this.Controls.Add(this.lblSelect);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "QualifierFenceOffForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion Windows Form Designer generated code
    }
}
