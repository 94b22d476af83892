using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Assigns strips and start times to the bouts of elimination tables. Each table gets a list
    /// of strips, the parts it is split in, a first start time and the minutes between bouts on a
    /// strip; its bouts take the strips in turn (cycling by strip) or fill one strip after the
    /// other (cycling by time). Written to the tables and bouts only on OK.
    /// </summary>
    internal class AssignElimStripsForm : Form, ILocalizable
    {
        private readonly List<ITreeTable> m_tables = new List<ITreeTable>();
        private readonly DateTime m_day;

        protected DataGridView grid;
        protected FlowLayoutPanel buttonPanel;
        private Button butOk;
        private Button butCancel;

        public AssignElimStripsForm(EliminationRound er)
            : this(er.ParentEvent, er.Trees.Cast<IEliminationTree>())
        {
        }

        protected AssignElimStripsForm(FencingEvent ev, IEnumerable<IEliminationTree> trees)
        {
            m_day = ev.DateAndTime.Date;
            InitializeComponent();
            FontFixer.FixFonts(this);
            Text = Strings.AssignElimStripsForm_StripNum + " - " + EventNameBuilder.Build(ev);

            foreach (IEliminationTree tree in trees)
            {
                foreach (ITreeTable table in tree.ITables.Where(t => !t.AllBoutsFenced && !t.AllBoutsHaveByes))
                {
                    m_tables.Add(table);
                    string name = string.Format(Strings.DEView_TableOf, table.TableSize);
                    if (trees.Count() > 1)
                        name = (tree.TreeNum + 1) + ": " + name;
                    string parts = new[] { 1, 2, 4, 8, 16 }.Contains(table.NumParts) ? table.NumParts.ToString() : "1";
                    grid.Rows.Add(name, parts, table.BoutStrips ?? "",
                        table.StartTime.HasValue ? table.StartTime.Value.ToString("HH:mm") : "", table.BoutDelayMins.ToString(), table.CycleByStrip);
                }
            }
        }

        private void butOk_Click(object sender, EventArgs e)
        {
            grid.EndEdit();
            for (int i = 0; i < m_tables.Count; i++)
            {
                DataGridViewRow row = grid.Rows[i];
                int parts, delay;
                int.TryParse(Convert.ToString(row.Cells[1].Value), out parts);
                int.TryParse(Convert.ToString(row.Cells[4].Value), out delay);
                DateTime time;
                DateTime? start = DateTime.TryParseExact(Convert.ToString(row.Cells[3].Value), "H:mm", CultureInfo.InvariantCulture, DateTimeStyles.None, out time)
                    ? m_day.Add(time.TimeOfDay) : (DateTime?)null;
                Assign(m_tables[i], Math.Max(1, parts), Convert.ToString(row.Cells[2].Value).Trim(), start, Math.Max(0, delay), (bool)row.Cells[5].Value);
            }
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Stores the settings on the table and gives its bouts still to fence their strip, start
        /// time and part.
        /// </summary>
        private static void Assign(ITreeTable table, int parts, string strips, DateTime? start, int delay, bool bCycleByStrip)
        {
            table.NumParts = parts;
            table.NumPartsByBout = parts;
            table.BoutStrips = strips;
            table.StartTime = start;
            table.BoutDelayMins = delay;
            table.CycleByStrip = bCycleByStrip;

            List<string> stripNums = PoolStripNumParser.ParseStripNums(strips).ToList();
            List<IEliminationBout> bouts = table.IBouts.ToList();
            int boutsPerStrip = stripNums.Count == 0 ? 1 : (bouts.Count + stripNums.Count - 1) / stripNums.Count;
            for (int i = 0; i < bouts.Count; i++)
            {
                IEliminationBout bout = bouts[i];
                bout.PartNum = i * parts / Math.Max(1, bouts.Count) + 1;
                if (bout.Completed || bout.TopBye || bout.BottomBye)
                    continue;
                if (stripNums.Count == 0)
                {
                    bout.StripNum = null;
                    bout.StartTime = null;
                    continue;
                }
                int stripIdx = bCycleByStrip ? i % stripNums.Count : Math.Min(i / boutsPerStrip, stripNums.Count - 1);
                int turn = bCycleByStrip ? i / stripNums.Count : i % boutsPerStrip;
                bout.StripNum = stripNums[stripIdx];
                bout.StartTime = start.HasValue ? start.Value.AddMinutes(turn * delay) : (DateTime?)null;
            }
        }

        private void InitializeComponent()
        {
            grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false, AllowUserToDeleteRows = false, RowHeadersVisible = false,
                AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill };
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Strings.General_Table, ReadOnly = true });
            var colParts = new DataGridViewComboBoxColumn { HeaderText = Strings.AssignElimStripsForm_PartNum };
            colParts.Items.AddRange("1", "2", "4", "8", "16");
            grid.Columns.Add(colParts);
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Strings.AssignElimStripsForm_StripNum, FillWeight = 200 });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = Strings.General_Time + " (HH:mm)" });
            grid.Columns.Add(new DataGridViewTextBoxColumn { HeaderText = "Minutes between bouts" });
            grid.Columns.Add(new DataGridViewCheckBoxColumn { HeaderText = "Cycle by strip" });

            buttonPanel = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            butCancel = new Button { Text = Strings.Button_Cancel, DialogResult = DialogResult.Cancel };
            butOk = new Button { Text = Strings.Button_OK };
            butOk.Click += new EventHandler(butOk_Click);
            buttonPanel.Controls.Add(butCancel);
            buttonPanel.Controls.Add(butOk);

            SuspendLayout();
            Controls.Add(grid);
            Controls.Add(buttonPanel);
            CancelButton = butCancel;
            ClientSize = new System.Drawing.Size(680, 360);
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            Name = "AssignElimStripsForm";
            ResumeLayout(false);
        }
    }
}
