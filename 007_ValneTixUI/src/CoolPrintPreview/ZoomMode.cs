/*
 * Zoom choices for the print preview, numbered upward from zero.
 */
namespace CoolPrintPreview
{
	enum ZoomMode : int
	{
		ActualSize = 0,
		FullPage,
		PageWidth,
		TwoPages,
		Custom,
	}
}
