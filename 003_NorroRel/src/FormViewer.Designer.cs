using System.Windows.Forms;

namespace NorroRel
{
    partial class FormViewer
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormViewer));
            this.lbForms = new System.Windows.Forms.ListBox();
            this.cbLanguage = new System.Windows.Forms.ComboBox();
            this.rbEs = new System.Windows.Forms.RadioButton();
            this.rbPl = new System.Windows.Forms.RadioButton();
            this.rbDe = new System.Windows.Forms.RadioButton();
            this.rbFr = new System.Windows.Forms.RadioButton();
            this.rbZh = new System.Windows.Forms.RadioButton();
            this.rbEn = new System.Windows.Forms.RadioButton();
            this.SuspendLayout();
            // 
            // lbForms
            // 
            resources.ApplyResources(this.lbForms, "lbForms");
            this.lbForms.DisplayMember = "Name";
            this.lbForms.FormattingEnabled = true;
            this.lbForms.Name = "lbForms";
            this.lbForms.Sorted = true;
            this.lbForms.SelectedIndexChanged += new System.EventHandler(this.lbForms_SelectedIndexChanged);
            // 
            // cbLanguage
            // 
            this.cbLanguage.DisplayMember = "DisplayName";
            this.cbLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLanguage.FormattingEnabled = true;
            resources.ApplyResources(this.cbLanguage, "cbLanguage");
            this.cbLanguage.Name = "cbLanguage";
            this.cbLanguage.Sorted = true;
            this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
            // 
            // rbEs
            // 
            resources.ApplyResources(this.rbEs, "rbEs");
            this.rbEs.Name = "rbEs";
            this.rbEs.TabStop = true;
            this.rbEs.UseVisualStyleBackColor = true;
            this.rbEs.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // rbPl
            // 
            resources.ApplyResources(this.rbPl, "rbPl");
            this.rbPl.Name = "rbPl";
            this.rbPl.TabStop = true;
            this.rbPl.UseVisualStyleBackColor = true;
            this.rbPl.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // rbDe
            // 
            resources.ApplyResources(this.rbDe, "rbDe");
            this.rbDe.Name = "rbDe";
            this.rbDe.TabStop = true;
            this.rbDe.UseVisualStyleBackColor = true;
            this.rbDe.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // rbFr
            // 
            resources.ApplyResources(this.rbFr, "rbFr");
            this.rbFr.Name = "rbFr";
            this.rbFr.TabStop = true;
            this.rbFr.UseVisualStyleBackColor = true;
            this.rbFr.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // rbZh
            // 
            resources.ApplyResources(this.rbZh, "rbZh");
            this.rbZh.Name = "rbZh";
            this.rbZh.TabStop = true;
            this.rbZh.UseVisualStyleBackColor = true;
            this.rbZh.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // rbEn
            // 
            resources.ApplyResources(this.rbEn, "rbEn");
            this.rbEn.Name = "rbEn";
            this.rbEn.TabStop = true;
            this.rbEn.UseVisualStyleBackColor = true;
            this.rbEn.CheckedChanged += new System.EventHandler(this.OnRadioChanged);
            // 
            // FormViewer
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.rbEs);
            this.Controls.Add(this.rbPl);
            this.Controls.Add(this.rbDe);
            this.Controls.Add(this.rbFr);
            this.Controls.Add(this.rbZh);
            this.Controls.Add(this.rbEn);
            this.Controls.Add(this.cbLanguage);
            this.Controls.Add(this.lbForms);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormViewer";
            this.ShowIcon = false;
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ListBox lbForms;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.RadioButton rbEs;
        private System.Windows.Forms.RadioButton rbPl;
        private System.Windows.Forms.RadioButton rbDe;
        private System.Windows.Forms.RadioButton rbFr;
        private System.Windows.Forms.RadioButton rbZh;
        private System.Windows.Forms.RadioButton rbEn;
    }
}
