/*
 * Runs a three-phase timed cycle on the UI thread. First comes a single pre-scroll delay. Then
 * scroll ticks repeat for as long as the OnScrollTick handler returns true. Last comes a single
 * post-scroll delay that ends by raising OnScrollDone. Only one of the three WinForms timers is
 * enabled at a time, and each tick handler hands control to the next phase.
 */
using System;
using System.Windows.Forms;

namespace NorroRel
{
	internal class Scroller
	{
		public Scroller()
		{
			m_preScrollTimer = new Timer();
			m_preScrollTimer.Enabled = false;
			m_preScrollTimer.Tick += new EventHandler(OnPreScrollTimerTick);

			m_scrollTimer = new Timer();
			m_scrollTimer.Enabled = false;
			m_scrollTimer.Tick += new EventHandler(OnScrollTimerTick);

			m_postScrollTimer = new Timer();
			m_postScrollTimer.Enabled = false;
			m_postScrollTimer.Tick += new EventHandler(OnPostScrollTimerTick);
		}

		public event ScrollTickFunc OnScrollTick;
		public event ScrollDoneFunc OnScrollDone;

		/// <summary>
		/// Intervals are in milliseconds, and WinForms timers reject values below 1. Calling Start
		/// while a cycle is running restarts it from the pre-scroll phase.
		/// </summary>
		public void Start(int preScroll, int scroll, int postScroll)
		{
			m_preScrollTimer.Interval = preScroll;
			m_scrollTimer.Interval = scroll;
			m_postScrollTimer.Interval = postScroll;

			m_preScrollTimer.Enabled = true;
			m_scrollTimer.Enabled = false;
			m_postScrollTimer.Enabled = false;
		}

		public void Stop()
		{
			m_preScrollTimer.Enabled = false;
			m_scrollTimer.Enabled = false;
			m_postScrollTimer.Enabled = false;
		}

		private void OnPreScrollTimerTick(object sender, EventArgs e)
		{
			m_preScrollTimer.Enabled = false;
			m_scrollTimer.Enabled = true;
			m_postScrollTimer.Enabled = false;
		}

		private void OnScrollTimerTick(object sender, EventArgs e)
		{
			// With no subscriber, bReset stays true, so scrolling continues until Stop is called.
			bool bReset = true;
			if (OnScrollTick != null)
				bReset = OnScrollTick();
			if (bReset)
				m_scrollTimer.Enabled = true;
			else
			{
				m_preScrollTimer.Enabled = false;
				m_scrollTimer.Enabled = false;
				m_postScrollTimer.Enabled = true;
			}
		}

		private void OnPostScrollTimerTick(object sender, EventArgs e)
		{
			Stop();
			if (OnScrollDone != null)
				OnScrollDone();
		}

		// Event handling delegate:
		public delegate bool ScrollTickFunc();
		public delegate void ScrollDoneFunc();

		// Maintain references to the timer objects:
		private Timer m_preScrollTimer;
		private Timer m_scrollTimer;
		private Timer m_postScrollTimer;
	}
}
