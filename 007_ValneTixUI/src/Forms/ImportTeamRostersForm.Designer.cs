namespace ValneTix.UI.Forms
  {
  partial class ImportTeamRostersForm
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
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportTeamRostersForm));
      this.label1 = new System.Windows.Forms.Label();
      this.txtTeamPath = new System.Windows.Forms.TextBox();
      this.butBrowseTeams = new System.Windows.Forms.Button();
      this.label2 = new System.Windows.Forms.Label();
      this.butCancel = new System.Windows.Forms.Button();
      this.butImportTeams = new System.Windows.Forms.Button();
      this.butOk = new System.Windows.Forms.Button();
      this.lblNumImported = new System.Windows.Forms.Label();
      this.butReview = new System.Windows.Forms.Button();
      this.chkTestData = new System.Windows.Forms.CheckBox();
      this.openFileDialogTeam = new System.Windows.Forms.OpenFileDialog();
      this.butBrowseAthletes = new System.Windows.Forms.Button();
      this.txtAthletePath = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.openFileDialogAthlete = new System.Windows.Forms.OpenFileDialog();
      this.tabControlFileType = new System.Windows.Forms.TabControl();
      this.tabPageXml = new System.Windows.Forms.TabPage();
      this.label4 = new System.Windows.Forms.Label();
      this.txtXmlPath = new System.Windows.Forms.TextBox();
      this.butBrowseXml = new System.Windows.Forms.Button();
      this.tabPageCsv = new System.Windows.Forms.TabPage();
      this.openFileDialogXml = new System.Windows.Forms.OpenFileDialog();
      this.lbTeams = new ValneTix.UI.Controls.CheckedListBoxWithMenu();
      this.tabControlFileType.SuspendLayout();
      this.tabPageXml.SuspendLayout();
      this.tabPageCsv.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      resources.ApplyResources(this.label1, "label1");
      this.label1.Name = "label1";
      // 
      // txtTeamPath
      // 
      resources.ApplyResources(this.txtTeamPath, "txtTeamPath");
      this.txtTeamPath.Name = "txtTeamPath";
      // 
      // butBrowseTeams
      // 
      resources.ApplyResources(this.butBrowseTeams, "butBrowseTeams");
      this.butBrowseTeams.Name = "butBrowseTeams";
      this.butBrowseTeams.UseVisualStyleBackColor = true;
      this.butBrowseTeams.Click += new System.EventHandler(this.butBrowseTeams_Click);
      // 
      // label2
      // 
      resources.ApplyResources(this.label2, "label2");
      this.label2.Name = "label2";
      // 
      // butCancel
      // 
      resources.ApplyResources(this.butCancel, "butCancel");
      this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.butCancel.Name = "butCancel";
      this.butCancel.UseVisualStyleBackColor = true;
      // 
      // butImportTeams
      // 
      resources.ApplyResources(this.butImportTeams, "butImportTeams");
      this.butImportTeams.Name = "butImportTeams";
      this.butImportTeams.UseVisualStyleBackColor = true;
      this.butImportTeams.Click += new System.EventHandler(this.butImportTeams_Click);
      // 
      // butOk
      // 
      resources.ApplyResources(this.butOk, "butOk");
      this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.butOk.Name = "butOk";
      this.butOk.UseVisualStyleBackColor = true;
      this.butOk.Click += new System.EventHandler(this.butOk_Click);
      // 
      // lblNumImported
      // 
      resources.ApplyResources(this.lblNumImported, "lblNumImported");
      this.lblNumImported.Name = "lblNumImported";
      // 
      // butReview
      // 
      resources.ApplyResources(this.butReview, "butReview");
      this.butReview.Name = "butReview";
      this.butReview.UseVisualStyleBackColor = true;
      this.butReview.Click += new System.EventHandler(this.butReview_Click);
      // 
      // chkTestData
      // 
      resources.ApplyResources(this.chkTestData, "chkTestData");
      this.chkTestData.Name = "chkTestData";
      this.chkTestData.UseVisualStyleBackColor = true;
      // 
      // openFileDialogTeam
      // 
      this.openFileDialogTeam.DefaultExt = "csv";
      resources.ApplyResources(this.openFileDialogTeam, "openFileDialogTeam");
      // 
      // butBrowseAthletes
      // 
      resources.ApplyResources(this.butBrowseAthletes, "butBrowseAthletes");
      this.butBrowseAthletes.Name = "butBrowseAthletes";
      this.butBrowseAthletes.UseVisualStyleBackColor = true;
      this.butBrowseAthletes.Click += new System.EventHandler(this.butBrowseAthletes_Click);
      // 
      // txtAthletePath
      // 
      resources.ApplyResources(this.txtAthletePath, "txtAthletePath");
      this.txtAthletePath.Name = "txtAthletePath";
      // 
      // label3
      // 
      resources.ApplyResources(this.label3, "label3");
      this.label3.Name = "label3";
      // 
      // openFileDialogAthlete
      // 
      this.openFileDialogAthlete.DefaultExt = "csv";
      resources.ApplyResources(this.openFileDialogAthlete, "openFileDialogAthlete");
      // 
      // tabControlFileType
      // 
      resources.ApplyResources(this.tabControlFileType, "tabControlFileType");
      this.tabControlFileType.Controls.Add(this.tabPageXml);
      this.tabControlFileType.Controls.Add(this.tabPageCsv);
      this.tabControlFileType.Name = "tabControlFileType";
      this.tabControlFileType.SelectedIndex = 0;
      // 
      // tabPageXml
      // 
      resources.ApplyResources(this.tabPageXml, "tabPageXml");
      this.tabPageXml.Controls.Add(this.label4);
      this.tabPageXml.Controls.Add(this.txtXmlPath);
      this.tabPageXml.Controls.Add(this.butBrowseXml);
      this.tabPageXml.Name = "tabPageXml";
      this.tabPageXml.UseVisualStyleBackColor = true;
      // 
      // label4
      // 
      resources.ApplyResources(this.label4, "label4");
      this.label4.Name = "label4";
      // 
      // txtXmlPath
      // 
      resources.ApplyResources(this.txtXmlPath, "txtXmlPath");
      this.txtXmlPath.Name = "txtXmlPath";
      // 
      // butBrowseXml
      // 
      resources.ApplyResources(this.butBrowseXml, "butBrowseXml");
      this.butBrowseXml.Name = "butBrowseXml";
      this.butBrowseXml.UseVisualStyleBackColor = true;
      this.butBrowseXml.Click += new System.EventHandler(this.butBrowseXml_Click);
      // 
      // tabPageCsv
      // 
      resources.ApplyResources(this.tabPageCsv, "tabPageCsv");
      this.tabPageCsv.Controls.Add(this.txtAthletePath);
      this.tabPageCsv.Controls.Add(this.butBrowseAthletes);
      this.tabPageCsv.Controls.Add(this.label1);
      this.tabPageCsv.Controls.Add(this.txtTeamPath);
      this.tabPageCsv.Controls.Add(this.label3);
      this.tabPageCsv.Controls.Add(this.butBrowseTeams);
      this.tabPageCsv.Name = "tabPageCsv";
      this.tabPageCsv.UseVisualStyleBackColor = true;
      // 
      // openFileDialogXml
      // 
      this.openFileDialogXml.DefaultExt = "csv";
      resources.ApplyResources(this.openFileDialogXml, "openFileDialogXml");
      // 
      // lbTeams
      // 
      resources.ApplyResources(this.lbTeams, "lbTeams");
      this.lbTeams.CheckOnClick = true;
      this.lbTeams.FormattingEnabled = true;
      this.lbTeams.Name = "lbTeams";
      this.lbTeams.Format += new System.Windows.Forms.ListControlConvertEventHandler(this.lbTeams_Format);
      this.lbTeams.DoubleClick += new System.EventHandler(this.lbTeams_DoubleClick);
      // 
      // ImportTeamRostersForm
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ControlBox = false;
      this.Controls.Add(this.tabControlFileType);
      this.Controls.Add(this.chkTestData);
      this.Controls.Add(this.butReview);
      this.Controls.Add(this.lblNumImported);
      this.Controls.Add(this.butOk);
      this.Controls.Add(this.butImportTeams);
      this.Controls.Add(this.butCancel);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.lbTeams);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.Name = "ImportTeamRostersForm";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.tabControlFileType.ResumeLayout(false);
      this.tabPageXml.ResumeLayout(false);
      this.tabPageXml.PerformLayout();
      this.tabPageCsv.ResumeLayout(false);
      this.tabPageCsv.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
      }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox txtTeamPath;
    private System.Windows.Forms.Button butBrowseTeams;
    private ValneTix.UI.Controls.CheckedListBoxWithMenu lbTeams;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button butCancel;
    private System.Windows.Forms.Button butImportTeams;
    private System.Windows.Forms.Button butOk;
    private System.Windows.Forms.Label lblNumImported;
    private System.Windows.Forms.Button butReview;
    private System.Windows.Forms.CheckBox chkTestData;
    private System.Windows.Forms.OpenFileDialog openFileDialogTeam;
    private System.Windows.Forms.Button butBrowseAthletes;
    private System.Windows.Forms.TextBox txtAthletePath;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.OpenFileDialog openFileDialogAthlete;
    private System.Windows.Forms.TabControl tabControlFileType;
    private System.Windows.Forms.TabPage tabPageXml;
    private System.Windows.Forms.TabPage tabPageCsv;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.TextBox txtXmlPath;
    private System.Windows.Forms.Button butBrowseXml;
    private System.Windows.Forms.OpenFileDialog openFileDialogXml;
    }
  }
