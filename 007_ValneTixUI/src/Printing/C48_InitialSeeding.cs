using System;
using System.Drawing;
using System.Linq;

using ValneTix.Model.Core;
using ValneTix.UI.Properties;
using Graphics = System.Drawing.Graphics;

namespace ValneTix.UI.Printing {

	/// <summary>
	/// ORIS C48: the seeding of the competitors going into a round, in seed order, with withdrawn
	/// and excluded competitors marked at the end of their rank.
	/// </summary>
	internal class C48_InitialSeeding : ORISTabularPrintDocument {

		private Round m_round;

		public C48_InitialSeeding(Round round, DateTime? revised = null) :
			base(Strings.C48_TOURNAMENT_SEEDING,
				round.ParentEvent.IsTeam ? "C48T" : "C48I", // document type
				RSCBuilder.Build(round.ParentEvent),	// RSC
				"1.0", // form version
				round.ParentEvent.ParentTournament, // tournament
				round.ParentEvent, // event
				revised,
				kColWidths, false) {
			m_round = round;
		}

		protected override void GenerateReportData() {
			ClearRows();
			NameBuilder nameBuilder = new NameBuilder();
			int count = 0;
			foreach (Tuple<Competitor, Seed, WDXReason?, bool> entry in m_round.GetSeeding()) {
				Competitor comp = entry.Item1;
				Country country = comp.IsTeam ? comp.Country : comp.EventFencers.First().CountryInEvent;
				string status = "";
				if (entry.Item3.HasValue) {
					// Withdrawn and excluded competitors keep their line, marked with the reason.
					status = entry.Item3.Value == WDXReason.Exclude ? "EXC" : entry.Item3.Value == WDXReason.MedicalWithdraw ? "WDR" : "DNS";
					AddLegendItem(status, entry.Item3.Value.ToString());
				}
				AddRow(new ORISTableRowData {
					ColumnData = new string[] {
						entry.Item2.ToString(),
						comp.IsTeam ? ((Team)comp).Name : nameBuilder.BuildShort(comp.EventFencers.First()),
						country == null ? "" : country.Abbreviation + " - " + country.Name,
						status
					}
				});
				++count;
			}
			AddRow(new ORISTableRowData { ColumnData = new string[] { "", "", "", "" } });
			AddRow(new ORISTableRowData {
				Bold = true,
				ColumnData = new string[] { "", (m_event.IsTeam ? Strings.C46_Number_of_teams : Strings.C46_Number_of_Athletes) + " " + count, "", "" }
			});
		}

		protected override bool PrintPageContent(Graphics gfx, RectangleF bounds, int pageNum) {
			string[] colHeaders = new string[] { Strings.General_Seed, Strings.General_Name, GetCountryOrCountryRegion(), "" };
			float y = RenderTitle(gfx, bounds);
			y = DrawTableHeader(gfx, bounds.Left, y, bounds.Width, 2, colHeaders);
			y += 4F;
			return DrawTableRows(gfx, bounds.Left + 2F, y, bounds.Bottom - GetLegendHeight());
		}

		/// <summary>
		/// Widths of the seed, name, country and status columns.
		/// </summary>
		private static float[] kColWidths = new float[] { 100F, 300F, 300F, 100F };
	}
}
