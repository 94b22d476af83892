/*
 * An owner-drawn list of pools whose items must be ItemInList<Int64>; drawing and lookup cast to
 * that type. Each row shows an 18-pixel icon and then the item text. Pool IDs marked finished are
 * drawn in gray with a flag icon; other pools get a swords icon.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Collections.Generic;

namespace ValneTix.UI.Controls
{
	class PoolListBox: ListBox
	{
		const int kIconWidth = 18;
        /// <summary>
        /// Pool IDs marked finished. SetPoolFinished adds only IDs that are present in Items and
        /// never adds one twice.
        /// </summary>
        List<Int64> m_bFinishedPoolIDs = new List<Int64>();

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			this.DrawMode = DrawMode.OwnerDrawFixed;
			// The fixed row height equals the icon width, so each icon fills exactly one row.
			this.ItemHeight = kIconWidth;
		}
		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			base.OnDrawItem (e);
			// Index is -1 when the list has no items to draw.
			if(e.Index < 0 || e.Index >= this.Items.Count)
				return;
			ItemInList<Int64> item = (ItemInList<Int64>)this.Items[e.Index];
			Color textColor = this.ForeColor;
            if (this.m_bFinishedPoolIDs.Contains(item.Value))
                textColor = Color.Gray;
            Color bkColor = this.BackColor;
			if((e.State & DrawItemState.Selected) == DrawItemState.Selected)
			{
				bkColor = SystemColors.Highlight;
				textColor = SystemColors.HighlightText;
                // A finished pool that is selected uses light gray so its text stays readable on
                // the highlight color.
                if (this.m_bFinishedPoolIDs.Contains(item.Value))
                    textColor = Color.LightGray;

            }

            using (SolidBrush b1 = new SolidBrush(bkColor))
                e.Graphics.FillRectangle(b1, e.Bounds);
            //draw icon
            if (this.m_bFinishedPoolIDs.Contains(item.Value))
            {
                e.Graphics.DrawImage(Properties.Graphics.Flag, e.Bounds.Left, e.Bounds.Top);
            }
            else
            {
                e.Graphics.DrawImage(Properties.Graphics.Swords, e.Bounds.Left, e.Bounds.Top);
            }
			
			//draw text
			using(SolidBrush b = new SolidBrush(textColor))
			{
				RectangleF region = new RectangleF(e.Bounds.X + kIconWidth, e.Bounds.Y, e.Bounds.Width*2-18, e.Bounds.Height);
				// GetItemText honours DisplayMember if set, otherwise the item's ToString.
				string str = this.GetItemText(item);
				e.Graphics.DrawString(str, this.Font, b, region, FTStringAlign.CenterY);	
			}
			//draw focus
			e.DrawFocusRectangle();
		}

		public void SetPoolFinished(Int64 poolID)
		{
            //search for item
            foreach (object item in this.Items)
            {
                if (((ItemInList<Int64>)item).Value == poolID)
                {
                    if (!m_bFinishedPoolIDs.Contains(poolID))
                        m_bFinishedPoolIDs.Add(poolID);
                    this.Invalidate();
                    break;
                }
            }
        }
		
        /// <summary>
        /// Removing an ID that is not marked is harmless; the list is still repainted.
        /// </summary>
        public void SetPoolUnfinished(Int64 poolID)
		{
            m_bFinishedPoolIDs.Remove(poolID);
            this.Invalidate();
        }

		public void UpdatePoolName(Int64 poolID, string name)
		{
            //search for item
            foreach (ItemInList<Int64> item in this.Items)
            {
                if (item.Value == poolID)
                {
                    // The item is changed in place rather than replaced, so selection is kept and
                    // only a repaint is needed.
                    item.DisplayString = name;
                    this.Invalidate();
                    break;
                }
            }
        }
	}
}
