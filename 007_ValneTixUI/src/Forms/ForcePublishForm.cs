/*
 * Lets the user choose which results to force-publish and writes the choice back to a
 * LiveResultsConfigPresenter. The constructor reads the presenter's ForcePublishHtml,
 * ForcePublishHLRTournament and ForcePublishHLREvents to set the controls. The event list shows
 * only events with PublishOnLiveResults set, and pre-checks those already stored. The HLR check
 * box and the radio buttons enable or disable the panel and the event list as the user changes
 * them. Only butOk_Click writes to the presenter, and only after its check passes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Dialog for setting forced publish items.
    /// </summary>
    public class ForcePublishForm : Form, ILocalizable
    {
        LiveResultsConfigPresenter m_pres;

        private IContainer components;
        private CheckBox chkPublishHtml;
        private CheckBox chkPublishHLR;
        private Panel panelHLR;
        private RadioButton rbPublishEvents;
        private RadioButton rbPublishTourn;
        private Button butSelectNone;
        private Button butSelectAll;
        private CheckedListBox lbEvents;
        private Button butOk;
        private Button butCancel;

        public ForcePublishForm(LiveResultsConfigPresenter pres, List<FencingEvent> events,
            bool bEnableHtml, bool bEnableHLR)
        {
            m_pres = pres;

            InitializeComponent();
            FontFixer.FixFonts(this);

            // Load the list of events
            foreach (FencingEvent e in events)
            {
                // Unpublished events are not listed, so a stored one is dropped when OK rebuilds
                // ForcePublishHLREvents in event mode.
                if (e.PublishOnLiveResults)
                {
                    lbEvents.Items.Add(e, pres.ForcePublishHLREvents.Contains(e));
                }
            }

            // Set up initial state
            chkPublishHtml.Enabled = bEnableHtml;
            chkPublishHtml.Checked = pres.ForcePublishHtml;

            chkPublishHLR.Enabled = bEnableHLR;
            // A non-empty event list counts as HLR publishing being on, even when
            // ForcePublishHLRTournament is false.
            chkPublishHLR.Checked = pres.ForcePublishHLRTournament || (pres.ForcePublishHLREvents.Count != 0);

            // Tournament mode is selected whenever no events are stored, even if the HLR box
            // itself ends up unchecked.
            rbPublishTourn.Checked = (pres.ForcePublishHLREvents.Count == 0);
            rbPublishEvents.Checked = (pres.ForcePublishHLREvents.Count != 0);
        }

        private void chkPublishHLR_CheckedChanged(object sender, EventArgs e)
        {
            panelHLR.Enabled = chkPublishHLR.Checked;
        }

        private void lbEvents_Format(object sender, ListControlConvertEventArgs e)
        {
            FencingEvent item = e.ListItem as FencingEvent;
            if (item != null)
            {
                e.Value = EventNameBuilder.Build(item);
            }
        }

        private void butSelectAll_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lbEvents.Items.Count; i++)
            {
                lbEvents.SetItemCheckState(i, CheckState.Checked);
            }
        }

        private void butSelectNone_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < lbEvents.Items.Count; i++)
            {
                lbEvents.SetItemCheckState(i, CheckState.Unchecked);
            }
        }

        private void rbPublishEvents_CheckedChanged(object sender, EventArgs e)
        {
            lbEvents.Enabled = rbPublishEvents.Checked;
            butSelectAll.Enabled = rbPublishEvents.Checked;
            butSelectNone.Enabled = rbPublishEvents.Checked;
        }

        private void rbPublishTourn_CheckedChanged(object sender, EventArgs e)
        {
            // Reads rbPublishEvents rather than the sender, so both radio handlers compute the
            // same state whichever button fired.
            lbEvents.Enabled = rbPublishEvents.Checked;
            butSelectAll.Enabled = rbPublishEvents.Checked;
            butSelectNone.Enabled = rbPublishEvents.Checked;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Event mode with nothing ticked would save an empty list, which reads back next time
            // as tournament mode with HLR off, so the dialog stays open with a warning instead.
            if (chkPublishHLR.Checked && rbPublishEvents.Checked && lbEvents.CheckedItems.Count == 0)
            {
                UIUtil.ShowWarning(Properties.Strings.ForcePublishForm_ChooseEvents);
                return;
            }

            // Save status back to presenter object
            m_pres.ForcePublishHtml = chkPublishHtml.Checked;
            m_pres.ForcePublishHLRTournament = chkPublishHLR.Checked && rbPublishTourn.Checked;
            // Clearing first means a save replaces the old selection rather than merging with it;
            // the list stays empty unless HLR event mode is chosen.
            m_pres.ForcePublishHLREvents.Clear();

            if (chkPublishHLR.Checked && rbPublishEvents.Checked)
            {
                foreach (FencingEvent ev in lbEvents.CheckedItems)
                {
                    m_pres.ForcePublishHLREvents.Add(ev);
                }
            }

            // Setting DialogResult closes the modal dialog; butOk has none of its own, which is
            // why the early return keeps it open.
            this.DialogResult = DialogResult.OK;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ForcePublishForm));
            this.chkPublishHtml = new CheckBox();
            this.chkPublishHLR = new CheckBox();
            this.panelHLR = new Panel();
            this.rbPublishEvents = new RadioButton();
            this.rbPublishTourn = new RadioButton();
            this.butSelectNone = new Button();
            this.butSelectAll = new Button();
            this.lbEvents = new CheckedListBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.panelHLR.SuspendLayout();
            this.SuspendLayout();
            //
            // chkPublishHtml
            //
            resources.ApplyResources(this.chkPublishHtml, "chkPublishHtml");
            this.chkPublishHtml.Name = "chkPublishHtml";
            this.chkPublishHtml.UseVisualStyleBackColor = true;
            //
            // chkPublishHLR
            //
            resources.ApplyResources(this.chkPublishHLR, "chkPublishHLR");
            this.chkPublishHLR.Name = "chkPublishHLR";
            this.chkPublishHLR.UseVisualStyleBackColor = true;
            this.chkPublishHLR.CheckedChanged += new EventHandler(this.chkPublishHLR_CheckedChanged);
            //
            // panelHLR
            //
            resources.ApplyResources(this.panelHLR, "panelHLR");
            this.panelHLR.Controls.Add(this.rbPublishEvents);
            this.panelHLR.Controls.Add(this.rbPublishTourn);
            this.panelHLR.Controls.Add(this.butSelectNone);
            this.panelHLR.Controls.Add(this.butSelectAll);
            this.panelHLR.Controls.Add(this.lbEvents);
            this.panelHLR.Name = "panelHLR";
            //
            // rbPublishEvents
            //
            resources.ApplyResources(this.rbPublishEvents, "rbPublishEvents");
            this.rbPublishEvents.Name = "rbPublishEvents";
            this.rbPublishEvents.TabStop = true;
            this.rbPublishEvents.UseVisualStyleBackColor = true;
            this.rbPublishEvents.CheckedChanged += new EventHandler(this.rbPublishEvents_CheckedChanged);
            //
            // rbPublishTourn
            //
            resources.ApplyResources(this.rbPublishTourn, "rbPublishTourn");
            this.rbPublishTourn.Name = "rbPublishTourn";
            this.rbPublishTourn.TabStop = true;
            this.rbPublishTourn.UseVisualStyleBackColor = true;
            this.rbPublishTourn.CheckedChanged += new EventHandler(this.rbPublishTourn_CheckedChanged);
            //
            // butSelectNone
            //
            resources.ApplyResources(this.butSelectNone, "butSelectNone");
            this.butSelectNone.Name = "butSelectNone";
            this.butSelectNone.UseVisualStyleBackColor = true;
            this.butSelectNone.Click += new EventHandler(this.butSelectNone_Click);
            //
            // butSelectAll
            //
            resources.ApplyResources(this.butSelectAll, "butSelectAll");
            this.butSelectAll.Name = "butSelectAll";
            this.butSelectAll.UseVisualStyleBackColor = true;
            this.butSelectAll.Click += new EventHandler(this.butSelectAll_Click);
            //
            // lbEvents
            //
            resources.ApplyResources(this.lbEvents, "lbEvents");
            this.lbEvents.CheckOnClick = true;
            this.lbEvents.FormattingEnabled = true;
            this.lbEvents.Name = "lbEvents";
            this.lbEvents.Format += new ListControlConvertEventHandler(this.lbEvents_Format);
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
            // ForcePublishForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.panelHLR);
            this.Controls.Add(this.chkPublishHLR);
            this.Controls.Add(this.chkPublishHtml);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ForcePublishForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelHLR.ResumeLayout(false);
            this.panelHLR.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
