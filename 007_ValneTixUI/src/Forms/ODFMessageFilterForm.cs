/*
 * Shows every ODFDocumentType name in a checked list and converts between that list and a
 * comma-separated string of omitted names. Names in the constructor's string start unchecked, all
 * others checked; OmitODF later returns the unchecked names, in enum order, joined by commas.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    public class ODFMessageFilterForm : Form, ILocalizable
    {
        private IContainer components;
        private Button butCancel;
        private CheckedListBox lbMessages;
        private Label label1;
        private Button butOk;

        public ODFMessageFilterForm(string omitODF)
        {
            this.InitializeComponent();
            FontFixer.FixFonts(this);

            // Matching is exact and case-sensitive, so a name with surrounding spaces, such as "
            // X", is not recognised and its item starts checked.
            string[] omitted = omitODF.Split(',');
            string[] documents = Enum.GetNames(typeof(ODFDocumentType));
            int i = 0;
            foreach (string name in documents)
            {
                this.lbMessages.Items.Add(name);
                if (!omitted.Contains(name))
                {
                    // The index i tracks the item just added, since items are added in the same
                    // order as the enum names.
                    this.lbMessages.SetItemCheckState(i, CheckState.Checked);
                }
                i++;
            }
        }

        public string OmitODF
        {
            get
            {
                List<string> l = new List<string>();
                int i = 0;
                foreach (string name in this.lbMessages.Items)
                {
                    if (!this.lbMessages.GetItemChecked(i))
                        l.Add(name);
                    i++;
                }

                return string.Join(",", l);
            }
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ODFMessageFilterForm));
            this.butCancel = new Button();
            this.lbMessages = new CheckedListBox();
            this.label1 = new Label();
            this.butOk = new Button();
            this.SuspendLayout();
            //
            // butCancel
            //
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            //
            // lbMessages
            //
            this.lbMessages.CheckOnClick = true;
            resources.ApplyResources(this.lbMessages, "lbMessages");
            this.lbMessages.Name = "lbMessages";
            //
            // label1
            //
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            //
            // butOk
            //
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            //
            // ODFMessageFilterForm
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbMessages);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "ODFMessageFilterForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
