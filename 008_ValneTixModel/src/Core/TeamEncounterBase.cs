/*
 * Holds the shared state of one encounter in a team match: the slot number and fencer on each
 * side, each side's score, and penalty cards. Each setter writes only when the value actually
 * changes and then calls RecordChange(true), so assigning the same value again records nothing.
 * Scores start at -1, meaning not yet entered, and HasScores becomes true once either side differs
 * from -1. Subclasses supply the side labels.
 */
using System;
using System.Collections.Generic;
using ValneTix;

using ValneTix.Model.LiveResults;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	public abstract class TeamEncounterBase : FTPublishableEntity, ITeamEncounter, IPublishable
	{
		private int m_encIndex;
		protected int m_numRight;
		protected int m_numLeft;
		protected EventFencer m_fencerRight;
		protected EventFencer m_fencerLeft;
		/// <summary>
		/// -1 means no score has been entered. HasScores and the matches' ClearMatchScores depend
		/// on this value.
		/// </summary>
		protected int m_scoreRight = -1;
		protected int m_scoreLeft = -1;
        private IList<PenaltyCard> m_cards = new List<PenaltyCard>();

		// NHibernate.
		[UsedImplicitlyAttribute]
		protected TeamEncounterBase()
		{
		}

		protected TeamEncounterBase(int encIndex, int rightNum, int leftNum, EventFencer fencerRight, EventFencer fencerLeft, Guid guid)
			: base(guid)
		{
			m_encIndex = encIndex;
			m_numRight = rightNum;
			m_numLeft = leftNum;
			m_fencerRight = fencerRight;
			m_fencerLeft = fencerLeft;
		}

		/// <summary>
		/// The stored index is zero-based and the number returned is one-based, so index 0 is
		/// encounter 1.
		/// </summary>
		public virtual int EncounterNum { get { return m_encIndex + 1; } }

		/// <summary>
		/// Always empty here; assigned values are dropped.
		/// </summary>
		public virtual string AgeCategory
		{
			get { return ""; }
			set { }
		}

		public virtual int NumRight
		{
			get { return m_numRight; }
			set
			{
				if (value != m_numRight)
				{
					m_numRight = value;
					RecordChange(true);
				}
			}
		}

		public virtual int NumLeft
		{
			get { return m_numLeft; }
			set
			{
				if (value != m_numLeft)
				{
					m_numLeft = value;
					RecordChange(true);
				}
			}
		}

		public virtual EventFencer FencerRight
		{
			get { return m_fencerRight; }
			set
			{
				if (value != m_fencerRight)
				{
					m_fencerRight = value;
					RecordChange(true);
				}
			}
		}

		public virtual EventFencer FencerLeft
		{
			get { return m_fencerLeft; }
			set
			{
				if (value != m_fencerLeft)
				{
					m_fencerLeft = value;
					RecordChange(true);
				}
			}
		}

		public virtual int ScoreRight
		{
			get { return m_scoreRight; }
			set
			{
				if (value != m_scoreRight)
				{
					m_scoreRight = value;
					RecordChange(true);
				}
			}
		}

		public virtual int ScoreLeft
		{
			get { return m_scoreLeft; }
			set
			{
				if (value != m_scoreLeft)
				{
					m_scoreLeft = value;
					RecordChange(true);
				}
			}
		}

		public abstract string GetLeftPosition();

		public abstract string GetRightPosition();

		/// <summary>
		/// No per-side bout score exists at this level, so null is returned.
		/// </summary>
		public virtual BoutScore BoutScoreRight { get { return null; } }

		public virtual BoutScore BoutScoreLeft { get { return null; } }

        /// <summary>
        /// Returns the list itself. Callers add or remove cards on it directly, and RecordChange is
        /// not called when they do.
        /// </summary>
        public virtual IList<PenaltyCard> Cards { get { return m_cards; } }

		public virtual bool HasScores { get { return m_scoreLeft != -1 || m_scoreRight != -1; } }
    }
}
