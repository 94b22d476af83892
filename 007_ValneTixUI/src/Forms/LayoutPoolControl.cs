using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using ValneTix.Presenters;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// One pool while pools are laid out: its strip, time, referees and competitors, with the
    /// warnings of the layout check. Edits are passed on through the events; a competitor is moved
    /// to another pool from the list's menu.
    /// </summary>
    internal class LayoutPoolControl : UserControl
    {
        public delegate void StripChangedFunc(int poolNum, string strip);
        public delegate void TimeChangedFunc(int poolNum, string time);
        public delegate void TeamOrderChangedFunc(int poolNum, bool bUseTeamOrder);
        public delegate bool MoveCompetitorFunc(long compID, int srcPoolNum, int destPoolNum, int destPos);
        public delegate void ChangeRefereeFunc(int refNum, int poolNum, long refID);

        public event StripChangedFunc OnStripChanged;
        public event TimeChangedFunc OnTimeChanged;
        public event TeamOrderChangedFunc OnTeamOrderChanged;
        public event MoveCompetitorFunc OnMoveCompetitor;
        public event ChangeRefereeFunc OnChangeReferee;

        private readonly Label lblTitle = new Label();
        private readonly TextBox txtStrip = new TextBox();
        private readonly TextBox txtTime = new TextBox();
        private readonly CheckBox chkTeamOrder = new CheckBox();
        private readonly ComboBox cbRef1 = new ComboBox();
        private readonly ComboBox cbRef2 = new ComboBox();
        private readonly ListView lvComps = new ListView();
        private readonly Label lblWarnings = new Label();

        private LayoutPoolViewModel m_vm;
        private IEnumerable<LayoutPoolControl> m_allPools;
        private bool m_bUpdating;

        public LayoutPoolControl()
        {
            Size = new Size(330, 300);
            BorderStyle = BorderStyle.FixedSingle;

            lblTitle.Location = new Point(4, 4);
            lblTitle.Size = new Size(320, 18);
            lblTitle.Font = new Font(Font, FontStyle.Bold);

            Label lblStrip = new Label { Text = Strings.General_Strip, Location = new Point(4, 28), Size = new Size(50, 18) };
            txtStrip.Location = new Point(56, 26);
            txtStrip.Size = new Size(60, 20);
            txtStrip.Leave += (s, e) => { if (!m_bUpdating && txtStrip.Text != m_vm.StripNum) OnStripChanged?.Invoke(PoolNum, txtStrip.Text); };
            Label lblTime = new Label { Text = Strings.General_Time, Location = new Point(124, 28), Size = new Size(50, 18) };
            txtTime.Location = new Point(176, 26);
            txtTime.Size = new Size(70, 20);
            txtTime.Leave += (s, e) => { if (!m_bUpdating && txtTime.Text != m_vm.Time) OnTimeChanged?.Invoke(PoolNum, txtTime.Text); };
            chkTeamOrder.Location = new Point(254, 26);
            chkTeamOrder.Size = new Size(72, 20);
            chkTeamOrder.Text = "Team";
            chkTeamOrder.CheckedChanged += (s, e) => { if (!m_bUpdating) OnTeamOrderChanged?.Invoke(PoolNum, chkTeamOrder.Checked); };

            Label lblRef = new Label { Text = Strings.General_Referee, Location = new Point(4, 54), Size = new Size(60, 18) };
            cbRef1.Location = new Point(66, 52);
            cbRef1.Size = new Size(126, 21);
            cbRef2.Location = new Point(196, 52);
            cbRef2.Size = new Size(126, 21);
            foreach (ComboBox cb in new[] { cbRef1, cbRef2 })
            {
                cb.DropDownStyle = ComboBoxStyle.DropDownList;
                cb.SelectedIndexChanged += cbRef_SelectedIndexChanged;
            }

            lvComps.Location = new Point(4, 78);
            lvComps.Size = new Size(320, 150);
            lvComps.View = View.Details;
            lvComps.FullRowSelect = true;
            lvComps.MultiSelect = false;
            lvComps.HeaderStyle = ColumnHeaderStyle.None;
            lvComps.Columns.Add("", 34);
            lvComps.Columns.Add("", 150);
            lvComps.Columns.Add("", 130);
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(Strings.LayoutMoveToPoolForm_MoveTo.Replace("{0}", "").Trim(), null, (s, e) => MoveSelectedCompetitor());
            lvComps.ContextMenuStrip = menu;
            lvComps.DoubleClick += (s, e) => MoveSelectedCompetitor();

            lblWarnings.Location = new Point(4, 232);
            lblWarnings.Size = new Size(320, 64);
            lblWarnings.ForeColor = Color.Red;

            Controls.AddRange(new Control[] { lblTitle, lblStrip, txtStrip, lblTime, txtTime, chkTeamOrder, lblRef, cbRef1, cbRef2, lvComps, lblWarnings });
        }

        public int PoolNum
        {
            get { return m_vm == null ? 0 : m_vm.PoolNum; }
        }

        public int NumCompetitors
        {
            get { return m_vm == null ? 0 : m_vm.CurPoolSize; }
        }

        /// <summary>
        /// Shows a pool; allPools are the controls of every pool of the round, for moving
        /// competitors between them.
        /// </summary>
        public void SetViewModel(LayoutPoolViewModel vm, IEnumerable<LayoutPoolControl> allPools)
        {
            m_vm = vm;
            m_allPools = allPools;
            m_bUpdating = true;

            lblTitle.Text = string.Format(Strings.General_PoolNum, vm.PoolNum) + "   " +
                            string.Format(Strings.LayoutPoolControl_PoolSize, vm.CurPoolSize) + "   " +
                            string.Format(Strings.LayoutPoolControl_PoolStrength, vm.PoolStrength);
            txtStrip.Text = vm.StripNum;
            txtTime.Text = vm.Time;
            chkTeamOrder.Checked = vm.UseTeamOrder;

            FillReferees(cbRef1, vm.Referee1);
            FillReferees(cbRef2, vm.Referee2);

            lvComps.Items.Clear();
            foreach (LayoutPoolCompetitorViewModel c in vm.GetCompetitors(true))
            {
                ListViewItem item = new ListViewItem(c.Seed);
                item.SubItems.Add(c.Name + (string.IsNullOrEmpty(c.Protected) ? "" : " " + c.Protected));
                item.SubItems.Add(string.Join(" / ", new[] { c.Club?.ToString(), c.Division?.ToString(), c.Country?.ToString() }.Where(s => !string.IsNullOrEmpty(s))));
                item.Tag = c;
                lvComps.Items.Add(item);
            }

            lblWarnings.Text = string.Join("\n", GetWarnings(vm));
            m_bUpdating = false;
        }

        private static IEnumerable<string> GetWarnings(LayoutPoolViewModel vm)
        {
            if (vm.PoolIsTooSmall)
                yield return Strings.LayoutPoolControl_PoolTooSmall;
            if (vm.PoolIsTooLarge)
                yield return Strings.LayoutPoolControl_PoolTooLarge;
            foreach (var kv in vm.ClubsOverMax)
                yield return string.Format(Strings.LayoutPoolControl_ClubOver, kv.Key, kv.Value);
            foreach (var kv in vm.DivsOverMax)
                yield return string.Format(Strings.LayoutPoolControl_DivisionOver, kv.Key, kv.Value);
            foreach (var kv in vm.CountriesOverMax)
                yield return string.Format(Strings.LayoutPoolControl_CountryOver, kv.Key, kv.Value);
            foreach (var kv in vm.ClubsUnderMin)
                yield return string.Format(Strings.LayoutPoolControl_ClubUnder, kv.Key, kv.Value);
            foreach (var kv in vm.DivsUnderMin)
                yield return string.Format(Strings.LayoutPoolControl_DivisionUnder, kv.Key, kv.Value);
            foreach (var kv in vm.CountriesUnderMin)
                yield return string.Format(Strings.LayoutPoolControl_CountryUnder, kv.Key, kv.Value);
            foreach (string name in vm.NameConflicts)
                yield return string.Format(Strings.LayoutPoolControl_PossibleNameConflict, name);
            foreach (var a in vm.RefClubs)
                yield return string.Format(Strings.LayoutPoolControl_RefereeClubConflict, a);
            foreach (var a in vm.RefDivisions)
                yield return string.Format(Strings.LayoutPoolControl_RefereeDivisionConflict, a);
            foreach (var a in vm.RefCountries)
                yield return string.Format(Strings.LayoutPoolControl_RefereeCountryConflict, a);
        }

        private void FillReferees(ComboBox cb, RefereeViewModel sel)
        {
            cb.Items.Clear();
            cb.Items.Add(new ItemInList<long>(0, ""));
            foreach (RefereeViewModel r in m_vm.RoundReferees)
            {
                int idx = cb.Items.Add(new ItemInList<long>(r.ID, r.Name));
                if (sel != null && sel.ID == r.ID)
                    cb.SelectedIndex = idx;
            }
            if (sel == null)
                cb.SelectedIndex = 0;
        }

        private void cbRef_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bUpdating)
                return;
            ComboBox cb = (ComboBox)sender;
            OnChangeReferee?.Invoke(cb == cbRef1 ? 1 : 2, PoolNum, ((ItemInList<long>)cb.SelectedItem).Value);
        }

        private void MoveSelectedCompetitor()
        {
            if (lvComps.SelectedItems.Count != 1 || OnMoveCompetitor == null)
                return;

            LayoutPoolCompetitorViewModel comp = (LayoutPoolCompetitorViewModel)lvComps.SelectedItems[0].Tag;
            using (LayoutMoveToPoolForm f = new LayoutMoveToPoolForm(m_allPools, this, comp))
            {
                if (f.ShowDialog(this) == DialogResult.OK)
                    OnMoveCompetitor(comp.ID, PoolNum, f.DestPoolNum, int.MaxValue);
            }
        }
    }
}
