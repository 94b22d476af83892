/*
 * Builds a dialog that lists the fencers passed in as active and eliminated lists, each row tied
 * to its Competitor/Seed tuple, so the user can tick which of them to carry forward. The
 * constructor sets up the grid columns through GridManager, adds one row per tuple, and loads the
 * combo box with gender choices (mixed events only) and de-duplicated age limits. Picking a combo
 * entry re-ticks every row to match that gender or birth-date window. OK closes the dialog only
 * when at least two rows are selected, after which the caller reads SelectedCompetitors and
 * SelectedAge.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using log4net;

using ValneTix.Model.Core;

using ValneTix.UI.Controls;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    public class ContinuingEventForm : Form, ILocalizable
    {
        /// <summary>
        /// Holds all column and selection handling for gridResults; it is created after
        /// InitializeComponent because the grid must already exist.
        /// </summary>
        private GridManager m_gridMgr = null;

        /// <summary>
        /// Only its DateAndTime and SeasonYearOffset are read, to compute the birth-date window of
        /// a chosen age limit.
        /// </summary>
        private FencingEvent m_event;

        private IContainer components = null;
        private DataGridView gridResults;
        private Button butOk;
        private Button butCancel;
        private Label lblMessage;
        private Label label2;
        private ComboBox cbSelect;

        /// <summary>
        /// Active tuples get an empty Status cell and elim tuples get the eliminated text; when
        /// bSeedFromResults is false the message label text is replaced.
        /// </summary>
        public ContinuingEventForm(FencingEvent ev, List<Tuple<Competitor, Seed>> active,
            List<Tuple<Competitor, Seed>> elim, IEnumerable<AgeLimit> ages, bool bSeedFromResults)
        {
            m_event = ev;

            InitializeComponent();
            FontFixer.FixFonts(this);

            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridResults, true, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
            gridResults.AllowUserToOrderColumns = false;

            ////////// columns
            m_gridMgr.AddSelectionColumn(GridColumnID.Select);
            m_gridMgr.AddIntColumn(GridColumnID.Place, true, Strings.GridCoulmunHeader_Place, Strings.GridCoulmunDesc_Place);
            m_gridMgr.SetColumnReadOnly(GridColumnID.Place, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.Place, 3);
            m_gridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, Strings.GridColumnDesc_Name);
            m_gridMgr.SetColumnReadOnly(GridColumnID.FullName, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.FullName, 15);
            m_gridMgr.AddTextColumn(GridColumnID.Gender, Strings.GridColumnHeader_Gender, Strings.GridColumnDesc_Gender);
            m_gridMgr.SetColumnReadOnly(GridColumnID.Gender, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.Gender, 4);
            m_gridMgr.AddTextColumn(GridColumnID.BirthDate, Strings.GridColumnHeader_Born, Strings.GridColumnDesc_Born);
            m_gridMgr.SetColumnReadOnly(GridColumnID.BirthDate, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.BirthDate, 4);
            m_gridMgr.AddTextColumn(GridColumnID.Status, Strings.GridColumnHeader_Status, Strings.GridColumnHeader_Status);
            m_gridMgr.SetColumnReadOnly(GridColumnID.Status, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.Status, 4);

            // Place holds the seed value passed in each tuple, so it is the column used for
            // sorting.
            m_gridMgr.SetSortColumn(GridColumnID.Place);

            
            ////////// rows
            List<DataGridViewRow> rows = new List<DataGridViewRow>();

            foreach (Tuple<Competitor, Seed> tup in active)
            {
                // Gender and birth date come from the first EventFencer only; a competitor with no
                // EventFencers would make First throw here.
                Person fencer = tup.Item1.EventFencers.First().Fencer;

                // The tuple is handed to CreateRow, and later code casts row.Tag back to
                // Tuple<Competitor, Seed>, so the tag must stay that type.
                DataGridViewRow row = m_gridMgr.CreateRow(tup);
                m_gridMgr.SetCellValue<int>(row, GridColumnID.Place, tup.Item2.Value);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.FullName, NameBuilder.BuildName(tup.Item1, true));
                m_gridMgr.SetCellValue<string>(row, GridColumnID.Gender, fencer.IsMale ? Strings.General_Male : Strings.General_Female);
                // With the preference set, a birth date of 14 March 2005 shows as "2005";
                // otherwise it uses the short date format, and a missing date shows as an empty
                // string.
                if (UIPreferences.BirthYearsOnly)
                {
                    m_gridMgr.SetCellValue<string>(row, GridColumnID.BirthDate,
                        !fencer.BirthDate.HasValue ? "" : (fencer.BirthDate.Value.Year.ToString()));
                }
                else
                {
                    m_gridMgr.SetCellValue<string>(row, GridColumnID.BirthDate, 
                        !fencer.BirthDate.HasValue ? "" : (fencer.BirthDate.Value.ToShortDateString()));
                }
                m_gridMgr.SetCellValue<string>(row, GridColumnID.Status, "");
                rows.Add(row);
            }

            foreach (Tuple<Competitor, Seed> tup in elim)
            {
                Person fencer = tup.Item1.EventFencers.First().Fencer;

                DataGridViewRow row = m_gridMgr.CreateRow(tup);
                m_gridMgr.SetCellValue<int>(row, GridColumnID.Place, tup.Item2.Value);
                m_gridMgr.SetCellValue<string>(row, GridColumnID.FullName, NameBuilder.BuildName(tup.Item1, true));
                m_gridMgr.SetCellValue<string>(row, GridColumnID.Gender, fencer.IsMale ? Strings.General_Male : Strings.General_Female);
                if (UIPreferences.BirthYearsOnly)
                {
                    m_gridMgr.SetCellValue<string>(row, GridColumnID.BirthDate,
                        !fencer.BirthDate.HasValue ? "" : (fencer.BirthDate.Value.Year.ToString()));
                }
                else
                {
                    m_gridMgr.SetCellValue<string>(row, GridColumnID.BirthDate,
                        !fencer.BirthDate.HasValue ? "" : (fencer.BirthDate.Value.ToShortDateString()));
                }
                // Same cells as the active loop except Status, which marks these rows as
                // eliminated.
                m_gridMgr.SetCellValue<string>(row, GridColumnID.Status, Strings.SeedOrderReport_Eliminated);
                rows.Add(row);
            }

            // All rows are added in one call rather than one at a time.
            gridResults.Rows.AddRange( rows.ToArray() );


            //////////
            if (ev.GenderMix == GenderMix.Mixed)
            {
                // Boxed enum values are added as items; cbSelect_Format turns them into the male
                // and female display strings.
                cbSelect.Items.Add(GenderMix.Mens);
                cbSelect.Items.Add(GenderMix.Womens);
            }

            // Every age limit with an Authority is kept; one without an Authority is added only if
            // no kept limit shares its Abbreviation, so an authority-less "U17" is dropped when an
            // authority "U17" exists, and a second authority-less "U17" is dropped too.
            List<AgeLimit> tempAgeLimits = new List<AgeLimit>();
            tempAgeLimits.AddRange(ages.Where(a => a.Authority != null));
            foreach (AgeLimit al in ages.Where(a => a.Authority == null))
            {
                if(null == tempAgeLimits.FirstOrDefault(a => a.Abbreviation == al.Abbreviation))
                {
                    tempAgeLimits.Add(al);
                }
            }


            cbSelect.Items.AddRange( tempAgeLimits.ToArray() );

            if(!bSeedFromResults)
                lblMessage.Text = Strings.ContinuingEventForm_A_new_event_will_be_created_with_the_selected_fencers_;
        }

        /// <summary>
        /// Returns the tuples of the rows GridManager reports as selected, in the order it returns
        /// them; the list is empty when nothing is ticked.
        /// </summary>
        public List<Tuple<Competitor, Seed>> SelectedCompetitors
        {
            get
            {
                List<DataGridViewRow> rows = m_gridMgr.GetSelectedRows();
                List<Tuple<Competitor, Seed>> lstSel = new List<Tuple<Competitor, Seed>>();

                foreach (DataGridViewRow row in rows)
                {
                    Tuple<Competitor, Seed> tup = (Tuple<Competitor, Seed>)row.Tag;
                    lstSel.Add(tup);
                }

                return lstSel;
            }
        }

        /// <summary>
        /// Null when nothing is chosen or when a gender entry is chosen, because the as cast yields
        /// null for anything that is not an AgeLimit.
        /// </summary>
        public AgeLimit SelectedAge
        {
            get
            {
                AgeLimit ret = cbSelect.SelectedItem as AgeLimit;

                return ret;
            }
        }


        /// <summary>
        /// Supplies display text for each combo item; items of any other type keep their default
        /// text.
        /// </summary>
        private void cbSelect_Format(object sender, ListControlConvertEventArgs e)
        {
            if (e.ListItem is GenderMix)
            {
                if ((GenderMix)e.ListItem == GenderMix.Mens)
                {
                    e.Value = Strings.General_Male;
                }
                else
                {
                    e.Value = Strings.General_Female;
                }
            }
            else if (e.ListItem is AgeLimit)
            {
                e.Value = EventNameBuilder.BuildAgeLimitLongName((AgeLimit)e.ListItem);
            }
        }


        /// <summary>
        /// Overwrites the Select cell of every row, so ticks made earlier are cleared for rows that
        /// do not match.
        /// </summary>
        private void cbSelect_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (cbSelect.SelectedItem is GenderMix)
            {
                GenderMix gm = (GenderMix)cbSelect.SelectedItem;

                foreach (DataGridViewRow row in gridResults.Rows)
                {
                    Person fencer = ((Tuple<Competitor, Seed>)row.Tag).Item1.EventFencers.First().Fencer;

                    // In a Womens pick, a male fencer gets false and a female fencer gets true.
                    bool bSel = ( fencer.IsMale && gm == GenderMix.Mens ) || ( !fencer.IsMale && gm == GenderMix.Womens );

                    m_gridMgr.SetCellValue<bool>(row, GridColumnID.Select, bSel);
                }
            }
            else if (cbSelect.SelectedItem is AgeLimit)
            {
                AgeLimit age = (AgeLimit)cbSelect.SelectedItem;

                foreach (DataGridViewRow row in gridResults.Rows)
                {
                    Person fencer = ((Tuple<Competitor, Seed>)row.Tag).Item1.EventFencers.First().Fencer;

                    bool bSel = false;

                    // Both bounds are inclusive; a fencer without a birth date is never selected
                    // by age.
                    if(fencer.BirthDate.HasValue &&
                        fencer.BirthDate.Value >= age.GetMinBirthdate(m_event.DateAndTime, m_event.SeasonYearOffset) &&
                        fencer.BirthDate.Value <= age.GetMaxBirthdate(m_event.DateAndTime, m_event.SeasonYearOffset))
                    {
                        bSel = true;
                    }

                    m_gridMgr.SetCellValue<bool>(row, GridColumnID.Select, bSel);
                }
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            // Fewer than two selected rows shows a warning and leaves the dialog open.
            if (m_gridMgr.GetSelectedRows().Count < 2)
            {
                UIUtil.ShowWarning(Strings.ContinuingEventForm_You_must_select_at_least_two_fencers_to_compete_in_the_new_event_);
                return;
            }

            // Setting DialogResult on a modal form closes it; Cancel needs no handler since
            // butCancel already carries DialogResult.Cancel.
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Disposes the designer container before the base form cleans up its controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and applies their layout and text from the form's resources; with
        /// ControlBox off, the dialog is left through OK, Cancel or the Escape key via
        /// CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ContinuingEventForm));
            this.gridResults = new DataGridView();
            this.butOk = new Button();
            this.butCancel = new Button();
            this.lblMessage = new Label();
            this.label2 = new Label();
            this.cbSelect = new ComboBox();
            ((ISupportInitialize)(this.gridResults)).BeginInit();
            this.SuspendLayout();
            // 
            // gridResults
            // 
            resources.ApplyResources(this.gridResults, "gridResults");
            this.gridResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridResults.Name = "gridResults";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // lblMessage
            // 
            resources.ApplyResources(this.lblMessage, "lblMessage");
            this.lblMessage.Name = "lblMessage";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cbSelect
            // 
            resources.ApplyResources(this.cbSelect, "cbSelect");
            this.cbSelect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbSelect.FormattingEnabled = true;
            this.cbSelect.Name = "cbSelect";
            this.cbSelect.SelectedIndexChanged += new EventHandler(this.cbSelect_SelectedIndexChanged);
            this.cbSelect.Format += new ListControlConvertEventHandler(this.cbSelect_Format);
            // 
            // ContinuingEventForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.butCancel;
            this.ControlBox = false;
            this.Controls.Add(this.cbSelect);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridResults);
            this.Name = "ContinuingEventForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((ISupportInitialize)(this.gridResults)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
