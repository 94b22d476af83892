/*
 * Holds a bout result as a score plus a victory, defeat or undetermined state. It converts to and
 * from a compact text form in which a leading V or D is followed by the score, such as V5 or D3. A
 * new or cleared instance is undetermined with score -1 and renders as an empty string both from
 * ToString and from VDScore.
 */
using System;

using ValneTix;
using ValneTix.Common;

namespace ValneTix.Model.Core
{
	public class BoutScore
	{
		public enum ScoreState
		{
			Victory = 0,
			Defeat,
			Undetermined
		}

		public BoutScore()
		{

		}

		public BoutScore(int score, bool victory)
		{
			m_score = score;
			m_state = victory ? ScoreState.Victory : ScoreState.Defeat;
		}

		/// <summary>
		/// Null or empty text keeps the undetermined defaults. Any first character other than 'V'
		/// means defeat. The rest must parse as an integer, so "V" alone makes Int32.Parse throw.
		/// </summary>
		public BoutScore(string vdScore)
		{
			if (!String.IsNullOrEmpty(vdScore))
			{
				if (vdScore[0] == 'V')
					m_state = ScoreState.Victory;
				else
					m_state = ScoreState.Defeat;

				m_score = Int32.Parse(vdScore.Substring(1));
			}

		}

		public int Score
		{
			get { return m_score; }
		}

		public bool Victory
		{
			get { return m_state == ScoreState.Victory; }
		}

		public bool Defeat
		{
			get { return m_state == ScoreState.Defeat; }
		}

		public bool Undetermined
		{
			get { return m_state == ScoreState.Undetermined; }
		}

		public ScoreState State
		{
			get { return m_state; }
		}

		public void Set(BoutScore other)
		{
			m_score = other.m_score;
			m_state = other.m_state;
		}

		public void Set(int score, ScoreState state)
		{
			m_state = state;
			m_score = score;
		}

		public void Clear()
		{
			m_score = -1;
			m_state = ScoreState.Undetermined;
		}

		public override string ToString()
		{
			if (m_state == ScoreState.Undetermined)
				return String.Empty;
			else
				return m_score.ToString();
		}

		public string VDScore
		{
			get
			{
				if (m_state == ScoreState.Undetermined)
					return String.Empty;
				else
				{
					if (m_state == ScoreState.Defeat)
						return String.Format("D{0}", m_score);
					else
						return String.Format("V{0}", m_score);
				}
			}
		}

		private int m_score = -1;
		private ScoreState m_state = ScoreState.Undetermined;
	}
}
