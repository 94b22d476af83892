/*
 * Shows a dialog where referees get PINs, either generated or typed into a grid. The constructor
 * copies each referee's current PIN into a working dictionary keyed by referee and builds one grid
 * row per referee. Generating, typing and printing all read or change only that dictionary, so the
 * referees stay untouched until OK. OK writes every dictionary value back to its referee and
 * persists each one through the presenter, while Cancel closes the form without writing anything.
 */
using ValneTix;
using ValneTix.Model.Core;
using ValneTix.Presenters;
using ValneTix.UI.Controls;
using ValneTix.UI.Printing;
using ValneTix.UI.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Form for generating, printing and saving referee PINs
    /// </summary>
    internal class RefereePINForm : Form, ILocalizable
    {
        #region Constructor

        public RefereePINForm(TournRefereeListPresenter pres, List<Referee> refs)
        {
            m_pres = pres;
            m_allRefs = refs;

            InitializeComponent();
            FontFixer.FixFonts(this);

            // Starts as a copy of the stored PINs. Add throws if the same referee appears twice in
            // refs.
            m_refPins = new Dictionary<Referee, int?>();
            foreach (Referee r in refs)
            {
                m_refPins.Add(r, r.RefereePin);
            }

            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridRefs, true, false, GridManager.GridFontSize.Small, GridColumnID.LastName);
            gridRefs.AllowUserToOrderColumns = false;

            m_gridMgr.AddSelectionColumn(GridColumnID.Select);
            m_gridMgr.AddTextColumn(GridColumnID.FullName, Strings.GridColumnHeader_Name, Strings.GridColumnDesc_Name);
            m_gridMgr.SetColumnReadOnly(GridColumnID.FullName, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.FullName, 5);
            m_gridMgr.AddTextColumn(GridColumnID.ColOrdinal1, "PIN", "PIN");
            m_gridMgr.SetColumnReadOnly(GridColumnID.ColOrdinal1, false);
            m_gridMgr.SetColumnFillWeight(GridColumnID.ColOrdinal1, 1);

            var rows = new List<DataGridViewRow>();
            foreach (Referee r in refs)
            {
                var row = m_gridMgr.CreateRow(r);
                m_gridMgr.SetCellValue(row, GridColumnID.FullName, NameBuilder.MakeLongName(r.Person));
                // A null PIN shows as an empty cell, which the edit handler turns back into null.
                m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, r.RefereePin?.ToString() ?? "");
                rows.Add(row);
            }

            gridRefs.Rows.AddRange(rows.ToArray());
            m_gridMgr.SetSortColumn(GridColumnID.FullName);
            m_gridMgr.ReSortGrid();
            gridRefs.ClearSelection();
            // A PIN typed in the grid goes into the working copy, as a generated one does.
            gridRefs.CellValueChanged += gridRefs_CellValueChanged;
        }


        #endregion //Constructor

        #region Event Handlers

        private void butSetPINs_Click(object sender, EventArgs e)
        {
            var rows = m_gridMgr.GetSelectedRows();
            if (!rows.Any())
            {
                return;
            }

            // Get a list of PINs that have already been used

            List<int> currPINs = m_refPins.Values.Where(p => p.HasValue && p.Value != 0).Select(p => p.Value).ToList();

            // Generate a new PIN for every selected referee

            foreach (var row in rows)
            {
                // Each row's Tag holds its referee, which is the key into m_refPins.
                var referee = (Referee)row.Tag;

                // If the referee already has a PIN, remove it from the list of PINs
                // that have been generated so we can use it again if possible

                if (m_refPins[referee].HasValue)
                {
                    // Freeing the old PIN lets the generator hand it out again. For example, if
                    // this referee holds 1234 and another holds 5678, the list drops to {5678}, so
                    // 1234 can come back. A PIN of 0 was never in the list, so removing it changes
                    // nothing.
                    currPINs.Remove(m_refPins[referee].Value);
                }

                // Generate a new PIN and update the grid

                int newPin = m_pres.GenerateUniquePin(currPINs);

                m_refPins[referee] = newPin;
                // Later rows in this loop see the new PIN among the used ones.
                currPINs.Add(newPin);

                m_gridMgr.SetCellValue(row, GridColumnID.ColOrdinal1, newPin.ToString());
            }
        }

        private void gridRefs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            DataGridViewCell cell = GridManager.GetCell(gridRefs, e.RowIndex, e.ColumnIndex);
            // Only edits in the PIN column count. Edits to the name column never reach the
            // dictionary.
            if (cell == null || !Equals(cell.OwningColumn.Tag, GridColumnID.ColOrdinal1))
                return;
            // For example, "42" stores 42, while "" or "abc" stores null. "0" stores 0, which
            // printing treats as no PIN but OK still saves.
            int pin;
            // A cell left empty, or holding no number, means no PIN.
            m_refPins[(Referee)cell.OwningRow.Tag] = int.TryParse(Convert.ToString(cell.Value), out pin) ? pin : (int?)null;
        }

        /// <summary>
        /// Prints the PINs of the selected referees that have one
        /// </summary>
        private void butPrint_Click(object sender, EventArgs e)
        {
            var rows = m_gridMgr.GetSelectedRows();
            if (!rows.Any())
            {
                return;
            }

            // Get the referees that have PINs

            var refs = new List<Referee>();
            foreach (var row in rows)
            {
                var referee = (Referee)row.Tag;

                int? setPIN = m_refPins[referee];
                // Null and 0 both mean no PIN, so those referees are not printed.
                if (setPIN.HasValue && setPIN != 0)
                {
                    refs.Add(referee);
                }
            }

            if (refs.Any())
            {
                // The print document gets the working dictionary, so it shows PINs that have not
                // been saved yet.
                PrintUtil.PrintDocumentWithPreview(new RefereePINsPrintDocument(m_pres.Tournament, refs, m_refPins));
            }
        }

        /// <summary>
        /// Updates the database with any PINs we have set
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            // Writes back every referee, not only the changed ones, so a PIN cleared in the grid
            // is saved as null.
            foreach (var kvp in m_refPins)
            {
                var referee = kvp.Key;
                var pin = kvp.Value;

                referee.RefereePin = pin;
                m_pres.PersistReferee(referee);
            }

            // Setting DialogResult closes the modal dialog.
            DialogResult = DialogResult.OK;
        }

        #endregion //Event Handlers

        #region Overrides

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion //Overrides

        #region Designer

        /// <summary>
        /// Cancel closes through its DialogResult, Enter triggers OK as the AcceptButton, and with
        /// no control box the buttons are the only way to close.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(RefereePINForm));
            this.gridRefs = new DataGridView();
            this.butOk = new Button();
            this.label1 = new Label();
            this.butSetPINs = new Button();
            this.butCancel = new Button();
            this.butPrint = new Button();
            ((ISupportInitialize)(this.gridRefs)).BeginInit();
            this.SuspendLayout();
            // 
            // gridRefs
            // 
            resources.ApplyResources(this.gridRefs, "gridRefs");
            this.gridRefs.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridRefs.Name = "gridRefs";
            // 
            // butOk
            // 
            resources.ApplyResources(this.butOk, "butOk");
            this.butOk.Name = "butOk";
            this.butOk.UseVisualStyleBackColor = true;
            this.butOk.Click += new EventHandler(this.butOk_Click);
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // butSetPINs
            // 
            resources.ApplyResources(this.butSetPINs, "butSetPINs");
            this.butSetPINs.Name = "butSetPINs";
            this.butSetPINs.UseVisualStyleBackColor = true;
            this.butSetPINs.Click += new EventHandler(this.butSetPINs_Click);
            // 
            // butCancel
            // 
            resources.ApplyResources(this.butCancel, "butCancel");
            this.butCancel.DialogResult = DialogResult.Cancel;
            this.butCancel.Name = "butCancel";
            this.butCancel.UseVisualStyleBackColor = true;
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new EventHandler(this.butPrint_Click);
            // 
            // RefereePINForm
            // 
            this.AcceptButton = this.butOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butSetPINs);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridRefs);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RefereePINForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            ((ISupportInitialize)(this.gridRefs)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private IContainer components = null;
        private DataGridView gridRefs;
        private Button butOk;
        private Label label1;
        private Button butSetPINs;
        private Button butCancel;
        private Button butPrint;

        #endregion //Designer

        #region Private Members

        private TournRefereeListPresenter m_pres = null;
        private List<Referee> m_allRefs = null;
 
        /// <summary>
        /// Working PINs, one entry per referee passed to the constructor. Only butOk_Click copies
        /// them onto the referees.
        /// </summary>
        private Dictionary<Referee, int?> m_refPins = null;

        private GridManager m_gridMgr = null;

        #endregion //Private Members

    }
}
