/*
 * Turns a control's window painting off and back on by sending WM_SETREDRAW through user32, so a
 * batch of changes repaints once.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace ValneTix.UI
{
	internal static class DrawingControl
	{
		[DllImport("user32.dll")]
		static extern int SendMessage(
			  IntPtr hWnd, // handle to destination window 
			  int wMsg, // message 
			  bool wParam, // first message parameter 
			  int lParam // second message parameter 
			  );
		private const int WM_SETREDRAW = 11;

		public static void SuspendDrawing(Control ctl)
		{
			SendMessage(ctl.Handle, WM_SETREDRAW, false, 0);
		}

		public static void ResumeDrawing(Control ctl, bool bRefresh)
		{
			// Turning redraw back on does not repaint by itself; passing bRefresh as true forces
			// an immediate redraw through Refresh.
			SendMessage(ctl.Handle, WM_SETREDRAW, true, 0);
			if (bRefresh)
			{ 
				ctl.Refresh();
			}
		}
	}
}
