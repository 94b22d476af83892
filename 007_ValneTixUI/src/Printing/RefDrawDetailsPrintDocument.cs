/*
 * Builds the text lines of an event's referee draw record and passes them, under an event report
 * header, to the string list print document, which does the paging. BuildLines walks each
 * elimination round's draw actions in order. For each draw it writes a heading, the referees
 * provided, and each group's referees and bouts. It then writes a table, in bout order, that sets
 * the computer-drawn referees against the ones now on the bout, and ends the draw with a blank
 * line.
 */
using System.Collections.Generic;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using ValneTix.UI.Reports;

namespace ValneTix.UI.Printing
{
    /// <summary>
    /// The record of the elimination referee draws of an event: for each draw the table, what was
    /// drawn and the referees provided, each part's referees and bouts, and for each bout the
    /// referees the computer drew against those who refereed it when they differ.
    /// </summary>
    internal class RefDrawDetailsPrintDocument : StringListPrintDocument
    {
        /// <summary>
        /// BuildLines runs once, here, so the printout reflects the event as it stood when the
        /// document was built; the final true selects the small header.
        /// </summary>
        public RefDrawDetailsPrintDocument(FencingEvent ev)
            : base(Report.GetEventReportHeader(Strings.RefDrawDetailsPrintDocument_RefDrawDetailsPrintDocument_Referee_Draw_Details, null, ev),
                   BuildLines(ev), true)
        {
        }

        private static string[] BuildLines(FencingEvent ev)
        {
            List<string> lines = new List<string>();
            foreach (EliminationRound er in ev.Rounds.OfType<EliminationRound>())
            {
                foreach (ElimRefDrawAction draw in er.RefDrawActions)
                {
                    // The label reads primary and video when both flags are set, video when only
                    // video is set, and primary otherwise, which includes when neither flag is
                    // set.
                    string what = draw.DrawPrimary && draw.DrawVideo ? Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_primary___video
                        : draw.DrawVideo ? Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_video
                        : Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_primary;
                    lines.Add(string.Format(Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_Draw__0__referees_for__1_, draw.DrawNum, draw.TableName) + " (" + what + ")");
                    // The A referees are listed first, then the B referees.
                    lines.Add("\t" + Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_Referees_provided_for_draw_ + " " +
                              string.Join(", ", draw.ARefs.Concat(draw.BRefs).Select(r => NameBuilder.BuildName(r, false))));

                    // The groups are materialized so the part-of count is known and the groups can
                    // be walked again for the results table.
                    List<ElimRefDrawGroup> groups = draw.Groups.ToList();
                    foreach (ElimRefDrawGroup group in groups)
                    {
                        lines.Add("\t" + string.Format(Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_Part__0__of__1__, group.GroupNum, groups.Count) + " " +
                                  string.Join(", ", group.Referees.Select(r => NameBuilder.BuildName(r, false))));
                        lines.Add("\t" + Strings.RefDrawDetailsPrintDocument_RenderRefAllocations_Bouts_ + " " +
                                  string.Join(", ", group.BoutsWithRefs.Select(b => "ID#" + b.QuickID)));
                    }

                    lines.Add(string.Format(Strings.RefDrawDetailsPrintDocument_RenderFinalDrawResults_Final_referees_for__0_, draw.TableName));
                    lines.Add("\t\t" + Strings.RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_drawn_by_computer_ + "\t" +
                              Strings.RefDrawDetailsPrintDocument_RenderFinalDrawResults_Referees_used_in_bout__if_changed__);
                    // Bouts from all groups are merged and sorted by BoutIndex, so the results
                    // read in bout order whatever group a bout came from.
                    foreach (DrawnReferees drawn in groups.SelectMany(g => g.BoutsWithRefs).OrderBy(b => b.BoutIndex))
                    {
                        string drawnRefs = RefNames(drawn.Referee1, drawn.Referee2);
                        EliminationBout bout = er.GetBoutByQuickID(drawn.QuickID);
                        // If no bout is found for the quick ID, the used column is left empty.
                        string usedRefs = bout == null ? "" : RefNames(bout.Referee1, bout.Referee2);
                        // The used column stays blank when its names match the drawn names
                        // exactly: drawn "A / B" with used "A / B" prints nothing, while used "A /
                        // C" is shown.
                        lines.Add("\tID#" + drawn.QuickID + "\t" + drawnRefs + "\t" + (usedRefs == drawnRefs ? "" : usedRefs));
                    }
                    lines.Add("");
                }
            }
            return lines.ToArray();
        }

        private static string RefNames(Referee r1, Referee r2)
        {
            // Null referees are skipped, so one referee gives just that name and none gives an
            // empty string.
            return string.Join(" / ", new[] { r1, r2 }.Where(r => r != null).Select(r => NameBuilder.BuildName(r, false)));
        }
    }
}
