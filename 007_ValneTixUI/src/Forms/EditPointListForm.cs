/*
 * Shows the presenter's point list name and abbreviation. On OK, both are trimmed and validated by
 * the presenter before OnAcceptChanges receives them and the dialog closes with OK. A validation
 * failure shows the error and keeps the dialog open without changing anything.
 */
using System;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Names a point list of the tournament, or a new one when no list is given. OK validates the
    /// name and the abbreviation, which must be unique in the tournament.
    /// </summary>
    internal class EditPointListForm : FTForm, ILocalizable
    {
        private EditPointListPresenter m_pres;

        public EditPointListForm(IUnitOfWork uow, Tournament t, PointList pl)
        {
            // The boxes are filled from the presenter's PointList rather than from pl, so the
            // presenter supplies the list when pl names none.
            m_pres = new EditPointListPresenter(uow, t, pl);
            SetPresenter(m_pres);

            InitializeComponent();
            FontFixer.FixFonts(this);

            txtName.Text = m_pres.PointList.Name;
            txtAbbr.Text = m_pres.PointList.Abbreviation;
        }

        public PointList EditedPointList
        {
            get { return m_pres.PointList; }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            string name = txtName.Text.Trim();
            string abbr = txtAbbr.Text.Trim();
            try
            {
                // The name is checked first; the first failure stops and the abbreviation is not
                // checked.
                m_pres.ValidateName(name);
                m_pres.ValidateAbbreviation(abbr);
            }
            catch (FTValidationException fte)
            {
                UIUtil.ShowValidationError(fte);
                return;
            }
            // The values reach the presenter only after both checks pass.
            m_pres.OnAcceptChanges(name, abbr);
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private Label lblName;
        private Label lblAbbr;
        private TextBox txtName;
        private TextBox txtAbbr;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblAbbr = new Label();
            this.txtName = new TextBox();
            this.txtAbbr = new TextBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            this.lblName.Location = new System.Drawing.Point(12, 15);
            this.lblName.Size = new System.Drawing.Size(100, 20);
            this.lblName.Text = Strings.EditPointListForm_Name;
            this.txtName.Location = new System.Drawing.Point(118, 12);
            this.txtName.Size = new System.Drawing.Size(250, 21);
            this.lblAbbr.Location = new System.Drawing.Point(12, 43);
            this.lblAbbr.Size = new System.Drawing.Size(100, 20);
            this.lblAbbr.Text = Strings.EditPointListForm_Abbr;
            this.txtAbbr.Location = new System.Drawing.Point(118, 40);
            this.txtAbbr.Size = new System.Drawing.Size(100, 21);
            this.butOk.Location = new System.Drawing.Point(212, 76);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(293, 76);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(380, 111);
            this.Controls.AddRange(new Control[] { lblName, txtName, lblAbbr, txtAbbr, butOk, butCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "EditPointListForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.EditPointListForm_Title;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
