/*
 * Renders the tournament's referee strip assignments. Each assignment from the service is copied
 * into a RefStripAssignmentViewModel, with its event turned into a display name by
 * EventNameBuilder. The resulting list is then serialized and transformed with
 * RefStripAssignments.xslt. It returns null when the service returns no list.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Xml;

namespace NorroRel.Rendering
{
    /// <summary>
    /// A flat row for one assignment, in which the event is carried as a built name string rather
    /// than an event object; StartTime may be null.
    /// </summary>
    public class RefStripAssignmentViewModel
    {
        public string RefName;
        public string EventName;
        public string StripNum;
        public DateTime? StartTime;
        public int PoolNum;
        public string TableName;
        public string Comp1Name;
        public string Comp2Name;
        public bool Video;
        public bool Assist;
    }

    class RefStripAssignmentsRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            var assignmentsList = ServiceClient.GetRefereeStrips(f.TournamentID);
            if (assignmentsList == null)
                return null;

            // Assignments are copied one to one in the order the service returns them, with no
            // filtering or sorting, so an empty source still renders an empty list.
            var modifiedList = new List<RefStripAssignmentViewModel>();
            foreach (var i in assignmentsList)
            {
                var viewModel = new RefStripAssignmentViewModel();
                viewModel.RefName = i.RefName;
                viewModel.EventName = EventNameBuilder.BuildEventName(i.Event);
                viewModel.StripNum = i.StripNum;
                viewModel.StartTime = i.StartTime;
                viewModel.PoolNum = i.PoolNum;
                viewModel.TableName = i.TableName;
                viewModel.Comp1Name = i.Comp1Name;
                viewModel.Comp2Name = i.Comp2Name;
                viewModel.Video = i.Video;
                viewModel.Assist = i.Assist;
                modifiedList.Add(viewModel);
            }

            using XmlReader reader = GetSerializedXml(modifiedList);

            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
            };

            return TransformXml(reader, "RefStripAssignments.xslt", transformParams, cfm.Language);
        }
    }
}
