using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The pool results so far, in overall order, each with its chance of promotion.
    /// </summary>
    internal class TempPoolResultsForm : Form, ILocalizable
    {
        private ListView lvResults;
        private Button butClose;

        /// <summary>
        /// Rows appear in the order the results arrive; this form does no sorting of its own.
        /// </summary>
        public TempPoolResultsForm(FencingEvent ev, IEnumerable<TemporaryPoolResult> results)
        {
            InitializeComponent();
            FontFixer.FixFonts(this);
            Text = Strings.TempPoolResultsForm_Temporary_Pool_Results + " - " + EventNameBuilder.Build(ev);

            foreach (TemporaryPoolResult r in results)
            {
                string prediction;
                Color color;
                switch (r.Prediction)
                {
                case PromotionPrediction.CertainPromotion: prediction = Strings.TempPoolResultsForm_Certain_promotion; color = Color.DarkGreen; break;
                case PromotionPrediction.LikelyPromotion: prediction = Strings.TempPoolResultsForm_Likely_promotion; color = Color.Green; break;
                case PromotionPrediction.PossiblePromotion: prediction = Strings.TempPoolResultsForm_Possible_promotion; color = Color.Black; break;
                case PromotionPrediction.PossibleElimination: prediction = Strings.TempPoolResultsForm_Possible_elimination; color = Color.DarkOrange; break;
                // Any prediction not matched above, including likely elimination, is shown in red.
                default: prediction = Strings.TempPoolResultsForm_Likely_elimination; color = Color.Red; break;
                }
                // The values must follow the order of the columns added in InitializeComponent.
                // Pool is blank when the competitor has no pool. The percentage is blank for
                // invalid results and otherwise has three decimals, e.g. 0.667.
                var item = new ListViewItem(new[] {
                    r.OverallPlace,
                    NameBuilder.BuildName(r.Competitor, true),
                    r.Pool == null ? "" : r.Pool.PoolNum.ToString(),
                    r.Valid ? r.WinPercentage.ToString("0.000") : "",
                    r.Indicator.ToString(),
                    r.TouchesScored.ToString(),
                    prediction }) { ForeColor = color };
                lvResults.Items.Add(item);
            }
        }

        private void InitializeComponent()
        {
            lvResults = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, GridLines = true };
            lvResults.Columns.Add(Strings.General_Place, 50);
            lvResults.Columns.Add(Strings.General_Name, 220);
            lvResults.Columns.Add(Strings.General_Pool, 50);
            lvResults.Columns.Add("V/M", 60);
            lvResults.Columns.Add("Ind", 50);
            lvResults.Columns.Add(Strings.General_TouchesScored, 50);
            lvResults.Columns.Add(Strings.General_Status, 150);
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
            butClose = new Button { Text = Strings.Button_Close, DialogResult = DialogResult.Cancel };
            buttons.Controls.Add(butClose);

            SuspendLayout();
            Controls.Add(lvResults);
            Controls.Add(buttons);
            CancelButton = butClose;
            ClientSize = new Size(660, 520);
            StartPosition = FormStartPosition.CenterParent;
            Name = "TempPoolResultsForm";
            ResumeLayout(false);
        }
    }
}
