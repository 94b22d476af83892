/*
 * Lets the user give each pool in a round a strip and a start time in a grid, and copies those
 * values onto the pools only when OK is pressed. The constructor fills one row per pool, and each
 * row's Tag is later read back as that pool. The Apply button clears the grid, then deals out a
 * parsed strip list across up to three flight times. Every path that changes the grid ends in
 * CheckForDuplicates, which recolors the rows and shows or hides the two warning panels. Times are
 * passed through ParseTime so that stored, displayed and compared times share one short-time
 * format.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Controls;
using ValneTix.UI.Reports;
using ValneTix.UI.Properties;

using log4net;

namespace ValneTix.UI.Forms
{
    public class AssignPoolStripsForm : Form, ILocalizable
    {
        /// <summary>
        /// Used only to log unexpected errors while parsing the strip text in the Apply handler.
        /// </summary>
        private static ILog s_log = LogManager.GetLogger(typeof(AssignPoolStripsForm));

        #region Ctors/Initialization/Finalization

        /// <summary>
        /// InitializeComponent must run before the grid setup below, because it creates gridStrips
        /// and the warning panels that this code uses.
        /// </summary>
        public AssignPoolStripsForm(PoolRound pr)
        {
            // Kept so the print header can name the round's parent event.
            m_round = pr;

            InitializeComponent();
            FontFixer.FixFonts(this);

            m_gridMgr = new GridManager();
            m_gridMgr.InitialzeGrid(gridStrips, false, false, GridManager.GridFontSize.Normal, GridColumnID.LastName);

            // Enable cell selection
            gridStrips.SelectionMode = DataGridViewSelectionMode.CellSelect;
            // Editing starts as soon as a cell gets focus, so typing goes straight into the strip
            // or time cell.
            gridStrips.EditMode = DataGridViewEditMode.EditOnEnter;
            gridStrips.AllowUserToOrderColumns = false;

            // <PoolNum/Count> <StripNum> <Time>
            DataGridViewColumn poolNumCol = m_gridMgr.AddTextColumn(GridColumnID.PoolNumber, Strings.GridColumnHeader_PoolNum, Strings.GridColumnDesc_PoolNum);
            // This cell shows formatted text that joins the pool number and its competitor count,
            // so it is display-only and is never written back.
            m_gridMgr.SetColumnReadOnly(GridColumnID.PoolNumber, true);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolNumber);
            m_gridMgr.SetColumnSorter(GridColumnID.PoolNumber, new PoolNumColumnSorter());
            
            DataGridViewColumn stripNumCol = m_gridMgr.AddTextColumn(GridColumnID.PoolStripNum, Strings.GridColumnHeader_StripNum, Strings.GridColumnDesc_StripNum);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolStripNum);
            m_gridMgr.SetColumnSorter(GridColumnID.PoolStripNum, new StripNumColumnSorter());
            
            DataGridViewColumn timeCol = m_gridMgr.AddTextColumn(GridColumnID.PoolTime, Strings.GridColumnHeader_StripTime, Strings.GridColumnDesc_StripTime);
            m_gridMgr.SetColumnRequired(GridColumnID.PoolTime);
            m_gridMgr.SetColumnSorter(GridColumnID.PoolTime, new StripTimeColumnSorter());
            
            IEnumerable<IPool> poolCollection;
            // In setup mode the grid edits the layout's temporary pools rather than the committed
            // ones, so OK writes to whichever set was loaded here.
            if (pr.IsSetupMode)
            {
                poolCollection = pr.LayoutData.TempPools;
            }
            else
            {
                poolCollection = pr.Pools;
            }
            
            foreach (IPool pool in poolCollection)
            {
                DataGridViewRow row = m_gridMgr.CreateRow(pool);
                m_gridMgr.SetCellValue(row, GridColumnID.PoolNumber, string.Format(Strings.AssignPoolStripsForm_PoolNum, pool.PoolNum, pool.ActiveCompetitors.Count()));
                m_gridMgr.SetCellValue(row, GridColumnID.PoolStripNum, pool.StripNum);
                // A pool with no scheduled time shows an empty cell, which OK later turns back
                // into a null time.
                m_gridMgr.SetCellValue(row, GridColumnID.PoolTime, pool.ScheduledTime.HasValue ? pool.ScheduledTime.Value.ToShortTimeString() : string.Empty);

                gridStrips.Rows.Add(row);
            }

            // poolCollection is enumerated a second time here to count the pools for the label.
            lblPools.Text = string.Format(Strings.AssignPoolStripsForm_PoolCount, poolCollection.Count());

            // The weights 15:10:10 give the pool column about 15/35, or 43%, of the grid width.
            // The change handler is attached only after the rows exist, and duplicates are then
            // checked once for the initial highlights.
            poolNumCol.FillWeight = 15;
            poolNumCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            stripNumCol.FillWeight = 10;
            stripNumCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            timeCol.FillWeight = 10;
            timeCol.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            // event handlers
            gridStrips.CellValueChanged += new DataGridViewCellEventHandler(gridStrips_OnCellValueChanged);

            // highlight duplicates
            CheckForDuplicates();
        }

        #endregion

        #region Implementation

        /// <summary>
        /// Compares every row with each later row, so n rows take about n²/2 comparisons. The
        /// result is shown by row color and by which warning panels are visible.
        /// </summary>
        private void CheckForDuplicates()
        {
            // clear any highlights applied
            foreach (DataGridViewRow dgvr in gridStrips.Rows)
            {
                // All highlights are reset first, so a row that is no longer a duplicate loses its
                // color.
                dgvr.DefaultCellStyle.BackColor = SystemColors.Window;
            }

            bool duplicateFound = false;
            bool nullFound = false;

            for (int rc = 0; rc < gridStrips.Rows.Count; rc++)
            {
                string stripRow = m_gridMgr.GetCellValue<string>(gridStrips.Rows[rc], GridColumnID.PoolStripNum);
                // Times are normalized before comparing, so different typings of the same clock
                // time count as equal.
                string timeRow = ParseTime(m_gridMgr.GetCellValue<string>(gridStrips.Rows[rc], GridColumnID.PoolTime));

                // A blank strip raises the unassigned warning, and the row is not checked for
                // duplicates.
                if (String.IsNullOrEmpty(stripRow))
                {
                    nullFound = true;
                    continue;
                }

                // Rows marked to-be-determined are skipped, so any number of TBD pools never
                // counts as duplicates.
                if (String.Compare(stripRow, Strings.General_ToBeDetermined, StringComparison.CurrentCultureIgnoreCase) == 0)
                {
                    continue;
                }

                // find a row with same strip num and time
                for (int i = rc + 1; i < gridStrips.Rows.Count; i++)
                {
                    string stripToCompare = m_gridMgr.GetCellValue<string>(gridStrips.Rows[i], GridColumnID.PoolStripNum);
                    string timeToCompare = ParseTime(m_gridMgr.GetCellValue<string>(gridStrips.Rows[i], GridColumnID.PoolTime));

                    // A duplicate needs both the same strip and the same normalized time, so one
                    // strip reused in different flights is allowed. Two empty times count as
                    // equal.
                    if (!String.IsNullOrEmpty(stripToCompare) && String.Compare(stripRow, stripToCompare, StringComparison.CurrentCultureIgnoreCase) == 0
                        && String.Compare(timeRow, timeToCompare, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        // Both rows of the pair are colored, and a row in several pairs is simply
                        // colored again.
                        gridStrips.Rows[rc].DefaultCellStyle.BackColor = Color.LightSalmon;
                        gridStrips.Rows[i].DefaultCellStyle.BackColor = Color.LightSalmon;
                        duplicateFound = true;
                    }
                }
            }
            panelDuplicates.Visible = duplicateFound;
            panelUnassigned.Visible = nullFound;
        }

        private void gridStrips_OnCellValueChanged(object sender, DataGridViewCellEventArgs ea)
        {
            // The fixed index 2 relies on the column order set in the constructor, which users
            // cannot change because column reordering is turned off.
            if (ea.ColumnIndex == 2) // Row[0] is Pool number, Row[1] is Strip number, Row[2] is time.
            {
                var timeStr = gridStrips.Rows[ea.RowIndex].Cells[2].Value;
                string timeString = "";
                if (timeStr != null)
                {
                    timeString = timeStr.ToString();
                }
                // Writes the time back in normalized form. An entry that does not parse becomes
                // empty.
                gridStrips.Rows[ea.RowIndex].Cells[2].Value = ParseTime(timeString);
            }
            CheckForDuplicates();
        }


        private void txtStrips_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter in the strip box applies the strips. Marking the key handled stops it from
            // going on to the form.
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                butApplyStrips_Click(null, null);
            }
        }

        /// <summary>
        /// Shared Leave handler for all three flight boxes, which rewrites the text in normalized
        /// time form.
        /// </summary>
        private void FormatFlightTime(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }

            tb.Text = ParseTime(tb.Text);
        }

        private void butStripColors_Click(object sender, EventArgs e)
        {
            // Replaces the strip text with the localized preset list. It is applied only when the
            // user presses Apply.
            txtStrips.Text = Strings.General_StripColors;
        }

        /// <summary>
        /// Deals strips to rows in order and moves to the next flight each time the strip list runs
        /// out. Example: 5 strips and 12 pools give rows 0–4 strips 1–5 with flight 1, rows 5–9
        /// flight 2, and rows 10–11 flight 3. Rows 5–11 get strips only if the later-flights box is
        /// checked. Rows past 3 × 5 = 15 stay empty.
        /// </summary>
        private void butApplyStrips_Click(object sender, EventArgs ea)
        {
            string[] strTimes = new string[3];
            strTimes[0] = ParseTime(txtFlight1.Text);
            strTimes[1] = ParseTime(txtFlight2.Text);
            strTimes[2] = ParseTime(txtFlight3.Text);

            // clear out pool strip and time columns
            foreach (DataGridViewRow dgvr in gridStrips.Rows)
            {
                // Clearing first means rows beyond the available capacity, or left untouched after
                // a parse error, end up blank.
                m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolStripNum, string.Empty);
                m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolTime, string.Empty);
            }

            // parse the string into strip numbers
            string strips = txtStrips.Text.Trim();

            try
            {
                string[] stripNums = PoolStripNumParser.ParseStripNums(strips).ToArray();
                int flight1Count = stripNums.Length;
                int rc = gridStrips.Rows.Count;
                int flightRow = 0;
                int stripIndex = 0;

                // The loop stops after the third flight even if rows remain.
                for (int i = 0; i < rc && flightRow < strTimes.Length; i++)
                {
                    // if this is the first flight or if flight assignments are cumulative, assign the strip numbers
                    if (flightRow == 0 || chkAssignLaterFlights.Checked)
                    {
                        m_gridMgr.SetCellValue(gridStrips.Rows[i], GridColumnID.PoolStripNum, stripIndex < flight1Count ? stripNums[stripIndex] : string.Empty);
                    }

                    // assign the time and move on
                    m_gridMgr.SetCellValue(gridStrips.Rows[i], GridColumnID.PoolTime, strTimes[flightRow]);
                    stripIndex++;

                    // If no strips parse, flight1Count is 0, so stripIndex never wraps. Every row
                    // then gets the first flight's time and an empty strip.
                    if (stripIndex == flight1Count)
                    {
                        flightRow++;
                        stripIndex = 0;
                    }
                }
            }
            catch (FTException fte)
            {
                // Known parse errors are shown to the user. Any other exception is only logged,
                // and the grid keeps the blanks set above.
                UIUtil.ShowError(fte, "AssignPoolStripsForm");
            }
            catch (Exception ex)
            {
                string msg = String.Format("Error parsing strip string '{0}'", strips);
                s_log.Error(msg, ex);
            }

            // highlight duplicates
            CheckForDuplicates();
        }

        /// <summary>
        /// Fills only blank or whitespace strip cells with the localized to-be-determined text.
        /// Strips that are already assigned are kept.
        /// </summary>
        private void butSetTbd_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgvr in gridStrips.Rows)
            {
                string stripNum = m_gridMgr.GetCellValue<string>(dgvr, GridColumnID.PoolStripNum);
                if (stripNum == null || stripNum.Trim().Length == 0)
                {
                    m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolStripNum, Strings.General_ToBeDetermined);
                }
            }
        }

        /// <summary>
        /// Clears only cells whose text matches the to-be-determined text, ignoring case. Real
        /// strip numbers are left alone.
        /// </summary>
        private void butClearTbd_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < gridStrips.Rows.Count; i++)
            {
                DataGridViewRow dgvr = gridStrips.Rows[i];

                string stripNum = m_gridMgr.GetCellValue<string>(dgvr, GridColumnID.PoolStripNum);
                if (stripNum != null)
                {
                    if (String.Compare(stripNum, Strings.General_ToBeDetermined, StringComparison.CurrentCultureIgnoreCase) == 0)
                    {
                        m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolStripNum, string.Empty);
                    }
                }
            }
        }

        /// <summary>
        /// Blanks both the strip and the time of every row, then refreshes the warnings so no stale
        /// highlight remains.
        /// </summary>
        private void butClearAll_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgvr in gridStrips.Rows)
            {
                m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolStripNum, string.Empty);
                m_gridMgr.SetCellValue(dgvr, GridColumnID.PoolTime, string.Empty);
            }

            // reset highlights
            CheckForDuplicates();
        }

        private void butPrint_Click(object sender, EventArgs e)
        {
            // The report header is built from the round's parent event, and the grid contents are
            // printed under it.
            ReportHeader rh = Report.GetEventReportHeader(Strings.AssignPoolStripsForm_Pool_Strip_Assignments, null, m_round.ParentEvent);
            m_gridMgr.Print(rh, 1);
        }

        /// <summary>
        /// Copies each row onto the pool stored in the row's Tag. A null strip cell leaves the
        /// pool's strip unchanged. A non-null time that is empty or does not parse clears the
        /// scheduled time. A time-only string that parses gets today's date.
        /// </summary>
        private void butOk_Click(object sender, EventArgs e)
        {
            foreach (DataGridViewRow dgvr in gridStrips.Rows)
            {
                IPool pool = (IPool)dgvr.Tag;

                string stripNum = m_gridMgr.GetCellValue<string>(dgvr, GridColumnID.PoolStripNum);
                if (stripNum != null)
                {
                    pool.StripNum = stripNum;
                }

                string time = m_gridMgr.GetCellValue<string>(dgvr, GridColumnID.PoolTime);
                if (time != null)
                {
                    DateTime scheduledTime;

                    if (DateTime.TryParse(time, out scheduledTime))
                    {
                        pool.ScheduledTime = scheduledTime;
                    }
                    else
                    {
                        pool.ScheduledTime = null;
                    }
                }
            }

            // Setting DialogResult closes a modal dialog and reports OK. Cancel leaves the pools
            // untouched.
            DialogResult = DialogResult.OK;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the culture's short-time text for any string DateTime can parse, for example "
        /// 14:30 " to the local form of 14:30. It returns an empty string for null, blank or
        /// unparsable input, so the result is never null.
        /// </summary>
        private string ParseTime(string str)
        {
            if (!string.IsNullOrEmpty(str))
            {
                DateTime dt;
                if (DateTime.TryParse(str.Trim(), out dt))
                {
                    return dt.ToShortTimeString();
                }
            }

            return string.Empty;
        }
        #endregion

        #region Dispose

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AssignPoolStripsForm));
            this.gridStrips = new System.Windows.Forms.DataGridView();
            this.butOk = new System.Windows.Forms.Button();
            this.butCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.txtStrips = new System.Windows.Forms.TextBox();
            this.butApplyStrips = new System.Windows.Forms.Button();
            this.butSetTbd = new System.Windows.Forms.Button();
            this.butClearTbd = new System.Windows.Forms.Button();
            this.butClearAll = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.bmpDuplicate = new System.Windows.Forms.PictureBox();
            this.butPrint = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFlight1 = new System.Windows.Forms.TextBox();
            this.txtFlight2 = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtFlight3 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.chkAssignLaterFlights = new System.Windows.Forms.CheckBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label7 = new System.Windows.Forms.Label();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.panelDuplicates = new System.Windows.Forms.Panel();
            this.panelUnassigned = new System.Windows.Forms.Panel();
            this.lblPools = new System.Windows.Forms.Label();
            this.butStripColors = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.gridStrips)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmpDuplicate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelDuplicates.SuspendLayout();
            this.panelUnassigned.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridStrips
            // 
            resources.ApplyResources(this.gridStrips, "gridStrips");
            this.gridStrips.Name = "gridStrips";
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
            // txtStrips
            // 
            resources.ApplyResources(this.txtStrips, "txtStrips");
            this.txtStrips.Name = "txtStrips";
            this.txtStrips.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtStrips_KeyPress);
            // 
            // butApplyStrips
            // 
            resources.ApplyResources(this.butApplyStrips, "butApplyStrips");
            this.butApplyStrips.BackColor = System.Drawing.Color.LightGreen;
            this.butApplyStrips.Name = "butApplyStrips";
            this.butApplyStrips.UseVisualStyleBackColor = false;
            this.butApplyStrips.Click += new System.EventHandler(this.butApplyStrips_Click);
            // 
            // butSetTbd
            // 
            resources.ApplyResources(this.butSetTbd, "butSetTbd");
            this.butSetTbd.Name = "butSetTbd";
            this.butSetTbd.UseVisualStyleBackColor = true;
            this.butSetTbd.Click += new System.EventHandler(this.butSetTbd_Click);
            // 
            // butClearTbd
            // 
            resources.ApplyResources(this.butClearTbd, "butClearTbd");
            this.butClearTbd.Name = "butClearTbd";
            this.butClearTbd.UseVisualStyleBackColor = true;
            this.butClearTbd.Click += new System.EventHandler(this.butClearTbd_Click);
            // 
            // butClearAll
            // 
            resources.ApplyResources(this.butClearAll, "butClearAll");
            this.butClearAll.Name = "butClearAll";
            this.butClearAll.UseVisualStyleBackColor = true;
            this.butClearAll.Click += new System.EventHandler(this.butClearAll_Click);
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.ForeColor = System.Drawing.Color.Red;
            this.label8.Name = "label8";
            // 
            // bmpDuplicate
            // 
            resources.ApplyResources(this.bmpDuplicate, "bmpDuplicate");
            this.bmpDuplicate.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.bmpDuplicate.Name = "bmpDuplicate";
            this.bmpDuplicate.TabStop = false;
            // 
            // butPrint
            // 
            resources.ApplyResources(this.butPrint, "butPrint");
            this.butPrint.Name = "butPrint";
            this.butPrint.UseVisualStyleBackColor = true;
            this.butPrint.Click += new System.EventHandler(this.butPrint_Click);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // txtFlight1
            // 
            resources.ApplyResources(this.txtFlight1, "txtFlight1");
            this.txtFlight1.Name = "txtFlight1";
            this.txtFlight1.Leave += new System.EventHandler(this.FormatFlightTime);
            // 
            // txtFlight2
            // 
            resources.ApplyResources(this.txtFlight2, "txtFlight2");
            this.txtFlight2.Name = "txtFlight2";
            this.txtFlight2.Leave += new System.EventHandler(this.FormatFlightTime);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // txtFlight3
            // 
            resources.ApplyResources(this.txtFlight3, "txtFlight3");
            this.txtFlight3.Name = "txtFlight3";
            this.txtFlight3.Leave += new System.EventHandler(this.FormatFlightTime);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // chkAssignLaterFlights
            // 
            resources.ApplyResources(this.chkAssignLaterFlights, "chkAssignLaterFlights");
            this.chkAssignLaterFlights.Name = "chkAssignLaterFlights";
            this.chkAssignLaterFlights.UseVisualStyleBackColor = true;
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Image = global::ValneTix.UI.Properties.Graphics.Warning;
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.ForeColor = System.Drawing.Color.Red;
            this.label7.Name = "label7";
            // 
            // flowLayoutPanel1
            // 
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Controls.Add(this.panelDuplicates);
            this.flowLayoutPanel1.Controls.Add(this.panelUnassigned);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // panelDuplicates
            // 
            resources.ApplyResources(this.panelDuplicates, "panelDuplicates");
            this.panelDuplicates.Controls.Add(this.bmpDuplicate);
            this.panelDuplicates.Controls.Add(this.label7);
            this.panelDuplicates.Name = "panelDuplicates";
            // 
            // panelUnassigned
            // 
            resources.ApplyResources(this.panelUnassigned, "panelUnassigned");
            this.panelUnassigned.Controls.Add(this.pictureBox1);
            this.panelUnassigned.Controls.Add(this.label8);
            this.panelUnassigned.Name = "panelUnassigned";
            // 
            // lblPools
            // 
            resources.ApplyResources(this.lblPools, "lblPools");
            this.lblPools.Name = "lblPools";
            // 
            // butStripColors
            // 
            resources.ApplyResources(this.butStripColors, "butStripColors");
            this.butStripColors.Image = global::ValneTix.UI.Properties.Graphics.StripColors;
            this.butStripColors.Name = "butStripColors";
            this.butStripColors.UseVisualStyleBackColor = true;
            this.butStripColors.Click += new System.EventHandler(this.butStripColors_Click);
            // 
            // AssignPoolStripsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ControlBox = false;
            this.Controls.Add(this.butStripColors);
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.chkAssignLaterFlights);
            this.Controls.Add(this.txtFlight3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.txtFlight2);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.txtFlight1);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.butPrint);
            this.Controls.Add(this.butClearAll);
            this.Controls.Add(this.butClearTbd);
            this.Controls.Add(this.butSetTbd);
            this.Controls.Add(this.butApplyStrips);
            this.Controls.Add(this.lblPools);
            this.Controls.Add(this.txtStrips);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.butCancel);
            this.Controls.Add(this.butOk);
            this.Controls.Add(this.gridStrips);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "AssignPoolStripsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.gridStrips)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bmpDuplicate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.panelDuplicates.ResumeLayout(false);
            this.panelDuplicates.PerformLayout();
            this.panelUnassigned.ResumeLayout(false);
            this.panelUnassigned.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        #region Private Data Members

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The round whose pools are edited. It is also used for the print header.
        /// </summary>
        private PoolRound m_round;
        /// <summary>
        /// Owns the column IDs, cell access and printing for gridStrips. It is created and set up
        /// in the constructor.
        /// </summary>
        private GridManager m_gridMgr;
        private DataGridView gridStrips;
        private Button butOk;
        private Button butCancel;
        private Label label1;
        private TextBox txtStrips;
        private Button butApplyStrips;
        private Button butSetTbd;
        private Button butClearTbd;
        private Button butClearAll;
        private Label label8;
        private PictureBox bmpDuplicate;
        private Button butPrint;
        private Label label3;
        private TextBox txtFlight1;
        private TextBox txtFlight2;
        private Label label4;
        private TextBox txtFlight3;
        private Label label5;
        private CheckBox chkAssignLaterFlights;
        private Label label6;
        private PictureBox pictureBox1;
        private Label label7;
        private FlowLayoutPanel flowLayoutPanel1;
        private Panel panelDuplicates;
        private Panel panelUnassigned;
        private Label lblPools;
        private Button butStripColors;

        #endregion

    }
}
