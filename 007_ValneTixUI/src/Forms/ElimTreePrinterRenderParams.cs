/*
 * Holds page layout values for printing an elimination tree. The abstract base fixes the on-screen
 * button metrics at zero, and subclasses supply table sizes, spacing, fonts and page capacity. The
 * Small variant is a portrait layout with four tables and sixteen bouts per page. Its ToString
 * returns a localized label instead of the type name.
 */
using System.Drawing;

namespace ValneTix.UI.Forms
{
	internal abstract class ElimTreePrinterRenderParams : IElimTreeRenderParams
	{
		#region IElimTreeRenderParams

		/// <summary>
		/// Printed trees have no buttons, so every layout reports zero for these.
		/// </summary>
		public int ButtonWidth { get { return 0; } }
		public int ButtonHeight { get { return 0; } }
		public int ButtonGapX { get { return 0; } }
		public int ButtonGapY { get { return 0; } }

		#endregion
		#region IElimTreePrinterRenderParams

		public abstract int TableWidth { get; }
		public abstract int LineHeight { get; }
		public abstract int NameDrop { get; }
		public abstract int AffilNameDrop { get; }
		public abstract int TableSpacingY { get; }
		public abstract Font NameFont { get; }
		public abstract Font RefereeNameFont { get; }
		public abstract Font ConflictRefereeNameFont { get; }
		public abstract Font AffilFont { get; }
		public abstract Font BoutNumFont { get; }
		public abstract int TableTitleHeight { get; }
		public abstract Font TableTitleFont { get; }
		public abstract int TablesPerPage { get; }
		public abstract int BoutsPerPage { get; }
		public abstract bool Landscape { get; }
		
		#endregion
	}

	#region - Small -

	internal class ElimTreePrinterRenderParamsSmall : ElimTreePrinterRenderParams
	{
		/// <summary>
		/// Returns the localized portrait label, so anything that shows an instance as text shows
		/// this string.
		/// </summary>
		public override string ToString() { return UI.Properties.Strings.ElimTreePrinter_Portrait; }

		/// <summary>
		/// Fixed integer sizes in whatever units the tree renderer uses.
		/// </summary>
		public override int TableWidth { get { return 150; } }
		public override int LineHeight { get { return 15; } }
		public override int NameDrop { get { return 4; } }
		public override int AffilNameDrop { get { return 2; } }
		public override int TableSpacingY { get { return 38; } }
		/// <summary>
		/// Names use a bold 10-point font, while referee, affiliation and bout-number text use 8
		/// points. The conflict referee variant passes extra style flags to FTFonts.
		/// </summary>
		public override Font NameFont { get { return FTFonts.GetSansSerifFont(10, true); } }
		public override Font RefereeNameFont { get { return FTFonts.GetSansSerifFont(8); } }
		public override Font ConflictRefereeNameFont { get { return FTFonts.GetSansSerifFont(8, true, false, false, true); } }
		public override Font AffilFont { get { return FTFonts.GetSansSerifFont(8); } }
		public override Font BoutNumFont { get { return FTFonts.GetSansSerifFont(8); } }
		public override int TableTitleHeight { get { return 20; } }
		/// <summary>
		/// The table title is 12 points with its own style flag.
		/// </summary>
		public override Font TableTitleFont { get { return FTFonts.GetSansSerifFont(12, false, true, false); } }
		public override int BoutsPerPage { get { return 16; } }
		public override int TablesPerPage { get { return 4; } }
		/// <summary>
		/// False selects portrait orientation, which matches the ToString label.
		/// </summary>
		public override bool Landscape { get { return false; } }
	}

	#endregion
}
