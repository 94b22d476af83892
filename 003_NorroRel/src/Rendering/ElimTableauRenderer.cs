/*
 * Builds the HTML for a direct-elimination tableau. It picks the round to show, fetches that
 * round's elimination and works out which slice of the first tableau fits one screen. It then
 * sends the elimination XML to ElimTableau.xslt with the sizes, column count and display flags.
 * Start and end sizes are bracket widths such as 64 or 8, and start is the widest table shown. A
 * requested part number is clamped to what the start size allows before it is passed on.
 */
using ValneTix.Api.v1;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace NorroRel.Rendering
{
    class ElimTableauRenderer : FeedItemRendererBase
    {
        public override string RenderHtml(Feed f, FeedEvent fev, ClientFeedManager cfm, int screenWidth, int screenHeight)
        {
            // A selected team match or pool yields null here; TeamMatchRenderer and
            // PoolScoresRenderer render those selections.
            if (cfm.TeamMatchID > 0 || cfm.PoolNum > 0)
                return null;

            var elimRoundID = fev.RoundID;
            // While the next round is held, its tableau is not shown yet, so
            // the last round is shown instead.
            if (fev.State == EventState.EliminationHeld)
                elimRoundID = fev.LastRoundID;

            var elim = ServiceClient.GetElimination(elimRoundID);
            if (elim == null)
                return null;

            // At least one tableau is expected, since First() throws on an empty sequence; the
            // first one is treated as the main bracket.
            var firstTableau = elim.Tableaus.First();

            int mainTableStartSize = firstTableau.StartSize;
            int mainTableEndSize = firstTableau.EndSize;
            // mainTreeEndSize keeps the tableau's own end size even when mainTableEndSize is
            // raised below.
            int mainTreeEndSize = firstTableau.EndSize;
            // Every branch below sets this, and the stylesheet receives it plus one as
            // totalNumColumns.
            int mainTreeNumColumns;
            if (firstTableau.StartSize > 8)
            {
                // If top bracket starts at round of > 8, hide first tabs if considered empty and not manually forced to show
                if (!DisplayOptionSet(f, FeedDisplayOption.ShowEntireTableau))
                {
                    // Halves the start size once for each leading table wider than 8 whose bouts
                    // are all decided, and the last table is never considered. For example, with
                    // tables 64, 32, 16 and 8, where 64 and 32 are complete but 16 is not, start
                    // goes from 64 to 32 to 16 and stops at 16.
                    foreach (var t in firstTableau.Tables.Take(firstTableau.Tables.Length - 1))
                    {
                        if (t.Size <= 8)
                            break;

                        // A bout with neither a winner nor a bye counts as unfinished and stops
                        // the trimming.
                        if (!t.Bouts.All(b => b.Winner != null || b.WinnerBye))
                            break;

                        mainTableStartSize /= 2;
                    }
                }                

                // Max tableaus shown per page
                switch (elim.ElimType)
                {
                    // Rep64 keeps at least 64 and ends at an eighth of the start, but never below
                    // the tableau's own end. A start trimmed to 16 becomes 64 and, in a tableau
                    // ending at 8 or less, ends at 8.
                    case "Rep64":
                        mainTableStartSize = Math.Max(mainTableStartSize, 64);
                        mainTableEndSize = Math.Max(mainTableStartSize / 8, firstTableau.EndSize);
                        mainTreeNumColumns = 3;
                        break;
                    case "Rep32":
                        mainTableStartSize = Math.Max(mainTableStartSize, 32);
                        mainTableEndSize = Math.Max(mainTableStartSize / 8, firstTableau.EndSize);
                        mainTreeNumColumns = 3;
                        break;
                    // Rep16 and APF16 floor the start at 8 and still divide by 8, so a start of 16
                    // ends at 2 unless the tableau ends higher.
                    case "Rep16":
                    case "APF16":
                        mainTableStartSize = Math.Max(mainTableStartSize, 8);
                        mainTableEndSize = Math.Max(mainTableStartSize / 8, firstTableau.EndSize);
                        mainTreeNumColumns = 3;
                        break;
                    // APF8 and the default show two columns, with the end at a quarter of the
                    // start; a start of 32 ends at 8 unless the tableau ends higher.
                    case "APF8":
                        mainTableStartSize = Math.Max(mainTableStartSize, 8);
                        mainTableEndSize = Math.Max(mainTableStartSize / 4, firstTableau.EndSize);
                        mainTreeNumColumns = 2;
                        break;
                    default:
                        mainTableStartSize = Math.Max(mainTableStartSize, 8);
                        mainTableEndSize = Math.Max(mainTableStartSize / 4, firstTableau.EndSize);
                        mainTreeNumColumns = 2;

                        // Only choose round of 16 or round of 8 tableaus if main table
                        if (mainTableStartSize == 8 && mainTableEndSize == 2)
                        {
                            // A start trimmed to 8 in a tableau ending at 2 or 1 gives an end of
                            // Max(2, end) = 2, so the view is extended to end 1 with three
                            // columns.
                            mainTableEndSize = 1;
                            mainTreeNumColumns = 3;
                        }
                        break;
                }
            }
            else if (firstTableau.StartSize == 8)
            {
                // Brackets starting at 8 or less skip trimming and keep their own sizes. Only the
                // column count follows the start: 8 gives three, 4 gives two and anything else
                // gives one.
                mainTreeNumColumns = 3;
            }
            else if (firstTableau.StartSize == 4)
            {
                mainTreeNumColumns = 2;
            }
            else
            {
                mainTreeNumColumns = 1;
            }
            
            using XmlReader reader = GetSerializedXml(elim);

            // Booleans go out as lower-case true or false, and the font size uses the invariant
            // culture so its decimal separator is always a dot.
            var transformParams = new Dictionary<string, string>
            {
                { "bgClass", cfm.BackgroundClass },
                { "fontSize", cfm.FontSize.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) },
                { "screenHeight", screenHeight.ToString() },
                { "mainTableStartSize", mainTableStartSize.ToString() },
                { "mainTableEndSize", mainTableEndSize.ToString() },
                { "totalNumColumns", (mainTreeNumColumns + 1).ToString() },
                { "mainTreeEndSize", mainTreeEndSize.ToString() },
                { "showStrips", DisplayOptionSet(f, FeedDisplayOption.ShowStrips).ToString().ToLower() },
                { "showRefs", DisplayOptionSet(f, FeedDisplayOption.ShowReferees).ToString().ToLower() },
                { "showClubs", DisplayOptionSet(f, FeedDisplayOption.ShowClubs).ToString().ToLower() },
                { "showDivs", DisplayOptionSet(f, FeedDisplayOption.ShowDivisions).ToString().ToLower() },
                { "showCountries", DisplayOptionSet(f, FeedDisplayOption.ShowCountries).ToString().ToLower() },
                { "showTimes", DisplayOptionSet(f, FeedDisplayOption.ShowBoutTimes).ToString().ToLower() },
                { "showRatings", DisplayOptionSet(f, FeedDisplayOption.ShowClassifications).ToString().ToLower() },
                { "showUnfinishedBoutRefs", DisplayOptionSet(f, FeedDisplayOption.ShowRefsInUnfencedDEBouts).ToString().ToLower() },
            };

            // Clamps a requested part to what the start size allows: above 128 at most 8, from 9
            // to 128 at most 4, and 8 or less exactly 1. For example, start 64 with part 6 becomes
            // 4. The clamped value is written back to cfm.PartNum.
            if (cfm.PartNum > 0)
            {
                // Make sure we never pass a part size that is too big (and nothing is displayed)
                if (mainTableStartSize > 128 && cfm.PartNum > 8)
                    cfm.PartNum = 8;
                else if (mainTableStartSize > 8 && mainTableStartSize <= 128 && cfm.PartNum > 4)
                    cfm.PartNum = 4;
                else if (mainTableStartSize <= 8)
                    cfm.PartNum = 1;

                // Only a positive part number adds specificPartNum; zero or less sends no part
                // parameter.
                transformParams.Add("specificPartNum", cfm.PartNum.ToString());
            }

            return TransformXml(reader, "ElimTableau.xslt", transformParams, cfm.Language);
        }
    }
}
