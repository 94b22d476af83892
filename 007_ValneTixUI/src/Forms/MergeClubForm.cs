/*
 * Builds a dialog of six rows, one per club field, each with a radio pair: the mergeFrom club's
 * value on the left and the mergeTo club's value on the right, which starts checked. The
 * constructor stores both clubs before the designer code runs, because the column headings read
 * their names. It then adds the rows with AddRow, which records each row's left button in
 * m_useFrom by row index. On OK, each row whose left button is checked copies that field from
 * m_from onto m_to; m_from is left as it is, and Cancel changes neither club.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Shows two clubs that are about to be merged, field by field, and lets the user choose for
    /// each field whether the merged club keeps its own value or takes the duplicate's. OK writes
    /// the chosen values onto the club merged into.
    /// </summary>
    internal class MergeClubForm : Form, ILocalizable
    {
        private FencingClub m_from;
        private FencingClub m_to;
        /// <summary>
        /// One entry per row, indexed by the row number passed to AddRow (0 to 5). Only the left
        /// button is kept, because a checked right button means the current value stays.
        /// </summary>
        private RadioButton[] m_useFrom = new RadioButton[6];

        public MergeClubForm(FencingClub mergeFrom, FencingClub mergeTo)
        {
            m_from = mergeFrom;
            m_to = mergeTo;

            // Must come after the two assignments above: InitializeComponent puts m_from.Name and
            // m_to.Name into the column headings.
            InitializeComponent();
            FontFixer.FixFonts(this);

            AddRow(0, Strings.EditClubForm_ClubName, mergeFrom.Name, mergeTo.Name);
            AddRow(1, Strings.EditClubForm_Abbr, mergeFrom.Abbreviation, mergeTo.Abbreviation);
            AddRow(2, Strings.EditClubForm_Location, mergeFrom.Location, mergeTo.Location);
            AddRow(3, Strings.EditClubForm_MemNum, mergeFrom.MemberNum, mergeTo.MemberNum);
            // A missing division or country is shown as an empty choice, and picking it copies the
            // null onto m_to.
            AddRow(4, Strings.EditClubForm_Div, mergeFrom.Division == null ? "" : mergeFrom.Division.Name,
                mergeTo.Division == null ? "" : mergeTo.Division.Name);
            AddRow(5, Strings.EditClubForm_Country, mergeFrom.Country == null ? "" : mergeFrom.Country.Name,
                mergeTo.Country == null ? "" : mergeTo.Country.Name);
        }

        /// <summary>
        /// Row n sits 28 pixels below row n-1, starting at y 36; for example, row 5 is at y 176 and
        /// ends at 202, just above the buttons at 210.
        /// </summary>
        private void AddRow(int n, string title, string fromVal, string toVal)
        {
            // Each row is its own panel, so its two radio buttons form one group.
            Panel row = new Panel();
            row.Location = new System.Drawing.Point(12, 36 + n * 28);
            row.Size = new System.Drawing.Size(620, 26);
            Label lbl = new Label();
            lbl.Location = new System.Drawing.Point(0, 4);
            lbl.Size = new System.Drawing.Size(120, 20);
            lbl.Text = title;
            RadioButton rbFrom = new RadioButton();
            rbFrom.Location = new System.Drawing.Point(124, 2);
            rbFrom.Size = new System.Drawing.Size(240, 22);
            rbFrom.Text = fromVal;
            RadioButton rbTo = new RadioButton();
            rbTo.Location = new System.Drawing.Point(372, 2);
            rbTo.Size = new System.Drawing.Size(240, 22);
            rbTo.Text = toVal;
            // The merged club keeps its own value unless the user picks the duplicate's.
            rbTo.Checked = true;
            row.Controls.Add(lbl);
            row.Controls.Add(rbFrom);
            row.Controls.Add(rbTo);
            this.Controls.Add(row);
            m_useFrom[n] = rbFrom;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // The indexes follow the order of the AddRow calls in the constructor, so index 3 is
            // the member number; reordering those calls means reordering these checks too.
            if (m_useFrom[0].Checked)
                m_to.Name = m_from.Name;
            if (m_useFrom[1].Checked)
                m_to.Abbreviation = m_from.Abbreviation;
            if (m_useFrom[2].Checked)
                m_to.Location = m_from.Location;
            if (m_useFrom[3].Checked)
                m_to.MemberNum = m_from.MemberNum;
            if (m_useFrom[4].Checked)
                m_to.Division = m_from.Division;
            if (m_useFrom[5].Checked)
                m_to.Country = m_from.Country;

            // Setting DialogResult closes the modal dialog, and m_to has already been changed by
            // this point.
            this.DialogResult = DialogResult.OK;
        }

        #region Windows Form Designer generated code

        private Label lblFrom;
        private Label lblTo;
        private Button butOk;
        private Button butCancel;

        private void InitializeComponent()
        {
            this.lblFrom = new Label();
            this.lblTo = new Label();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();
            // 
            // lblFrom
            // 
            this.lblFrom.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblFrom.Location = new System.Drawing.Point(136, 10);
            this.lblFrom.Size = new System.Drawing.Size(240, 20);
            this.lblFrom.Text = m_from.Name;
            // 
            // lblTo
            // 
            this.lblTo.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);
            this.lblTo.Location = new System.Drawing.Point(384, 10);
            this.lblTo.Size = new System.Drawing.Size(240, 20);
            this.lblTo.Text = m_to.Name;
            // 
            // butOk
            // 
            this.butOk.Location = new System.Drawing.Point(476, 210);
            this.butOk.Size = new System.Drawing.Size(75, 25);
            this.butOk.Text = Strings.Button_OK;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(557, 210);
            this.butCancel.Size = new System.Drawing.Size(75, 25);
            this.butCancel.Text = Strings.Button_Cancel;
            // 
            // MergeClubForm
            // 
            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(644, 245);
            this.Controls.Add(this.lblFrom);
            this.Controls.Add(this.lblTo);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MergeClubForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = Strings.ClubDatabaseForm_Merge_Duplicate_Clubs;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
