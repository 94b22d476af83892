/*
 * Owner-drawn list box of FencingEvent items, each drawn as a stage icon followed by the item's
 * text. SetItemState works out a stage for an event and caches it by event ID. OnDrawItem reads
 * only that cache and falls back to PreReg for events that have no entry, so callers set states
 * before the list repaints. ResetState empties the cache. Drawing also records the widest text
 * seen and sets HorizontalExtent from it; ResizeHScroll clears that record so the extent can
 * shrink.
 */
using System;
using System.Windows.Forms;
using ValneTix.Model.Core;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace ValneTix.UI.Controls
{
    class EventListBox : ListBox
    {
        private enum EventState
        {
            PreReg,
            RegOpen,
            RegClosed,
            Pool,
            DE,
            Finished
        };

        /// <summary>
        /// Stage per event ID, filled by SetItemState and read by OnDrawItem.
        /// </summary>
        Dictionary<Int64, EventState> m_eventStates = new Dictionary<long,EventState>();
        /// <summary>
        /// Largest measured item width in pixels, icon included, since the last ResizeHScroll.
        /// </summary>
        private int m_widestItem = 0;

        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            // Owner drawing routes every item through OnDrawItem. Making the row height equal to
            // the icon width gives each icon a square cell.
            DrawMode = DrawMode.OwnerDrawFixed;
            ItemHeight = kIconWidth;
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            base.OnDrawItem(e);

            // Guards against out-of-range indexes such as -1.
            if ((e.Index < 0) || (e.Index >= Items.Count))
                return;

            FencingEvent ev = (FencingEvent)Items[e.Index];

            EventState state = EventState.PreReg;
            if (m_eventStates.ContainsKey(ev.ID))
                state = m_eventStates[ev.ID];

            Color fColor = ForeColor;
            if (state == EventState.Finished)
                fColor = SystemColors.GrayText;

            Color bColor = BackColor;
            // Rows are shaded when the parity of the event's day-of-year differs from that of the
            // tournament start date. For example, a start on day 100 shades events on day 101 but
            // not those on day 102.
            if ((ev.ParentTournament.StartDate.DayOfYear % 2 == 1) != (ev.DateAndTime.DayOfYear % 2 == 1))
                bColor = Color.Lavender;

            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                bColor = SystemColors.Highlight;
                // A finished event keeps its gray text when selected; only the default color
                // switches to highlight text.
                if (fColor == ForeColor)
                    fColor = SystemColors.HighlightText;
            }

            using (SolidBrush bBrush = new SolidBrush(bColor))
            {
                e.Graphics.FillRectangle(bBrush, e.Bounds);
            }

            Bitmap image = null;
            switch (state)
            {
                case EventState.PreReg:
                    image = Properties.Graphics.Dot;
                    break;
                case EventState.RegOpen:
                    image = Properties.Graphics.greenDot;
                    break;
                case EventState.RegClosed:
                    image = Properties.Graphics.redDot;
                    break;
                case EventState.Pool:
                    image = Properties.Graphics.Pool;
                    break;
                case EventState.DE:
                    image = Properties.Graphics.DE;
                    break;
                case EventState.Finished:
                    image = Properties.Graphics.Flag;
                    break;
            }
            if (image != null)
                e.Graphics.DrawImage(image, e.Bounds.Left, e.Bounds.Top, kIconWidth - 2, kIconWidth - 2);

            RectangleF textLoc = new RectangleF(e.Bounds.X + kIconWidth, e.Bounds.Y, e.Bounds.Width - kIconWidth, e.Bounds.Height);

            using (SolidBrush textBrush = new SolidBrush(fColor))
            {
                String drawString = GetItemText(ev);
                e.Graphics.DrawString(drawString, Font, textBrush, textLoc, FTStringAlign.CenterY);
                // The extra "X" adds a character of margin. Because m_widestItem only grows, the
                // horizontal extent never shrinks until ResizeHScroll is called.
                SizeF s = e.Graphics.MeasureString(drawString + "X", Font);
                m_widestItem = Math.Max(m_widestItem, (int)s.Width + kIconWidth);
                HorizontalExtent = m_widestItem;
            }

            e.DrawFocusRectangle();
        }

        const int kIconWidth = 18;

        /// <summary>
        /// Only items drawn after this call contribute to the new width.
        /// </summary>
        public void ResizeHScroll()
        {
            m_widestItem = 0;
            Invalidate();
        }

        /// <summary>
        /// The checks run in priority order: finished, then pool, then elimination, then
        /// registration. For a registration round the event counts as closed or open only when the
        /// event is dated today; otherwise it stays PreReg. For example, an event tomorrow with
        /// registration open still gets the plain dot.
        /// </summary>
        public void SetItemState(FencingEvent ev)
        {
            EventState state = EventState.PreReg;
            if (ev.IsFinished)
                state = EventState.Finished;
            else if (ev.CurrentRound.RoundType == RoundType.Pool)
                state = EventState.Pool;
            else if (ev.CurrentRound.RoundType == RoundType.Elimination)
                state = EventState.DE;
            else if (ev.CurrentRound.RoundType == RoundType.Registration)
            {
                if (DateTime.Now.Date == ev.DateAndTime.Date)
                {
                    if (ev.IsRegistrationClosed)
                        state = EventState.RegClosed;
                    else if (ev.IsRegistrationOpen)
                        state = EventState.RegOpen;
                }
            }

            m_eventStates[ev.ID] = state;
        }

        public void ResetState()
        {
            m_eventStates.Clear();
        }
    }
}
