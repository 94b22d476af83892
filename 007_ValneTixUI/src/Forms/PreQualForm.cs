/*
 * Lets the user mark which competitors are prequalified, in a two-column list of names with
 * checks. The constructor adds one row per competitor. Each row keeps its Competitor in Tag and
 * shows the current PreQualified flag as a check in column 1. Clicks on that column flip the
 * check. Only the OK handler copies the checks back to the competitors, so Cancel leaves every
 * PreQualified flag unchanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;

namespace ValneTix.UI.Forms
{
    class PreQualForm : Form
    {
        public PreQualForm(IEnumerable<Competitor> comps)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);

            foreach (Competitor c in comps)
            {
                var item = new ListViewItem();
                item.Text = NameBuilder.BuildName(c, true);
                item.Tag = c;
                lvComps.AddCheckedSubItem(item, c.PreQualified);
                lvComps.Items.Add(item);
            }
        }

        private void lvComps_ContentClick(object sender, CheckedListView.ListViewContentClickEventArgs e)
        {

            // Only column 1 holds a check; clicks on the name column are ignored.
            if (e.ColumnIndex == 1)
            {
                lvComps.SetCheck(e.Item, e.ColumnIndex, !CheckedListView.IsChecked(e.Item.SubItems[e.ColumnIndex]));
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            int i = 0;
            foreach (ListViewItem item in lvComps.Items)
            {
                Competitor c = (Competitor)item.Tag;
                // i grows with the foreach, so it is the position in Items of the row whose Tag is
                // being updated.
                c.PreQualified = lvComps.IsChecked(i, 1);
                i++;
            }
        }


        #region Windows Form Designer generated code

        private IContainer components;
        private ColumnHeader colQual;
        private Button butOk;
        private Button butCancel;
        private CheckedListView lvComps;
        private ColumnHeader colComp;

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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PreQualForm));
            this.lvComps = new CheckedListView();
            this.colComp = new ColumnHeader();
            this.colQual = new ColumnHeader();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lvComps
            // 
            this.lvComps.Columns.AddRange(new ColumnHeader[] {
            this.colComp,
            this.colQual});
            this.lvComps.FullRowSelect = true;
            this.lvComps.GridLines = true;
            this.lvComps.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            resources.ApplyResources(this.lvComps, "lvComps");
            this.lvComps.MultiSelect = false;
            this.lvComps.Name = "lvComps";
            this.lvComps.Sorting = SortOrder.Ascending;
            this.lvComps.UseCompatibleStateImageBehavior = false;
            this.lvComps.View = View.Details;
            this.lvComps.ContentClick += new CheckedListView.ListViewContentClickHandler(this.lvComps_ContentClick);
            // 
            // colComp
            // 
            resources.ApplyResources(this.colComp, "colComp");
            // 
            // colQual
            // 
            resources.ApplyResources(this.colQual, "colQual");
            // 
            // butOk
            // 
            this.butOk.DialogResult = DialogResult.OK;
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.Name = "butCancel";
            // 
            // PreQualForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.lvComps);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PreQualForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
        }

        #endregion Windows Form Designer generated code
    }
}
