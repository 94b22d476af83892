/*
 * Panel that does all of its painting in WM_PAINT through a back buffer, which cuts flicker on
 * redraw.
 */
using System.Windows.Forms;

namespace ValneTix.UI.Controls
{
	class DoubleBufferedPanel : Panel
	{
		public DoubleBufferedPanel() : base()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer, true);
			UpdateStyles();
		}
	}
}
