/*
 * Offers buttons that each trigger one ODF action or a PDF upload for the tournament given to the
 * constructor. The unit of work and tournament are stored once and passed to every
 * ODFActionManager call. No result from these calls is checked or shown here. The schedule,
 * participant and team-participant buttons are enabled only while chkDanger is ticked. The local
 * on/off buttons and the schedule PDF button are always available.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.UI.Printing;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Form for sending ODF messages on demand.
    /// </summary>
    public class ODFMessageForm : Form, ILocalizable
    {
        IUnitOfWork m_uow;
        Tournament m_tourn;

        private IContainer components;
        private Button butClose;
        private GroupBox groupBox1;
        private Button butLocalOff;
        private Button butLocalOn;
        private Button butSchedule;
        private Button butPartic;
        private GroupBox groupBox2;
        private Button butParticTeams;
        private Button butSchedulePdf;
        private CheckBox chkDanger;

        public ODFMessageForm(IUnitOfWork uow, Tournament t)
        {
            m_uow = uow;
            m_tourn = t;

            // Initialize UI.
            this.InitializeComponent();
            FontFixer.FixFonts(this);
            // Called directly because the handler fires only on a change; this matches the three
            // gated buttons to the check box's initial state once the controls exist.
            chkDanger_CheckedChanged(this, EventArgs.Empty);
        }

        private void butLocalOn_Click(object sender, EventArgs e)
        {
            ODFActionManager.LocalOn(m_uow, m_tourn);
        }

        private void butLocalOff_Click(object sender, EventArgs e)
        {
            ODFActionManager.LocalOff(m_uow, m_tourn);
        }

        private void butSchedule_Click(object sender, EventArgs e)
        {
            ODFActionManager.Schedule(m_uow, m_tourn);
        }

        private void butPartic_Click(object sender, EventArgs e)
        {
            ODFActionManager.Participants(m_uow, m_tourn);
        }

        private void butParticTeams_Click(object sender, EventArgs e)
        {
            ODFActionManager.TeamParticipants(m_uow, m_tourn);
        }

        private void butSchedulePdf_Click(object sender, EventArgs e)
        {
            // Builds the schedule document from the tournament and uploads it under the
            // tournament's ID.
            PrintUtil.CreateAndUploadPDF(new C08_Schedule(m_tourn, null), m_tourn.ID, false);
        }

        private void chkDanger_CheckedChanged(object sender, EventArgs e)
        {
            butPartic.Enabled = chkDanger.Checked;
            butParticTeams.Enabled = chkDanger.Checked;
            butSchedule.Enabled = chkDanger.Checked;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ODFMessageForm));
            this.butClose = new Button();
            this.groupBox1 = new GroupBox();
            this.butLocalOff = new Button();
            this.butLocalOn = new Button();
            this.butSchedule = new Button();
            this.butPartic = new Button();
            this.groupBox2 = new GroupBox();
            this.butSchedulePdf = new Button();
            this.butParticTeams = new Button();
            this.chkDanger = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // butClose
            //
            resources.ApplyResources(this.butClose, "butClose");
            this.butClose.DialogResult = DialogResult.Cancel;
            this.butClose.Name = "butClose";
            this.butClose.UseVisualStyleBackColor = true;
            //
            // groupBox1
            //
            this.groupBox1.Controls.Add(this.butLocalOff);
            this.groupBox1.Controls.Add(this.butLocalOn);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // butLocalOff
            //
            resources.ApplyResources(this.butLocalOff, "butLocalOff");
            this.butLocalOff.Name = "butLocalOff";
            this.butLocalOff.UseVisualStyleBackColor = true;
            this.butLocalOff.Click += new EventHandler(this.butLocalOff_Click);
            //
            // butLocalOn
            //
            resources.ApplyResources(this.butLocalOn, "butLocalOn");
            this.butLocalOn.Name = "butLocalOn";
            this.butLocalOn.UseVisualStyleBackColor = true;
            this.butLocalOn.Click += new EventHandler(this.butLocalOn_Click);
            //
            // butSchedule
            //
            resources.ApplyResources(this.butSchedule, "butSchedule");
            this.butSchedule.Name = "butSchedule";
            this.butSchedule.UseVisualStyleBackColor = true;
            this.butSchedule.Click += new EventHandler(this.butSchedule_Click);
            //
            // butPartic
            //
            resources.ApplyResources(this.butPartic, "butPartic");
            this.butPartic.Name = "butPartic";
            this.butPartic.UseVisualStyleBackColor = true;
            this.butPartic.Click += new EventHandler(this.butPartic_Click);
            //
            // groupBox2
            //
            this.groupBox2.Controls.Add(this.butSchedulePdf);
            this.groupBox2.Controls.Add(this.butParticTeams);
            this.groupBox2.Controls.Add(this.butPartic);
            this.groupBox2.Controls.Add(this.butSchedule);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // butSchedulePdf
            //
            resources.ApplyResources(this.butSchedulePdf, "butSchedulePdf");
            this.butSchedulePdf.Name = "butSchedulePdf";
            this.butSchedulePdf.UseVisualStyleBackColor = true;
            this.butSchedulePdf.Click += new EventHandler(this.butSchedulePdf_Click);
            //
            // butParticTeams
            //
            resources.ApplyResources(this.butParticTeams, "butParticTeams");
            this.butParticTeams.Name = "butParticTeams";
            this.butParticTeams.UseVisualStyleBackColor = true;
            this.butParticTeams.Click += new EventHandler(this.butParticTeams_Click);
            //
            // chkDanger
            //
            resources.ApplyResources(this.chkDanger, "chkDanger");
            this.chkDanger.Name = "chkDanger";
            this.chkDanger.TabStop = false;
            this.chkDanger.UseVisualStyleBackColor = true;
            this.chkDanger.CheckedChanged += new EventHandler(this.chkDanger_CheckedChanged);
            //
            // ODFMessageForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butClose;
            this.ControlBox = false;
            this.Controls.Add(this.chkDanger);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.butClose);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ODFMessageForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.groupBox1.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
