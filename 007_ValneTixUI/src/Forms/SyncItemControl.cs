using ValneTix.Model.DBSync;
using ValneTix.UI.Controls;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    #region SyncItemControl

    /// <summary>
    /// Encapsulates the setting information within the referee/fencer sync
    /// forms
    /// </summary>
    public class SyncItemControl : UserControl
    {
        #region Construction

        /// <summary>
        /// Constructor
        /// </summary>
        public SyncItemControl()
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);
            // Default placeholder for empty values. It is read when SetItemNoSync or
            // SetItemsToSync runs, so a caller must change it before those calls. Text already
            // shown is not updated.
            this.MissingText = UI.Properties.Strings.SyncItemControl_UnknownOrNone;
        }

        #endregion // Construction

        #region Properties & Members

        /// <summary>
        /// Width of the a setting label
        /// </summary>
        public int LabelWidth
        {
            get { return this.panelLeft.Width; }
            set { this.panelLeft.Width = value; }
        }

        /// <summary>
        /// Gets or sets setting label text
        /// </summary>
        public string LabelText
        {
            get { return this.lblLabel.Text; }
            set { this.lblLabel.Text = value; }
        }

        /// <summary>
        /// Set text to display when the FT (current, most often)
        /// setting is unkown, or NULL
        /// </summary>
        public string MissingText { get; set; }

        /// <summary>
        /// Gets if the external setting is currently selected
        /// (not valid unless settings where specified not
        /// via SetItemNoSync(), else false)
        /// </summary>
        public bool ExternalSelected
        {
            // Relies on the list box holding the external value at index 0. After SetItemNoSync
            // the list box is hidden, so this returns false.
            get { return this.lbSelect.Visible && (this.lbSelect.SelectedIndex == 0); }
        }

        /// <summary>
        /// Returns the external info
        /// </summary>
        public object ExternalObj
        {
            get { return m_extObj; }
        }
        object m_extObj = null;

        #endregion // Properties & Members

        #region Control Functions

        /// <summary>
        /// Sets the single FT (current, most often) setting
        /// </summary>
        /// <param name="ftObj">FT object</param>
        public void SetItemNoSync(string ftObj)
        {
            // Null or empty input shows MissingText instead of a blank label.
            this.txtSetting.Text = String.IsNullOrEmpty(ftObj) ? this.MissingText : ftObj;
            this.lbSelect.Visible = false;
            // Shrinks the row to the label height plus 2 pixels, since the hidden list box no
            // longer needs room.
            this.Height = this.txtSetting.Height + 2;
        }

        /// <summary>
        /// Sets the two possible setting objects (normally the external is
        /// selected)
        /// </summary>
        /// <param name="extObjStr">Display string for external setting</param>
        /// <param name="ftObjStr">Display string for ft setting</param>
        /// <param name="extObj">External setting as an object</param>
        public void SetItemsToSync(String extObjStr, String ftObjStr, object extObj = null)
        {
            // Kept so the caller can apply the incoming value when ExternalSelected is true.
            this.m_extObj = extObj;
            // Order matters: external first, current second. ExternalSelected checks index 0 for
            // the external value.
            this.lbSelect.Items.Add(String.IsNullOrEmpty(extObjStr) ? this.MissingText : extObjStr);
            this.lbSelect.Items.Add(String.IsNullOrEmpty(ftObjStr) ? this.MissingText : ftObjStr);
            // Preselects the external value, so accepting without a choice takes the incoming
            // setting.
            this.lbSelect.SelectedIndex = 0;
            // Hides the single-value label so only the choice list shows.
            this.txtSetting.Visible = false;
        }

        #endregion // Control Functions

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label txtSetting;
        private System.Windows.Forms.Label lblLabel;
        private System.Windows.Forms.Panel panelRight;
        private System.Windows.Forms.Panel panelLeft;
        private System.Windows.Forms.ListBox lbSelect;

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

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncItemControl));
            this.txtSetting = new System.Windows.Forms.Label();
            this.lblLabel = new System.Windows.Forms.Label();
            this.panelRight = new System.Windows.Forms.Panel();
            this.lbSelect = new System.Windows.Forms.ListBox();
            this.panelLeft = new System.Windows.Forms.Panel();
            this.panelRight.SuspendLayout();
            this.panelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtSetting
            // 
            resources.ApplyResources(this.txtSetting, "txtSetting");
            this.txtSetting.BackColor = System.Drawing.Color.LightGoldenrodYellow;
            this.txtSetting.Name = "txtSetting";
            // 
            // lblLabel
            // 
            resources.ApplyResources(this.lblLabel, "lblLabel");
            this.lblLabel.Name = "lblLabel";
            // 
            // panelRight
            // 
            this.panelRight.Controls.Add(this.lbSelect);
            this.panelRight.Controls.Add(this.txtSetting);
            resources.ApplyResources(this.panelRight, "panelRight");
            this.panelRight.Name = "panelRight";
            // 
            // lbSelect
            // 
            resources.ApplyResources(this.lbSelect, "lbSelect");
            this.lbSelect.Name = "lbSelect";
            // 
            // panelLeft
            // 
            this.panelLeft.Controls.Add(this.lblLabel);
            resources.ApplyResources(this.panelLeft, "panelLeft");
            this.panelLeft.Name = "panelLeft";
            // 
            // SyncItemControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelRight);
            this.Controls.Add(this.panelLeft);
            this.Name = "SyncItemControl";
            this.panelRight.ResumeLayout(false);
            this.panelLeft.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion // Component Designer generated code
    }

    #endregion // SyncItemControl
}
