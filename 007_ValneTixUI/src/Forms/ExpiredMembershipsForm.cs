/*
 * Shows a modal dialog listing the given persons by long name, sorted alphabetically, and lets the
 * user dismiss it or go on. butOk is both the accept and the cancel button and returns Cancel.
 * butStartAnyway returns OK, but in qualifier mode it first asks for a yes/no confirmation.
 * Callers read DialogResult to decide whether to continue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// =================================================================================
    /// <summary>
    /// This form may be used when listing persons who don't have paid memberships, or
    /// when telling the user that one or more fencers are not in the system at all.
    /// </summary>
    /// =================================================================================
    // ReSharper disable once InconsistentNaming
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class ExpiredMembershipsForm : Form, ILocalizable
    {
        /// <summary>
        /// Fixed at construction; it decides whether butStartAnyway needs an extra confirmation
        /// before returning OK.
        /// </summary>
        private bool m_bIsQualifier;
        private IContainer components;
        private Button butOk;
        private Label lblTitle;
        private ListBox lbStrings;
        private Button butStartAnyway;

        /// =============================================================================
        /// <summary>
        /// Constructor
        /// </summary>
        /// =============================================================================
        public ExpiredMembershipsForm(List <Person> fencers, bool bIsQualifier)
        {
            m_bIsQualifier = bIsQualifier;
            InitializeComponent();
            FontFixer.FixFonts(this);

            foreach (Person person in fencers)
                lbStrings.Items.Add(NameBuilder.MakeLongName(person));

            // Turning Sorted on after filling reorders the existing entries alphabetically, so the
            // shown order does not depend on the order of fencers.
            lbStrings.Sorted = true;
        }
        
        /// =============================================================================
        private void butStartAnyway_Click(object sender, EventArgs e)
        {
            if (m_bIsQualifier && !UIUtil.ShowYesNoPrompt(Strings.ExpiredMembershipsForm_Warn,
                Strings.General_Warning, true))
            {
                // Declined, so DialogResult stays unset and the form remains open.
                return;
            }

            // Assigning a DialogResult closes the modal form and hands OK back to the caller.
            DialogResult = DialogResult.OK;
        }

        /// =============================================================================
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// =============================================================================
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExpiredMembershipsForm));
            butOk = new Button();
            lblTitle = new Label();
            lbStrings = new ListBox();
            butStartAnyway = new Button();
            SuspendLayout();

            // butOk
            resources.ApplyResources(butOk, "butOk");
            butOk.DialogResult = DialogResult.Cancel;
            butOk.Name = "butOk";

            // lblTitle
            resources.ApplyResources(lblTitle, "lblTitle");
            lblTitle.Name = "lblTitle";

            // lbStrings
            resources.ApplyResources(lbStrings, "lbStrings");
            lbStrings.Name = "lbStrings";
            lbStrings.SelectionMode = SelectionMode.None;

            // butStartAnyway
            resources.ApplyResources(butStartAnyway, "butStartAnyway");
            butStartAnyway.Name = "butStartAnyway";
            butStartAnyway.Click += butStartAnyway_Click;

            // ExpiredMembershipsForm
            AcceptButton = butOk;
            resources.ApplyResources(this, "$this");
            CancelButton = butOk;
            ControlBox = false;
            Controls.Add(butStartAnyway);
            Controls.Add(lbStrings);
            Controls.Add(lblTitle);
            Controls.Add(butOk);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ExpiredMembershipsForm";
            ShowInTaskbar = false;
            ResumeLayout(false);
        }
    }
}
