/*
 * Edits a tournament's city, state and country in a dialog. The constructor copies the
 * tournament's values into the fields and controls. OK copies the trimmed text and the selected
 * country back into the fields, and the caller reads them through the three properties. The
 * tournament itself is never written here, and Cancel leaves the fields at the values first read.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Edits the city, state and country of a tournament. The caller stores the values on OK.
    /// </summary>
    internal class TournamentLocationForm : Form, ILocalizable
    {
        private string m_city;
        private string m_state;
        private Country m_country;

        private Label lblCity;
        private TextBox txtCity;
        private Label lblState;
        private TextBox txtState;
        private Label lblCountry;
        private ComboBox cbCountry;
        private Button butOk;
        private Button butCancel;

        public TournamentLocationForm(Tournament t, Country[] countries)
        {
            m_city = t.City;
            m_state = t.State;
            m_country = t.Country;

            InitializeComponent();
            FontFixer.FixFonts(this);

            cbCountry.Items.AddRange(countries);
            txtCity.Text = m_city;
            txtState.Text = m_state;
            // If this leaves no item selected, the box stays blank, and OK then stores a null
            // country because SelectedItem as Country yields null.
            cbCountry.SelectedItem = m_country;
        }

        public string City
        {
            get { return m_city; }
        }

        public string State
        {
            get { return m_state; }
        }

        public Country Country
        {
            get { return m_country; }
        }

        private void cbCountry_Format(object sender, ListControlConvertEventArgs e)
        {
            // Items that are not a Country keep their default text.
            Country c = e.ListItem as Country;
            if (c != null)
                e.Value = c.Name;
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            m_city = txtCity.Text.Trim();
            m_state = txtState.Text.Trim();
            m_country = cbCountry.SelectedItem as Country;
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.lblCity = new Label();
            this.txtCity = new TextBox();
            this.lblState = new Label();
            this.txtState = new TextBox();
            this.lblCountry = new Label();
            this.cbCountry = new ComboBox();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.SuspendLayout();

            this.lblCity.AutoSize = true;
            this.lblCity.Location = new System.Drawing.Point(12, 15);
            this.lblCity.Text = "City:";
            this.txtCity.Location = new System.Drawing.Point(110, 12);
            this.txtCity.Size = new System.Drawing.Size(220, 20);

            this.lblState.AutoSize = true;
            this.lblState.Location = new System.Drawing.Point(12, 44);
            this.lblState.Text = "State / province:";
            this.txtState.Location = new System.Drawing.Point(110, 41);
            this.txtState.Size = new System.Drawing.Size(220, 20);

            this.lblCountry.AutoSize = true;
            this.lblCountry.Location = new System.Drawing.Point(12, 73);
            this.lblCountry.Text = "Country:";
            this.cbCountry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbCountry.FormattingEnabled = true;
            this.cbCountry.Location = new System.Drawing.Point(110, 70);
            this.cbCountry.Size = new System.Drawing.Size(220, 21);
            this.cbCountry.Format += new ListControlConvertEventHandler(this.cbCountry_Format);

            this.butOk.Location = new System.Drawing.Point(174, 106);
            this.butOk.Size = new System.Drawing.Size(75, 23);
            this.butOk.Text = "OK";
            this.butOk.Click += new EventHandler(this.butOk_Click);

            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Location = new System.Drawing.Point(255, 106);
            this.butCancel.Size = new System.Drawing.Size(75, 23);
            this.butCancel.Text = "Cancel";

            this.AcceptButton = this.butOk;
            this.CancelButton = this.butCancel;
            this.ClientSize = new System.Drawing.Size(342, 141);
            this.Controls.Add(this.lblCity);
            this.Controls.Add(this.txtCity);
            this.Controls.Add(this.lblState);
            this.Controls.Add(this.txtState);
            this.Controls.Add(this.lblCountry);
            this.Controls.Add(this.cbCountry);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.butCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TournamentLocationForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Tournament Location";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
