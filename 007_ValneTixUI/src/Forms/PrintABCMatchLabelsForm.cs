/*
 * A dialog for the label size, page count and margins. These are kept in four static fields marked
 * as preferences under "Printing". The constructor loads the controls from the statics and OK
 * writes them back. Cancel has no handler, so it leaves the statics unchanged.
 */
using System.Windows.Forms;
using ValneTix.Common;

namespace ValneTix.UI.Forms
{
  internal class PrintABCMatchLabelsForm : Form, ILocalizable
  {
    /// <summary>
    /// A value of 0 selects the small label button and any other value selects the large one;
    /// saving writes back only 0 or 1.
    /// </summary>
    [FTPreference("Printing", "LabelType")]
    public static int LabelType = 1;
    /// <summary>
    /// The up-down control limits this to 1 through 5, and a stored value outside that range makes
    /// the constructor's assignment to the control throw.
    /// </summary>
    [FTPreference("Printing", "LabelNumPages")]
    public static int LabelNumPages = 1;
    /// <summary>
    /// The designer limits both margin controls to -20 through 20, so stored margins must fall in
    /// that range for the constructor to load them.
    /// </summary>
    [FTPreference("Printing", "LabelMarginY")]
    public static int LabelMarginY = 0;
    [FTPreference("Printing", "LabelMarginX")]
    public static int LabelMarginX = 0;

    public PrintABCMatchLabelsForm()
    {
      InitializeComponent();
      FontFixer.FixFonts(this);
      if (LabelType == 0)
        rbLabelSmall.Checked = true;
      else
        rbLabelLarge.Checked = true;
      udNumPages.Value = LabelNumPages;
      udMarginX.Value = LabelMarginX;
      udMarginY.Value = LabelMarginY;
    }

    /// <summary>
    /// Copies the control values into the statics; butOk's DialogResult of OK then closes the
    /// dialog.
    /// </summary>
    private void butOk_Click(object sender, System.EventArgs e)
    {
      if (rbLabelSmall.Checked == true)
        LabelType = 0;
      else
        LabelType = 1;
      LabelNumPages = (int)udNumPages.Value;
      LabelMarginX = (int)udMarginX.Value;
      LabelMarginY = (int)udMarginY.Value;
    }
    #region Windows Form Designer generated code
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.RadioButton rbLabelSmall;
    private System.Windows.Forms.RadioButton rbLabelLarge;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.NumericUpDown udMarginY;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.NumericUpDown udNumPages;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.NumericUpDown udMarginX;
    private System.Windows.Forms.Label label8;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if (components != null) 
          components.Dispose();
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PrintABCMatchLabelsForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.rbLabelSmall = new System.Windows.Forms.RadioButton();
            this.rbLabelLarge = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.udMarginY = new System.Windows.Forms.NumericUpDown();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.udNumPages = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.udMarginX = new System.Windows.Forms.NumericUpDown();
            this.label8 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.udMarginY)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNumPages)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMarginX)).BeginInit();
            this.SuspendLayout();
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new System.EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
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
            // rbLabelSmall
            // 
            resources.ApplyResources(this.rbLabelSmall, "rbLabelSmall");
            this.rbLabelSmall.Name = "rbLabelSmall";
            this.rbLabelSmall.TabStop = true;
            this.rbLabelSmall.UseVisualStyleBackColor = true;
            // 
            // rbLabelLarge
            // 
            resources.ApplyResources(this.rbLabelLarge, "rbLabelLarge");
            this.rbLabelLarge.Name = "rbLabelLarge";
            this.rbLabelLarge.TabStop = true;
            this.rbLabelLarge.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // udMarginY
            // 
            resources.ApplyResources(this.udMarginY, "udMarginY");
            this.udMarginY.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udMarginY.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.udMarginY.Name = "udMarginY";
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
            // udNumPages
            // 
            resources.ApplyResources(this.udNumPages, "udNumPages");
            this.udNumPages.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.udNumPages.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udNumPages.Name = "udNumPages";
            this.udNumPages.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // udMarginX
            // 
            resources.ApplyResources(this.udMarginX, "udMarginX");
            this.udMarginX.Maximum = new decimal(new int[] {
            20,
            0,
            0,
            0});
            this.udMarginX.Minimum = new decimal(new int[] {
            20,
            0,
            0,
            -2147483648});
            this.udMarginX.Name = "udMarginX";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // PrintABCMatchLabelsForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.label7);
            this.Controls.Add(this.udMarginX);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.udNumPages);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.udMarginY);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.rbLabelLarge);
            this.Controls.Add(this.rbLabelSmall);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "PrintABCMatchLabelsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.udMarginY)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udNumPages)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udMarginX)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

    }
    #endregion
    #endregion
  }
}
