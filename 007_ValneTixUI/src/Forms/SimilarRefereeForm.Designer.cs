namespace ValneTix.UI.Forms
{
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Security.Permissions;

	using ValneTix.Model.Core;
	using System.Windows.Forms;
	using ValneTix.UI.Properties;

	internal class SimilarRefereeForm : Form, ILocalizable
	{
		public SimilarRefereeForm(IEnumerable<Person> matches)
		{
			InitializeComponent();

			FontFixer.FixFonts(this);

			foreach (Person m in matches)
			{
				ListViewItem item = new ListViewItem();
				item.Text = m.LastName;
				item.SubItems.Add(m.Suffix);
				item.SubItems.Add(m.FirstName);
				item.SubItems.Add(m.MiddleName);
				item.SubItems.Add(m.NickName);
				item.SubItems.Add(m.Club1 == null ? "" : m.Club1.Name);
				item.SubItems.Add(m.Division == null ? "" : m.Division.Name);
				this.lvMatches.Items.Add(item);
			}
		}

		#region Windows Form Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SimilarRefereeForm));
            this.lvMatches = new System.Windows.Forms.ListView();
            this.colMatchLast = new System.Windows.Forms.ColumnHeader();
            this.colMatchSuffix = new System.Windows.Forms.ColumnHeader();
            this.colMatchFirst = new System.Windows.Forms.ColumnHeader();
            this.colMatchMiddleInit = new System.Windows.Forms.ColumnHeader();
            this.colMatchNickName = new System.Windows.Forms.ColumnHeader();
            this.colMatchClub = new System.Windows.Forms.ColumnHeader();
            this.colMatchDiv = new System.Windows.Forms.ColumnHeader();
            this.label1 = new System.Windows.Forms.Label();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvMatches
            // 
            resources.ApplyResources(this.lvMatches, "lvMatches");
            this.lvMatches.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colMatchLast,
            this.colMatchSuffix,
            this.colMatchFirst,
            this.colMatchMiddleInit,
            this.colMatchNickName,
            this.colMatchClub,
            this.colMatchDiv});
            this.lvMatches.FullRowSelect = true;
            this.lvMatches.GridLines = true;
            this.lvMatches.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvMatches.HideSelection = false;
            this.lvMatches.MultiSelect = false;
            this.lvMatches.Name = "lvMatches";
            this.lvMatches.UseCompatibleStateImageBehavior = false;
            this.lvMatches.View = System.Windows.Forms.View.Details;
            // 
            // colMatchLast
            // 
            this.colMatchLast.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_LastName;
            resources.ApplyResources(this.colMatchLast, "colMatchLast");
            // 
            // colMatchSuffix
            // 
            this.colMatchSuffix.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_Suffix;
            resources.ApplyResources(this.colMatchSuffix, "colMatchSuffix");
            // 
            // colMatchFirst
            // 
            this.colMatchFirst.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_FirstName;
            resources.ApplyResources(this.colMatchFirst, "colMatchFirst");
            // 
            // colMatchMiddleInit
            // 
            this.colMatchMiddleInit.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_Middle;
            resources.ApplyResources(this.colMatchMiddleInit, "colMatchMiddleInit");
            // 
            // colMatchNickName
            // 
            this.colMatchNickName.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_Nickname;
            resources.ApplyResources(this.colMatchNickName, "colMatchNickName");
            // 
            // colMatchClub
            // 
            this.colMatchClub.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_Club;
            resources.ApplyResources(this.colMatchClub, "colMatchClub");
            // 
            // colMatchDiv
            // 
            this.colMatchDiv.Text = global::ValneTix.UI.Properties.Strings.SimilarRefereeForm_Division;
            resources.ApplyResources(this.colMatchDiv, "colMatchDiv");
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.butOk.Name = "butOk";
            this.butOk.Text = global::ValneTix.UI.Properties.Strings.Button_OK;
            this.butOk.UseVisualStyleBackColor = true;
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.Text = global::ValneTix.UI.Properties.Strings.Button_Cancel;
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // SimilarRefereeForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lvMatches);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "SimilarRefereeForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);

		}
		#endregion

		private IContainer components;
        private ListView lvMatches;
        private ColumnHeader colMatchLast;
        private ColumnHeader colMatchFirst;
        private ColumnHeader colMatchClub;
        private ColumnHeader colMatchDiv;
        private ColumnHeader colMatchMiddleInit;
        private ColumnHeader colMatchSuffix;
        private ColumnHeader colMatchNickName;
        private Label label1;
        private Button butOk;
        private Button butCancel;
	}
}
