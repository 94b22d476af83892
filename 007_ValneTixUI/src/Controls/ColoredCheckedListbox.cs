/*
 * Checked list box that draws each item itself so single items can have their own text and
 * background colors, kept in two dictionaries keyed by the item object. Drawing looks the colors
 * up and falls back to the control's ForeColor and BackColor, and the setters and resetters
 * request a repaint. Drawing also records the widest text seen to size the horizontal scroll
 * extent.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

/// <summary>
/// Want a green checkbox? Use this one instead of the standard CheckedListBox. 
///  Not as fast, but so what?
/// </summary>

namespace	ValneTix.UI.Controls
{
	class ColoredCheckedListbox : CheckedListBox
	{
		private Dictionary<object, Color> m_foreColors = new Dictionary<object, Color>();
		private Dictionary<object, Color> m_backColors = new Dictionary<object, Color>();

		protected override void OnCreateControl()
		{
			base.OnCreateControl();

			// Owner drawing is what routes painting through OnDrawItem below.
			DrawMode = DrawMode.OwnerDrawFixed;
		}

		private int m_widestItem = 0;
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem(e);

			if (e.Index < 0 || e.Index >= Items.Count)
				return;

			var item = Items[e.Index];

			var foreColor = ForeColor;
			if (m_foreColors.ContainsKey(item))
				foreColor = m_foreColors[item];

			// Draw the text
			var backColor = BackColor;
			if (m_backColors.ContainsKey(item))
				backColor = m_backColors[item];
			// Selection overrides any custom back color, but the fore color becomes HighlightText
			// only when it still equals ForeColor, so a custom text color stays on the highlight.
			if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				backColor = SystemColors.Highlight;
				if (foreColor == ForeColor)
					foreColor = SystemColors.HighlightText;
			}
			using (var bkg = new SolidBrush(backColor))
			{
				e.Graphics.FillRectangle(bkg, e.Bounds);
			}
			var checkRect = new Rectangle(new Point(2, e.Bounds.Y), new Size(15, e.Bounds.Height));
			// The box is drawn at a fixed x of 2, and the text starts at 21 (2 + 15 + 4).
			CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(2, e.Bounds.Y), GetItemChecked(e.Index) ? CheckBoxState.CheckedNormal : CheckBoxState.UncheckedNormal);
			using (var brush = new SolidBrush(foreColor))
			{
				var text = GetItemText(item);
				var rect = new Rectangle(checkRect.Right + 4, e.Bounds.Y, e.Bounds.Width - checkRect.Width - 4, e.Bounds.Height);
				e.Graphics.DrawString(text, Font, brush, rect);

				// Need to resize the extent if this one is wider
				var size = e.Graphics.MeasureString(text + "X", Font);		// +X is sanity - makes the computed area wider
				// The extent only grows as items are drawn, so it reflects the widest item painted
				// so far.
				m_widestItem = Math.Max(m_widestItem, (int)size.Width);
				HorizontalExtent = m_widestItem;
			}

			e.DrawFocusRectangle();
		}

		public void ResizeHScroll()
		{
			// Zeroing the width and invalidating lets the next draw pass rebuild the extent, for
			// example after long items were removed.
			m_widestItem = 0;
			Invalidate();
		}

		public void SetItemForeColor(object item, Color c)
		{
			// Colors are recorded only for items currently in the list; other items are ignored
			// without error.
			if (Items.Contains(item))
			{
				m_foreColors[item] = c;
				Invalidate();
			}
		}

		public void SetItemBackColor(object item, Color c)
		{
			if (Items.Contains(item))
			{
				m_backColors[item] = c;
				Invalidate();
			}
		}

		public void ResetItemForeColor(object item)
		{
			m_foreColors.Remove(item);
			Invalidate();
		}

		public void ResetItemBackColor(object item)
		{
			m_backColors.Remove(item);
			Invalidate();
		}

		/// <summary>
		/// No Invalidate is called here, so the old colors stay on screen until the next repaint.
		/// </summary>
		public void ClearItemsColors()
		{
			m_foreColors.Clear();
			m_backColors.Clear();
		}
	}
}
