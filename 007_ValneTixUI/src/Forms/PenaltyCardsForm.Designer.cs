namespace ValneTix.UI.Forms {
  partial class PenaltyCardsForm {
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing) {
      if (disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PenaltyCardsForm));
      this.butOk = new System.Windows.Forms.Button();
      this.butCancel = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.gridCards = new System.Windows.Forms.DataGridView();
      this.butDelete = new System.Windows.Forms.Button();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtReason = new System.Windows.Forms.TextBox();
      this.label6 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.rbYellow = new System.Windows.Forms.RadioButton();
      this.rbRed = new System.Windows.Forms.RadioButton();
      this.rbG3Red = new System.Windows.Forms.RadioButton();
      this.rbBlack = new System.Windows.Forms.RadioButton();
      this.rbPRed = new System.Windows.Forms.RadioButton();
      this.rbPBlack = new System.Windows.Forms.RadioButton();
      this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
      this.rbFencer1 = new System.Windows.Forms.RadioButton();
      this.rbFencer2 = new System.Windows.Forms.RadioButton();
      this.cbReferee = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.butAdd = new System.Windows.Forms.Button();
      this.label5 = new System.Windows.Forms.Label();
      this.cbBouts = new System.Windows.Forms.ComboBox();
      ((System.ComponentModel.ISupportInitialize)(this.gridCards)).BeginInit();
      this.groupBox1.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.flowLayoutPanel2.SuspendLayout();
      this.SuspendLayout();
      //
      // butOk
      //
      resources.ApplyResources(this.butOk, "butOk");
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
      // gridCards
      //
      resources.ApplyResources(this.gridCards, "gridCards");
      this.gridCards.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.gridCards.MultiSelect = false;
      this.gridCards.Name = "gridCards";
      this.gridCards.RowHeadersVisible = false;
      this.gridCards.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
      //
      // butDelete
      //
      resources.ApplyResources(this.butDelete, "butDelete");
      this.butDelete.Name = "butDelete";
      this.butDelete.UseVisualStyleBackColor = true;
      this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
      //
      // groupBox1
      //
      resources.ApplyResources(this.groupBox1, "groupBox1");
      this.groupBox1.Controls.Add(this.txtReason);
      this.groupBox1.Controls.Add(this.label6);
      this.groupBox1.Controls.Add(this.label4);
      this.groupBox1.Controls.Add(this.flowLayoutPanel1);
      this.groupBox1.Controls.Add(this.flowLayoutPanel2);
      this.groupBox1.Controls.Add(this.cbReferee);
      this.groupBox1.Controls.Add(this.label3);
      this.groupBox1.Controls.Add(this.label2);
      this.groupBox1.Controls.Add(this.butAdd);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.TabStop = false;
      //
      // txtReason
      //
      resources.ApplyResources(this.txtReason, "txtReason");
      this.txtReason.Name = "txtReason";
      //
      // label6
      //
      resources.ApplyResources(this.label6, "label6");
      this.label6.Name = "label6";
      //
      // label4
      //
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      //
      // flowLayoutPanel1
      //
      this.flowLayoutPanel1.Controls.Add(this.rbYellow);
      this.flowLayoutPanel1.Controls.Add(this.rbRed);
      this.flowLayoutPanel1.Controls.Add(this.rbG3Red);
      this.flowLayoutPanel1.Controls.Add(this.rbBlack);
      this.flowLayoutPanel1.Controls.Add(this.rbPRed);
      this.flowLayoutPanel1.Controls.Add(this.rbPBlack);
      resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      //
      // rbYellow
      //
      resources.ApplyResources(this.rbYellow, "rbYellow");
      this.rbYellow.Name = "rbYellow";
      this.rbYellow.TabStop = true;
      this.rbYellow.UseVisualStyleBackColor = true;
      //
      // rbRed
      //
      resources.ApplyResources(this.rbRed, "rbRed");
      this.rbRed.Name = "rbRed";
      this.rbRed.TabStop = true;
      this.rbRed.UseVisualStyleBackColor = true;
      //
      // rbG3Red
      //
      resources.ApplyResources(this.rbG3Red, "rbG3Red");
      this.rbG3Red.Name = "rbG3Red";
      this.rbG3Red.TabStop = true;
      this.rbG3Red.UseVisualStyleBackColor = true;
      //
      // rbBlack
      //
      resources.ApplyResources(this.rbBlack, "rbBlack");
      this.rbBlack.Name = "rbBlack";
      this.rbBlack.TabStop = true;
      this.rbBlack.UseVisualStyleBackColor = true;
      //
      // rbPRed
      //
      resources.ApplyResources(this.rbPRed, "rbPRed");
      this.rbPRed.Name = "rbPRed";
      this.rbPRed.TabStop = true;
      this.rbPRed.UseVisualStyleBackColor = true;
      //
      // rbPBlack
      //
      resources.ApplyResources(this.rbPBlack, "rbPBlack");
      this.rbPBlack.Name = "rbPBlack";
      this.rbPBlack.TabStop = true;
      this.rbPBlack.UseVisualStyleBackColor = true;
      //
      // flowLayoutPanel2
      //
      this.flowLayoutPanel2.Controls.Add(this.rbFencer1);
      this.flowLayoutPanel2.Controls.Add(this.rbFencer2);
      resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
      this.flowLayoutPanel2.Name = "flowLayoutPanel2";
      //
      // rbFencer1
      //
      resources.ApplyResources(this.rbFencer1, "rbFencer1");
      this.rbFencer1.Name = "rbFencer1";
      this.rbFencer1.TabStop = true;
      this.rbFencer1.UseVisualStyleBackColor = true;
      //
      // rbFencer2
      //
      resources.ApplyResources(this.rbFencer2, "rbFencer2");
      this.rbFencer2.Name = "rbFencer2";
      this.rbFencer2.TabStop = true;
      this.rbFencer2.UseVisualStyleBackColor = true;
      //
      // cbReferee
      //
      this.cbReferee.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbReferee.FormattingEnabled = true;
      resources.ApplyResources(this.cbReferee, "cbReferee");
      this.cbReferee.Name = "cbReferee";
      this.cbReferee.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbReferee_Format);
      //
      // label3
      //
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      //
      // label2
      //
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      //
      // butAdd
      //
      this.butAdd.BackColor = System.Drawing.Color.PaleGreen;
      resources.ApplyResources(this.butAdd, "butAdd");
      this.butAdd.Name = "butAdd";
      this.butAdd.UseVisualStyleBackColor = false;
      this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
      //
      // label5
      //
      resources.ApplyResources(this.label5, "label5");
      this.label5.Name = "label5";
      //
      // cbBouts
      //
      this.cbBouts.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbBouts.FormattingEnabled = true;
      resources.ApplyResources(this.cbBouts, "cbBouts");
      this.cbBouts.Name = "cbBouts";
      this.cbBouts.SelectedIndexChanged += new System.EventHandler(this.cbBouts_SelectedIndexChanged);
      this.cbBouts.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.cbBouts_Format);
      //
      // PenaltyCardsForm
      //
      this.AcceptButton = this.butOk;
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.butCancel;
      this.ControlBox = false;
      this.Controls.Add(this.cbBouts);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.butDelete);
      this.Controls.Add(this.groupBox1);
      this.Controls.Add(this.gridCards);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.butOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
      this.HelpButton = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "PenaltyCardsForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      ((System.ComponentModel.ISupportInitialize)(this.gridCards)).EndInit();
      this.groupBox1.ResumeLayout(false);
      this.groupBox1.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.flowLayoutPanel1.PerformLayout();
      this.flowLayoutPanel2.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.DataGridView gridCards;
    private System.Windows.Forms.Button butDelete;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.Button butAdd;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.ComboBox cbReferee;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
    private System.Windows.Forms.RadioButton rbFencer1;
    private System.Windows.Forms.RadioButton rbFencer2;
    private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
    private System.Windows.Forms.RadioButton rbYellow;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.RadioButton rbRed;
    private System.Windows.Forms.RadioButton rbBlack;
    private System.Windows.Forms.RadioButton rbPRed;
    private System.Windows.Forms.RadioButton rbPBlack;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.ComboBox cbBouts;
    private System.Windows.Forms.TextBox txtReason;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.RadioButton rbG3Red;
  }
}
