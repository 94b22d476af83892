/*
 * Two fixed landscape presets of elimination-tree print layout override the base render parameters
 * with constant sizes and fonts. The large preset uses bigger text and spacing and fits fewer
 * bouts and tables on a page. Each font property calls FTFonts.GetSansSerifFont on every read
 * rather than keeping a stored font.
 */
using ValneTix.UI.Properties;
using System.Drawing;

namespace ValneTix.UI.Forms
{
	internal class ElimTreePrinterRenderParamsMedium : ElimTreePrinterRenderParams
	{
		/// <summary>
		/// The name comes from the Strings resources, not from the layout values below.
		/// </summary>
		public override string ToString()
		{
			return Strings.ElimTreePrinter_Landscape8;
		}

		public override int TableWidth => 200;
		public override int LineHeight => 21;
		public override int NameDrop => 6;
		public override int AffilNameDrop => 1;
		public override int TableSpacingY => 64;
		public override Font NameFont => FTFonts.GetSansSerifFont(12, bold: true);
		public override Font RefereeNameFont => FTFonts.GetSansSerifFont(10);
		/// <summary>
		/// A conflicted referee keeps the ordinary referee size but is drawn bold and struck
		/// through, so it stands out beside normal names.
		/// </summary>
		public override Font ConflictRefereeNameFont => FTFonts.GetSansSerifFont(10, bold: true, strikeout: true);
		public override Font AffilFont => FTFonts.GetSansSerifFont(10);
		public override Font BoutNumFont => FTFonts.GetSansSerifFont(10);
		public override int TableTitleHeight => 32;
		public override Font TableTitleFont => FTFonts.GetSansSerifFont(18, italic: true);
		/// <summary>
		/// Eight bouts and four tables per page go with the smaller 200 width and 21 line height.
		/// </summary>
		public override int BoutsPerPage => 8;
		public override int TablesPerPage => 4;
		public override bool Landscape => true;
	}

	internal class ElimTreePrinterRenderParamsLarge : ElimTreePrinterRenderParams
	{
		public override string ToString()
		{
			return Strings.ElimTreePrinter_Landscape4;
		}

		public override int TableWidth =>300;
		public override int LineHeight =>40;
		public override int NameDrop =>10;
		public override int AffilNameDrop =>4;
		public override int TableSpacingY =>96;
		public override Font NameFont => FTFonts.GetSansSerifFont(22, bold: true);
		public override Font RefereeNameFont => FTFonts.GetSansSerifFont(16);
		public override Font ConflictRefereeNameFont => FTFonts.GetSansSerifFont(16,bold: true,  strikeout: true);
		public override Font AffilFont => FTFonts.GetSansSerifFont(16);
		public override Font BoutNumFont => FTFonts.GetSansSerifFont(16);
		public override int TableTitleHeight => 48;
		public override Font TableTitleFont => FTFonts.GetSansSerifFont(28, italic: true);
		/// <summary>
		/// Halving to four bouts and two tables per page leaves room for the 300 width and 40 line
		/// height.
		/// </summary>
		public override int BoutsPerPage => 4;
		public override int TablesPerPage => 2;
		public override bool Landscape => true;
	}

}
