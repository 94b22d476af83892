namespace ValneTix.UI.Forms
{
    partial class VideoAppealForm
    {
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VideoAppealForm));
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gridAppeals = new System.Windows.Forms.DataGridView();
            this.butDelete = new System.Windows.Forms.Button();
            this.txtScore = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtTime = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.rbReqFL = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.rbReqFR = new System.Windows.Forms.RadioButton();
            this.rbReqRef = new System.Windows.Forms.RadioButton();
            this.rbReqVR = new System.Windows.Forms.RadioButton();
            this.rbReqDT = new System.Windows.Forms.RadioButton();
            this.rbReqNone = new System.Windows.Forms.RadioButton();
            this.flowLayoutPanel2 = new System.Windows.Forms.FlowLayoutPanel();
            this.refL = new System.Windows.Forms.RadioButton();
            this.refR = new System.Windows.Forms.RadioButton();
            this.refS = new System.Windows.Forms.RadioButton();
            this.refN = new System.Windows.Forms.RadioButton();
            this.refA = new System.Windows.Forms.RadioButton();
            this.refNone = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel3 = new System.Windows.Forms.FlowLayoutPanel();
            this.videoL = new System.Windows.Forms.RadioButton();
            this.videoR = new System.Windows.Forms.RadioButton();
            this.videoS = new System.Windows.Forms.RadioButton();
            this.videoN = new System.Windows.Forms.RadioButton();
            this.videoA = new System.Windows.Forms.RadioButton();
            this.videoNone = new System.Windows.Forms.RadioButton();
            this.label8 = new System.Windows.Forms.Label();
            this.flowLayoutPanel4 = new System.Windows.Forms.FlowLayoutPanel();
            this.finalL = new System.Windows.Forms.RadioButton();
            this.finalR = new System.Windows.Forms.RadioButton();
            this.finalS = new System.Windows.Forms.RadioButton();
            this.finalN = new System.Windows.Forms.RadioButton();
            this.finalA = new System.Windows.Forms.RadioButton();
            this.finalNone = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.butAdd = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridAppeals)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.flowLayoutPanel2.SuspendLayout();
            this.flowLayoutPanel3.SuspendLayout();
            this.flowLayoutPanel4.SuspendLayout();
            this.groupBox1.SuspendLayout();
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
            // gridAppeals
            // 
            resources.ApplyResources(this.gridAppeals, "gridAppeals");
            this.gridAppeals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridAppeals.MultiSelect = false;
            this.gridAppeals.Name = "gridAppeals";
            this.gridAppeals.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            // 
            // butDelete
            // 
            resources.ApplyResources(this.butDelete, "butDelete");
            this.butDelete.Name = "butDelete";
            this.butDelete.UseVisualStyleBackColor = true;
            this.butDelete.Click += new System.EventHandler(this.butDelete_Click);
            // 
            // txtScore
            // 
            resources.ApplyResources(this.txtScore, "txtScore");
            this.txtScore.Name = "txtScore";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtTime
            // 
            resources.ApplyResources(this.txtTime, "txtTime");
            this.txtTime.Name = "txtTime";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // rbReqFL
            // 
            resources.ApplyResources(this.rbReqFL, "rbReqFL");
            this.rbReqFL.Name = "rbReqFL";
            this.rbReqFL.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqFL, resources.GetString("rbReqFL.ToolTip"));
            this.rbReqFL.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.rbReqFL);
            this.flowLayoutPanel1.Controls.Add(this.rbReqFR);
            this.flowLayoutPanel1.Controls.Add(this.rbReqRef);
            this.flowLayoutPanel1.Controls.Add(this.rbReqVR);
            this.flowLayoutPanel1.Controls.Add(this.rbReqDT);
            this.flowLayoutPanel1.Controls.Add(this.rbReqNone);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.toolTip.SetToolTip(this.flowLayoutPanel1, resources.GetString("flowLayoutPanel1.ToolTip"));
            // 
            // rbReqFR
            // 
            resources.ApplyResources(this.rbReqFR, "rbReqFR");
            this.rbReqFR.Name = "rbReqFR";
            this.rbReqFR.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqFR, resources.GetString("rbReqFR.ToolTip"));
            this.rbReqFR.UseVisualStyleBackColor = true;
            // 
            // rbReqRef
            // 
            resources.ApplyResources(this.rbReqRef, "rbReqRef");
            this.rbReqRef.Name = "rbReqRef";
            this.rbReqRef.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqRef, resources.GetString("rbReqRef.ToolTip"));
            this.rbReqRef.UseVisualStyleBackColor = true;
            // 
            // rbReqVR
            // 
            resources.ApplyResources(this.rbReqVR, "rbReqVR");
            this.rbReqVR.Name = "rbReqVR";
            this.rbReqVR.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqVR, resources.GetString("rbReqVR.ToolTip"));
            this.rbReqVR.UseVisualStyleBackColor = true;
            // 
            // rbReqDT
            // 
            resources.ApplyResources(this.rbReqDT, "rbReqDT");
            this.rbReqDT.Name = "rbReqDT";
            this.rbReqDT.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqDT, resources.GetString("rbReqDT.ToolTip"));
            this.rbReqDT.UseVisualStyleBackColor = true;
            // 
            // rbReqNone
            // 
            resources.ApplyResources(this.rbReqNone, "rbReqNone");
            this.rbReqNone.Name = "rbReqNone";
            this.rbReqNone.TabStop = true;
            this.toolTip.SetToolTip(this.rbReqNone, resources.GetString("rbReqNone.ToolTip"));
            this.rbReqNone.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanel2
            // 
            this.flowLayoutPanel2.Controls.Add(this.refL);
            this.flowLayoutPanel2.Controls.Add(this.refR);
            this.flowLayoutPanel2.Controls.Add(this.refS);
            this.flowLayoutPanel2.Controls.Add(this.refN);
            this.flowLayoutPanel2.Controls.Add(this.refA);
            this.flowLayoutPanel2.Controls.Add(this.refNone);
            resources.ApplyResources(this.flowLayoutPanel2, "flowLayoutPanel2");
            this.flowLayoutPanel2.Name = "flowLayoutPanel2";
            this.toolTip.SetToolTip(this.flowLayoutPanel2, resources.GetString("flowLayoutPanel2.ToolTip"));
            // 
            // refL
            // 
            resources.ApplyResources(this.refL, "refL");
            this.refL.Name = "refL";
            this.refL.TabStop = true;
            this.toolTip.SetToolTip(this.refL, resources.GetString("refL.ToolTip"));
            this.refL.UseVisualStyleBackColor = true;
            // 
            // refR
            // 
            resources.ApplyResources(this.refR, "refR");
            this.refR.Name = "refR";
            this.refR.TabStop = true;
            this.toolTip.SetToolTip(this.refR, resources.GetString("refR.ToolTip"));
            this.refR.UseVisualStyleBackColor = true;
            // 
            // refS
            // 
            resources.ApplyResources(this.refS, "refS");
            this.refS.Name = "refS";
            this.refS.TabStop = true;
            this.toolTip.SetToolTip(this.refS, resources.GetString("refS.ToolTip"));
            this.refS.UseVisualStyleBackColor = true;
            // 
            // refN
            // 
            resources.ApplyResources(this.refN, "refN");
            this.refN.Name = "refN";
            this.refN.TabStop = true;
            this.toolTip.SetToolTip(this.refN, resources.GetString("refN.ToolTip"));
            this.refN.UseVisualStyleBackColor = true;
            // 
            // refA
            // 
            resources.ApplyResources(this.refA, "refA");
            this.refA.Name = "refA";
            this.refA.TabStop = true;
            this.toolTip.SetToolTip(this.refA, resources.GetString("refA.ToolTip"));
            this.refA.UseVisualStyleBackColor = true;
            // 
            // refNone
            // 
            resources.ApplyResources(this.refNone, "refNone");
            this.refNone.Name = "refNone";
            this.refNone.TabStop = true;
            this.toolTip.SetToolTip(this.refNone, resources.GetString("refNone.ToolTip"));
            this.refNone.UseVisualStyleBackColor = true;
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
            // flowLayoutPanel3
            // 
            this.flowLayoutPanel3.Controls.Add(this.videoL);
            this.flowLayoutPanel3.Controls.Add(this.videoR);
            this.flowLayoutPanel3.Controls.Add(this.videoS);
            this.flowLayoutPanel3.Controls.Add(this.videoN);
            this.flowLayoutPanel3.Controls.Add(this.videoA);
            this.flowLayoutPanel3.Controls.Add(this.videoNone);
            resources.ApplyResources(this.flowLayoutPanel3, "flowLayoutPanel3");
            this.flowLayoutPanel3.Name = "flowLayoutPanel3";
            this.toolTip.SetToolTip(this.flowLayoutPanel3, resources.GetString("flowLayoutPanel3.ToolTip"));
            // 
            // videoL
            // 
            resources.ApplyResources(this.videoL, "videoL");
            this.videoL.Name = "videoL";
            this.videoL.TabStop = true;
            this.toolTip.SetToolTip(this.videoL, resources.GetString("videoL.ToolTip"));
            this.videoL.UseVisualStyleBackColor = true;
            // 
            // videoR
            // 
            resources.ApplyResources(this.videoR, "videoR");
            this.videoR.Name = "videoR";
            this.videoR.TabStop = true;
            this.toolTip.SetToolTip(this.videoR, resources.GetString("videoR.ToolTip"));
            this.videoR.UseVisualStyleBackColor = true;
            // 
            // videoS
            // 
            resources.ApplyResources(this.videoS, "videoS");
            this.videoS.Name = "videoS";
            this.videoS.TabStop = true;
            this.toolTip.SetToolTip(this.videoS, resources.GetString("videoS.ToolTip"));
            this.videoS.UseVisualStyleBackColor = true;
            // 
            // videoN
            // 
            resources.ApplyResources(this.videoN, "videoN");
            this.videoN.Name = "videoN";
            this.videoN.TabStop = true;
            this.toolTip.SetToolTip(this.videoN, resources.GetString("videoN.ToolTip"));
            this.videoN.UseVisualStyleBackColor = true;
            // 
            // videoA
            // 
            resources.ApplyResources(this.videoA, "videoA");
            this.videoA.Name = "videoA";
            this.videoA.TabStop = true;
            this.toolTip.SetToolTip(this.videoA, resources.GetString("videoA.ToolTip"));
            this.videoA.UseVisualStyleBackColor = true;
            // 
            // videoNone
            // 
            resources.ApplyResources(this.videoNone, "videoNone");
            this.videoNone.Name = "videoNone";
            this.videoNone.TabStop = true;
            this.toolTip.SetToolTip(this.videoNone, resources.GetString("videoNone.ToolTip"));
            this.videoNone.UseVisualStyleBackColor = true;
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // flowLayoutPanel4
            // 
            this.flowLayoutPanel4.Controls.Add(this.finalL);
            this.flowLayoutPanel4.Controls.Add(this.finalR);
            this.flowLayoutPanel4.Controls.Add(this.finalS);
            this.flowLayoutPanel4.Controls.Add(this.finalN);
            this.flowLayoutPanel4.Controls.Add(this.finalA);
            this.flowLayoutPanel4.Controls.Add(this.finalNone);
            resources.ApplyResources(this.flowLayoutPanel4, "flowLayoutPanel4");
            this.flowLayoutPanel4.Name = "flowLayoutPanel4";
            this.toolTip.SetToolTip(this.flowLayoutPanel4, resources.GetString("flowLayoutPanel4.ToolTip"));
            // 
            // finalL
            // 
            resources.ApplyResources(this.finalL, "finalL");
            this.finalL.Name = "finalL";
            this.finalL.TabStop = true;
            this.toolTip.SetToolTip(this.finalL, resources.GetString("finalL.ToolTip"));
            this.finalL.UseVisualStyleBackColor = true;
            // 
            // finalR
            // 
            resources.ApplyResources(this.finalR, "finalR");
            this.finalR.Name = "finalR";
            this.finalR.TabStop = true;
            this.toolTip.SetToolTip(this.finalR, resources.GetString("finalR.ToolTip"));
            this.finalR.UseVisualStyleBackColor = true;
            // 
            // finalS
            // 
            resources.ApplyResources(this.finalS, "finalS");
            this.finalS.Name = "finalS";
            this.finalS.TabStop = true;
            this.toolTip.SetToolTip(this.finalS, resources.GetString("finalS.ToolTip"));
            this.finalS.UseVisualStyleBackColor = true;
            // 
            // finalN
            // 
            resources.ApplyResources(this.finalN, "finalN");
            this.finalN.Name = "finalN";
            this.finalN.TabStop = true;
            this.toolTip.SetToolTip(this.finalN, resources.GetString("finalN.ToolTip"));
            this.finalN.UseVisualStyleBackColor = true;
            // 
            // finalA
            // 
            resources.ApplyResources(this.finalA, "finalA");
            this.finalA.Name = "finalA";
            this.finalA.TabStop = true;
            this.toolTip.SetToolTip(this.finalA, resources.GetString("finalA.ToolTip"));
            this.finalA.UseVisualStyleBackColor = true;
            // 
            // finalNone
            // 
            resources.ApplyResources(this.finalNone, "finalNone");
            this.finalNone.Name = "finalNone";
            this.finalNone.TabStop = true;
            this.toolTip.SetToolTip(this.finalNone, resources.GetString("finalNone.ToolTip"));
            this.finalNone.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.butAdd);
            this.groupBox1.Controls.Add(this.txtScore);
            this.groupBox1.Controls.Add(this.label8);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.flowLayoutPanel4);
            this.groupBox1.Controls.Add(this.txtTime);
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.flowLayoutPanel3);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Controls.Add(this.flowLayoutPanel2);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // butAdd
            // 
            resources.ApplyResources(this.butAdd, "butAdd");
            this.butAdd.Name = "butAdd";
            this.butAdd.UseVisualStyleBackColor = true;
            this.butAdd.Click += new System.EventHandler(this.butAdd_Click);
            // 
            // VideoAppealForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butDelete);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gridAppeals);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "VideoAppealForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.VideoAppealForm_Load);
            this.Shown += new System.EventHandler(this.VideoAppealForm_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.gridAppeals)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.flowLayoutPanel2.ResumeLayout(false);
            this.flowLayoutPanel2.PerformLayout();
            this.flowLayoutPanel3.ResumeLayout(false);
            this.flowLayoutPanel3.PerformLayout();
            this.flowLayoutPanel4.ResumeLayout(false);
            this.flowLayoutPanel4.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Button butOk;
        private System.Windows.Forms.Button butCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridView gridAppeals;
        private System.Windows.Forms.Button butDelete;
        private System.Windows.Forms.TextBox txtScore;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtTime;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.RadioButton rbReqFL;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.RadioButton rbReqFR;
        private System.Windows.Forms.RadioButton rbReqRef;
        private System.Windows.Forms.RadioButton rbReqVR;
        private System.Windows.Forms.RadioButton rbReqDT;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel2;
        private System.Windows.Forms.RadioButton refL;
        private System.Windows.Forms.RadioButton refR;
        private System.Windows.Forms.RadioButton refS;
        private System.Windows.Forms.RadioButton refN;
        private System.Windows.Forms.RadioButton refA;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel3;
        private System.Windows.Forms.RadioButton videoL;
        private System.Windows.Forms.RadioButton videoR;
        private System.Windows.Forms.RadioButton videoS;
        private System.Windows.Forms.RadioButton videoN;
        private System.Windows.Forms.RadioButton videoA;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel4;
        private System.Windows.Forms.RadioButton finalL;
        private System.Windows.Forms.RadioButton finalR;
        private System.Windows.Forms.RadioButton finalS;
        private System.Windows.Forms.RadioButton finalN;
        private System.Windows.Forms.RadioButton finalA;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button butAdd;
        private System.Windows.Forms.RadioButton rbReqNone;
        private System.Windows.Forms.RadioButton refNone;
        private System.Windows.Forms.RadioButton videoNone;
        private System.Windows.Forms.RadioButton finalNone;
    }
}
