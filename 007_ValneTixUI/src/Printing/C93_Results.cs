/*
 * Lists an event's medallists. It filters the final results to visible places 1 to 3 and adds one
 * row for each, with medal, place, name and country. A blank row and a bold count of the
 * tournament's finished events follow. PrintPageContent draws the header and rows above the
 * legend.
 */
using System.Drawing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// ORIS C93: the medallists of a finished event, place by place, with their country.
    /// </summary>
    internal class C93_Results : ORISTabularPrintDocument
    {
        public C93_Results(FencingEvent ev)
            : base(Strings.C93_MedallistsByEvent, "C93", RSCBuilder.Build(ev, ODFPhase.Medals), "1.0",
                   ev.ParentTournament, ev, null, kColWidths)
        {
        }

        protected override void GenerateReportData()
        {
            ClearRows();
            // Every visible result placed 1 to 3 gets a row, so two bronze medallists both appear.
            // Hidden results and places of zero or below are left out.
            foreach (FinalResult fr in m_event.GetFinalResults(GenderMix.Mixed).Where(r => !r.Hide && r.FinalPlace.Value > 0 && r.FinalPlace.Value <= 3))
            {
                // Anything past the first two checks is bronze, which under this filter can only
                // be place 3.
                string medal = fr.FinalPlace.Value == 1 ? Strings.General_Gold : fr.FinalPlace.Value == 2 ? Strings.General_Silver : Strings.General_Bronze;
                string country = fr.Country == null ? "" : fr.Country.Abbreviation + " - " + fr.Country.Name;
                AddRow(new ORISTableRowData { ColumnData = new[] { medal.ToUpper(), fr.FinalPlace.ToString(), NameBuilder.BuildName(fr.Competitor, true), country } });
            }
            AddRow(new ORISTableRowData { ColumnData = new[] { "", "", "", "" } });
            // Counts every finished event in the parent tournament, not only this event.
            AddRow(new ORISTableRowData { Bold = true, ColumnData = new[] { "", "", Strings.C93_AfterEvents + " " + m_event.ParentTournament.Events.Count(e => e.IsFinished), "" } });
        }

        protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum)
        {
            float y = RenderTitle(gfx, bounds);
            y = DrawTableHeader(gfx, bounds.Left, y, bounds.Width, 2,
                new[] { Strings.General_Medal, Strings.General_Place, Strings.General_Name, GetCountryOrCountryRegion() });
            return DrawTableRows(gfx, bounds.Left + 2f, y + 4f, bounds.Bottom - GetLegendHeight());
        }

        private static readonly float[] kColWidths = { 100f, 60f, 300f, 240f };
    }
}
