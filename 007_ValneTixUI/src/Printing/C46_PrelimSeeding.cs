using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing {

	/// <summary>
	/// Prints a C46 form, which lists fencers prior to seeding.
	/// </summary>
	internal class C46_PrelimSeeding : ORISTabularPrintDocument, IEventVisitor {

		#region Construction and initialization

		public C46_PrelimSeeding(FencingEvent ev, DateTime? revised = null) :
			base(Strings.C46_PRE_DRAW_LIST_BY_FIE_RANK,
				ev.IsTeam ? "C46T" : "C46I", // document type
				RSCBuilder.Build(ev),	// RSC
				"1.0", // form version
				ev.ParentTournament, // tournament
				ev, // event
				revised,
				ev.IsTeam ? kColWidthsTeam : kColWidthsInd, false) {
		}

		#endregion

		#region ORISTabularPrintDocument Overrides

		protected override void GenerateReportData() {
			// Rows are cleared before visiting so that regenerating the report never duplicates
			// rows from an earlier pass.
			ClearRows();
			m_event.AcceptVisitor(this);
		}

		/// <summary>
		/// Accepts an individual event and sets up the data to be rendered on the report.
		/// </summary>
		public object VisitIndividualEvent(IndividualEvent ev, params object[] args) {

			Round round = ev.Rounds.First();		// C46 only prints fencers if the round is the preliminary round, therefore there is exactly one round collection.

			List<Competitor> seededCompetitors = round.SeededCompetitors.ToList();

			NameBuilder nameBuilder = new NameBuilder();

			foreach (Competitor comp in seededCompetitors) {

				// Only the first fencer of each competitor is used, since an individual competitor
				// is expected to hold exactly one EventFencer. First() throws if there is none.
				EventFencer ef = comp.EventFencers.First();

				ORISTableRowData row = new ORISTableRowData();

				// Build a display string for the country name
				string countryString = "";

				if (ef.CountryInEvent != null) {
					countryString = ef.CountryInEvent.Abbreviation + " - " + ef.CountryInEvent.Name;
				}

				// Get the seed
				Seed seed = round.GetSeed(comp);

				// Get the seeding rank
				int seedingRank = (int)ef.PrimaryRankInEvent;

				// A zero rank means unranked and prints as "N". The legend item is added once per
				// unranked fencer, so any de-duplication is left to AddLegendItem.
				if (seedingRank == 0) {
					// Add a legend entry that indicates this person has no assigned rank
					AddLegendItem("N", Strings.C46_Fencer_has_no_official_FIE_ranking);
				}

				row.ColumnData = new string[] {
					seed.ToString(), // no leading '#'
					seedingRank > 0 ? seedingRank.ToString() : "N",
					nameBuilder.BuildShort(ef),
					countryString, // country or country + region
					ef.Fencer.BirthDate?.ToString("dd MMM yyyy").ToUpper() ?? "" // birthdate
				};

				AddRow(row);
			}

			// Now an empty row
			ORISTableRowData emptyRow = new ORISTableRowData();
			// Must have one cell per column, five here, matching the five individual column widths
			// and headers; a shorter array would not fill the row.
			emptyRow.ColumnData = new string[] { "", "", "", "", "" };
			AddRow(emptyRow);

			// Lastly, a row with number of athletes
			ORISTableRowData athletesRow = new ORISTableRowData {
				Bold = true,
				ColumnData = new string[] { "", "", Strings.C46_Number_of_Athletes + " " + seededCompetitors.Count.ToString(), "", "" }
			};
			// The total counts seeded competitors only, so for an empty round it prints 0 after
			// the blank row.
			AddRow(athletesRow);

			return null;
		}

		/// <summary>
		/// Accepts a team event and sets up the data to be rendered on the report.
		/// </summary>
		public object VisitTeamEvent(TeamEvent ev, params object[] args) {

			Round round = ev.Rounds.First();		// C46 only prints fencers if the round is the preliminary round, therefore there is exactly one round collection.

			List<Competitor> seededCompetitors = round.SeededCompetitors.ToList();

			foreach (Competitor comp in seededCompetitors) {

				// Get the team associated with the competitor
				Team t = ev.AllTeams.FirstOrDefault(tt => tt == comp); // team won't exist if this is a pool round

				ORISTableRowData row = new ORISTableRowData();

				// Build a display string for the country name
				string countryString = "";

				if (comp.Country != null) {
					countryString = comp.Country.Abbreviation + " - " + comp.Country.Name;
				}

				// Get the seed
				Seed seed = round.GetSeed(comp);

				// Get the seeding rank
				int seedingRank = 0;

				// If no team matches the competitor, the rank stays 0, so the row shows "N" rather
				// than failing.
				if (t != null) {
					seedingRank = (int)t.TeamRank;
				}

				if (seedingRank == 0) {
					// Add a legend entry that indicates this team has no assigned rank
					AddLegendItem("N", Strings.C46_Team_has_no_official_FIE_ranking);
				}

				row.ColumnData = new string[] {
					seed.ToString(), // no leading '#'
					seedingRank > 0 ? seedingRank.ToString() : "N",
					countryString // country or country + region
				};

				AddRow(row);
			}

			// Now an empty row
			ORISTableRowData emptyRow = new ORISTableRowData();
			// Three cells, matching the three team column widths and headers.
			emptyRow.ColumnData = new string[] { "", "", "" };
			AddRow(emptyRow);

			// Lastly, a row with number teams
			ORISTableRowData athletesRow = new ORISTableRowData {
				Bold = true,
				ColumnData = new string[] { "", "", Strings.C46_Number_of_teams + " " + seededCompetitors.Count.ToString() }
			};
			AddRow(athletesRow);

			return null;
		}

		/// <summary>
		/// The header columns and the widths passed to the base constructor must stay in the same
		/// order and count for each event kind.
		/// </summary>
		protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum) {

			string[] colHeaders;

			RectangleF localBounds;

			if (m_event.IsTeam) {
				// The team table has only three columns (500 in total from kColWidthsTeam), so the
				// bounds are narrowed to that width instead of spanning the page.
				localBounds = AdjustWidth(bounds, 500F);
				colHeaders = new string[] { Strings.General_Seed, Strings.C46_Official_FIE_Team_Ranking, GetCountryOrCountryRegion() };
			} else {
				localBounds = bounds;
				colHeaders = new string[] { Strings.General_Seed, Strings.C46_Official_FIE_Ranking, Strings.General_Name, GetCountryOrCountryRegion(), Strings.General_Birthdate };
			}

			// Draw the title
			float y = RenderTitle(gfx, localBounds);

			// Draw the table header
			y = DrawTableHeader(gfx,
			                    localBounds.Left,
			                    y,
			                    localBounds.Width,
			                    2,
			                    colHeaders);

			// Move just a little bit
			y += 4F;

			// We need to know our legend height to determine how much space we have
			float legendHeight = GetLegendHeight();

			// Draw the table content
			return DrawTableRows(gfx,
			                     localBounds.Left + 2F,
			                     y,
			                     localBounds.Bottom - legendHeight);
		}

		#endregion

		#region Member Variables

		/// <summary>
		/// Array containing widths in pixels of the individual event columns.
		/// </summary>
		private static float[] kColWidthsInd = new float[] { 100F, 125F, 225F, 250F, 100F };

		/// <summary>
		/// Array containing widths in pixels of the team event columns.
		/// </summary>
		private static float[] kColWidthsTeam = new float[] { 100F, 150F, 250F };

		#endregion
	}
}
