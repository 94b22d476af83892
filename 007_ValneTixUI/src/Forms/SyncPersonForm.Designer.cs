namespace ValneTix.UI.Forms
{
  partial class SyncPersonForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SyncPersonForm));
      this.label1 = new System.Windows.Forms.Label();
      this.butOk = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.butCancel = new System.Windows.Forms.Button();
      this.flowPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.sicFirst = new ValneTix.UI.Forms.SyncItemControl();
      this.sicMiddle = new ValneTix.UI.Forms.SyncItemControl();
      this.sicNick = new ValneTix.UI.Forms.SyncItemControl();
      this.sicLast = new ValneTix.UI.Forms.SyncItemControl();
      this.sicSuffix = new ValneTix.UI.Forms.SyncItemControl();
      this.sicGender = new ValneTix.UI.Forms.SyncItemControl();
      this.sicHand = new ValneTix.UI.Forms.SyncItemControl();
      this.sicBirthdate = new ValneTix.UI.Forms.SyncItemControl();
      this.sicClub1 = new ValneTix.UI.Forms.SyncItemControl();
      this.sicClub2 = new ValneTix.UI.Forms.SyncItemControl();
      this.sicRegion = new ValneTix.UI.Forms.SyncItemControl();
      this.sicDivision = new ValneTix.UI.Forms.SyncItemControl();
      this.sicCountry = new ValneTix.UI.Forms.SyncItemControl();
      this.ratingsPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.panelBottom = new System.Windows.Forms.Panel();
      this.flowPanel.SuspendLayout();
      this.panelBottom.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // butOk
      // 
      this.butOk.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      resources.ApplyResources(this.butOk, "butOk");
      this.butOk.Name = "butOk";
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // butCancel
      // 
      resources.ApplyResources(this.butCancel, "butCancel");
      this.butCancel.Name = "butCancel";
      this.butCancel.Click += new System.EventHandler(this.butCancel_Click);
      // 
      // flowPanel
      // 
      this.flowPanel.Controls.Add(this.sicFirst);
      this.flowPanel.Controls.Add(this.sicMiddle);
      this.flowPanel.Controls.Add(this.sicNick);
      this.flowPanel.Controls.Add(this.sicLast);
      this.flowPanel.Controls.Add(this.sicSuffix);
      this.flowPanel.Controls.Add(this.sicGender);
      this.flowPanel.Controls.Add(this.sicHand);
      this.flowPanel.Controls.Add(this.sicBirthdate);
      this.flowPanel.Controls.Add(this.sicClub1);
      this.flowPanel.Controls.Add(this.sicClub2);
      this.flowPanel.Controls.Add(this.sicRegion);
      this.flowPanel.Controls.Add(this.sicDivision);
      this.flowPanel.Controls.Add(this.sicCountry);
      this.flowPanel.Controls.Add(this.ratingsPanel);
      resources.ApplyResources(this.flowPanel, "flowPanel");
      this.flowPanel.Name = "flowPanel";
      // 
      // sicFirst
      // 
      this.sicFirst.LabelText = "First name:";
      this.sicFirst.LabelWidth = 75;
      resources.ApplyResources(this.sicFirst, "sicFirst");
      this.sicFirst.MissingText = "";
      this.sicFirst.Name = "sicFirst";
      // 
      // sicMiddle
      // 
      this.sicMiddle.LabelText = "Middle:";
      this.sicMiddle.LabelWidth = 55;
      resources.ApplyResources(this.sicMiddle, "sicMiddle");
      this.sicMiddle.MissingText = "";
      this.sicMiddle.Name = "sicMiddle";
      // 
      // sicNick
      // 
      this.sicNick.LabelText = "Nickname:";
      this.sicNick.LabelWidth = 75;
      resources.ApplyResources(this.sicNick, "sicNick");
      this.sicNick.MissingText = "";
      this.sicNick.Name = "sicNick";
      // 
      // sicLast
      // 
      this.sicLast.LabelText = "Last name:";
      this.sicLast.LabelWidth = 75;
      resources.ApplyResources(this.sicLast, "sicLast");
      this.sicLast.MissingText = "";
      this.sicLast.Name = "sicLast";
      // 
      // sicSuffix
      // 
      this.sicSuffix.LabelText = "Suffix:";
      this.sicSuffix.LabelWidth = 55;
      resources.ApplyResources(this.sicSuffix, "sicSuffix");
      this.sicSuffix.MissingText = "";
      this.sicSuffix.Name = "sicSuffix";
      // 
      // sicGender
      // 
      this.sicGender.LabelText = "Gender:";
      this.sicGender.LabelWidth = 75;
      resources.ApplyResources(this.sicGender, "sicGender");
      this.sicGender.MissingText = "Unknown";
      this.sicGender.Name = "sicGender";
      // 
      // sicHand
      // 
      this.sicHand.LabelText = "Handedness:";
      this.sicHand.LabelWidth = 90;
      resources.ApplyResources(this.sicHand, "sicHand");
      this.sicHand.MissingText = "Unknown";
      this.sicHand.Name = "sicHand";
      // 
      // sicBirthdate
      // 
      this.sicBirthdate.LabelText = "Birth year:";
      this.sicBirthdate.LabelWidth = 75;
      resources.ApplyResources(this.sicBirthdate, "sicBirthdate");
      this.sicBirthdate.MissingText = "Unknown";
      this.sicBirthdate.Name = "sicBirthdate";
      // 
      // sicClub1
      // 
      this.sicClub1.LabelText = "Primary club:";
      this.sicClub1.LabelWidth = 110;
      resources.ApplyResources(this.sicClub1, "sicClub1");
      this.sicClub1.MissingText = "";
      this.sicClub1.Name = "sicClub1";
      // 
      // sicClub2
      // 
      this.sicClub2.LabelText = "Secondary club:";
      this.sicClub2.LabelWidth = 110;
      resources.ApplyResources(this.sicClub2, "sicClub2");
      this.sicClub2.MissingText = "";
      this.sicClub2.Name = "sicClub2";
      // 
      // sicRegion
      // 
      this.sicRegion.LabelText = "Region:";
      this.sicRegion.LabelWidth = 75;
      resources.ApplyResources(this.sicRegion, "sicRegion");
      this.sicRegion.MissingText = "";
      this.sicRegion.Name = "sicRegion";
      // 
      // sicDivision
      // 
      this.sicDivision.LabelText = "Division:";
      this.sicDivision.LabelWidth = 110;
      resources.ApplyResources(this.sicDivision, "sicDivision");
      this.sicDivision.MissingText = "";
      this.sicDivision.Name = "sicDivision";
      // 
      // sicCountry
      // 
      this.sicCountry.LabelText = "Country:";
      this.sicCountry.LabelWidth = 75;
      resources.ApplyResources(this.sicCountry, "sicCountry");
      this.sicCountry.MissingText = "";
      this.sicCountry.Name = "sicCountry";
      // 
      // ratingsPanel
      // 
      resources.ApplyResources(this.ratingsPanel, "ratingsPanel");
      this.ratingsPanel.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
      this.ratingsPanel.Name = "ratingsPanel";
      // 
      // panelBottom
      // 
      this.panelBottom.Controls.Add(this.butCancel);
      this.panelBottom.Controls.Add(this.butOk);
      resources.ApplyResources(this.panelBottom, "panelBottom");
      this.panelBottom.Name = "panelBottom";
      // 
      // SyncPersonForm
      // 
      this.AcceptButton = this.butOk;
      resources.ApplyResources(this, "$this");
      this.CancelButton = this.butCancel;
      this.ControlBox = false;
      this.Controls.Add(this.flowPanel);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.panelBottom);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SyncPersonForm";
      this.flowPanel.ResumeLayout(false);
      this.panelBottom.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.FlowLayoutPanel flowPanel;
    private SyncItemControl sicFirst;
    private SyncItemControl sicMiddle;
    private SyncItemControl sicNick;
    private SyncItemControl sicLast;
    private SyncItemControl sicSuffix;
    private SyncItemControl sicGender;
    private SyncItemControl sicHand;
    private SyncItemControl sicBirthdate;
    private SyncItemControl sicClub1;
    private SyncItemControl sicClub2;
    private SyncItemControl sicDivision;
    private SyncItemControl sicCountry;
    private System.Windows.Forms.Panel panelBottom;
    private System.Windows.Forms.FlowLayoutPanel ratingsPanel;
    private SyncItemControl sicRegion;
  }
}
