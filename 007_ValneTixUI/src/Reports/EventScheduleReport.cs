using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Reports
{
    /// <summary>
    /// The schedule of a tournament's events in start order, with the round each event is in and
    /// whether (and when) it has finished.
    /// </summary>
    internal class EventScheduleReport : TabularReport
    {
        public EventScheduleReport(Tournament t)
            : base(Strings.EventScheduleReport_Title, null, t)
        {
            AddStringColumn(Strings.EventScheduleReport_Time);
            AddStringColumn(Strings.EventScheduleReport_Event);
            AddStringColumn(Strings.EventScheduleReport_FencingRound);
            AddStringColumn(Strings.EventScheduleReport_Status);

            foreach (FencingEvent ev in t.Events.OrderBy(e => e.DateAndTime))
            {
                string status = "";
                if (ev.IsFinished)
                    status = Strings.EventScheduleReport_Finished + (ev.FinishTime.HasValue ? " " + ev.FinishTime.Value.ToShortTimeString() : "");
                AddRowData(EventDateBuilder.BuildShortDate(ev, true), EventNameBuilder.Build(ev), RoundNameBuilder.Build(ev.CurrentRound), status);
            }
        }
    }
}
