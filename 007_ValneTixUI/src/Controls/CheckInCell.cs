/*
 * Grid cell that stores a CheckInState and shows it as three small buttons in a row (Absent,
 * CheckedIn, Scratched), with the button matching the current value drawn pressed. Paint lays the
 * buttons out left to right with fixed spacing, and OnMouseClick maps the click's X coordinate
 * back onto the same slots, so both must keep using the same width and gap constants. The base
 * check box's true, false and indeterminate values are mapped onto the enum.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using ValneTix.Model.Core;

namespace ValneTix.UI.Controls
{
	/// <summary>
	/// Our own version of a datagrid check box that allows 3 states (ON, OFF, and Indeterminate)
	/// </summary>
	class CheckInCell : DataGridViewCheckBoxCell
	{
		/// <summary>
		/// Each slot is 21 pixels wide (19 plus a 2 gap), so the buttons start 2, 23 and 44 pixels
		/// from the cell's left edge and the last ends at 65, inside kControlWidth.
		/// </summary>
		const int kButtonWidth = 19;
		const int kButtonHeight = 19;
		const int kButtonGap = 2;
		const int kMargin = 2;

		/// <summary>
		/// Our well-known size
		/// </summary>
		public const int kControlWidth = 66;

		/// <summary>
		/// Passing true turns on the base cell's three-state mode, so the indeterminate value,
		/// mapped to Absent below, can be held.
		/// </summary>
		public CheckInCell() : base(true)
		{
			TrueValue = CheckInState.CheckedIn;
			FalseValue = CheckInState.Scratched;
			IndeterminateValue = CheckInState.Absent;
		}

		public override Type ValueType
		{
			get { return typeof(CheckInState); }
		}

		protected override System.Drawing.Size GetPreferredSize(Graphics graphics, DataGridViewCellStyle cellStyle, int rowIndex, Size constraintSize)
		{
			return new Size(CheckInCell.kControlWidth, 20);
		}

		protected override void Paint(Graphics graphics, Rectangle clipBounds, Rectangle cellBounds, int rowIndex, DataGridViewElementStates elementState, object value, object formattedValue, string errorText, DataGridViewCellStyle cellStyle, DataGridViewAdvancedBorderStyle advancedBorderStyle, DataGridViewPaintParts paintParts)
		{
			using (var bkg = new SolidBrush(((elementState & DataGridViewElementStates.Selected) != 0) ? cellStyle.SelectionBackColor : cellStyle.BackColor))
			{
				graphics.FillRectangle(bkg, cellBounds);
			}
			PaintBorder(graphics, clipBounds, cellBounds, cellStyle, advancedBorderStyle);

			// The cast needs value to be a boxed CheckInState; painting has no path for any other
			// value.
			var selectedValue = (CheckInState)value;
			var x = cellBounds.X + kMargin;
			var y = cellBounds.Y + kMargin;
			DrawButton(graphics, x, y, Properties.Graphics.Absent, selectedValue == CheckInState.Absent);
			x += kButtonWidth + kButtonGap;
			DrawButton(graphics, x, y, Properties.Graphics.CheckIn, selectedValue == CheckInState.CheckedIn);
			x += kButtonWidth + kButtonGap;
			DrawButton(graphics, x, y, Properties.Graphics.Scratch, selectedValue == CheckInState.Scratched);
		}

		private static Brush s_butBgBrush = new SolidBrush(Color.FromKnownColor(KnownColor.Control));
		private static Pen s_lightPen = new Pen(Color.FromKnownColor(KnownColor.ControlLightLight));
		private static Pen s_darkPen = new Pen(Color.FromKnownColor(KnownColor.ControlDark));

		private static void DrawButton(Graphics gfx, int x, int y, Image icon, bool bSelected)
		{
			// Draw a 3-d looking border
			var topPen = (bSelected ? s_darkPen : s_lightPen);
			// The top and left edges stop at x+17 while the bottom and right reach x+18; swapping
			// the light and dark pens when selected makes the button look pressed in.
			gfx.DrawLine(topPen, x, y, x + kButtonWidth - kButtonGap, y);
			gfx.DrawLine(topPen, x, y, x, y + kButtonHeight - kButtonGap);
			var bottomPen = (bSelected ? s_lightPen : s_darkPen);
			gfx.DrawLine(bottomPen, x + kButtonWidth - 1, y, x + kButtonWidth - 1, y + kButtonHeight - 1);
			gfx.DrawLine(bottomPen, x, y + kButtonHeight - 1, x + kButtonWidth - 1, y + kButtonHeight - 1);

			// Fill in the button background
			var butBounds = new Rectangle(x + 1, y + 1, kButtonWidth - 2, kButtonHeight - 2);
			gfx.FillRectangle(s_butBgBrush, butBounds);

			// Draw teh image
			var imageX = x + 2;
			var imageY = y + 2;
			if (bSelected
			)				// Move it down/right if the button is down
			{
				imageX += 1;
				imageY += 1;
			}
			gfx.DrawImage(icon, imageX, imageY);
		}

		protected override void OnMouseClick(DataGridViewCellMouseEventArgs e)
		{
			if (ReadOnly)
				return;

			// The thresholds are 22 and 44 pixels; for example, a click at X 30 is not below 22
			// but is below 44, so it sets CheckedIn.
			if (e.X < kButtonWidth + kButtonGap + 1)
			{
				Value = CheckInState.Absent;
			}
			else if (e.X < (kButtonWidth + kButtonGap + 1) * 2)
			{
				Value = CheckInState.CheckedIn;
			}
			else
			{
				Value = CheckInState.Scratched;
			}
		}
	}
}
