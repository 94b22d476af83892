/*
 * Models a mixed-gender team match between a right team and a left team: eight encounters filled
 * from twelve fencer slots. Each side has two men, two women and one reserve of each gender.
 * SetDefaults empties the slots, rebuilds the encounter list with new GUIDs and bumps the
 * encounter version. SetFencerPositions later fills the slots from a position map, renumbers the
 * encounters through SetMatchOrder, and then resolves each encounter's fencers through
 * PosToFencer. m_bRight1234 records which team holds positions 1 to 4, and every pairing is
 * swapped between sides according to it. LastChange combines the match's own timestamp with each
 * encounter's timestamp.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ValneTix;

using ValneTix.Common;

using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	public class MixedGenderTeamMatch : FTEntity, ITeamMatch
	{
		private Bout m_bout;
		private Team m_teamRight;
		private Team m_teamLeft;
		private int m_quickID;

		/// <summary>
		/// True when the right team holds positions 1 to 4 and the 12 and 34 reserves. False swaps
		/// every pairing, so the right team holds 5 to 8.
		/// </summary>
		private bool m_bRight1234 = true;
		private bool m_bDidSideDraw;

		/// <summary>
		/// Slots 1 and 2 hold men and 3 and 4 hold women, with a male and a female reserve for that
		/// side. Slots 5 to 8 and their two reserves repeat the pattern for the other side.
		/// </summary>
		private EventFencer m_fencerM1;
		private EventFencer m_fencerM2;
		private EventFencer m_fencerF3;
		private EventFencer m_fencerF4;
		private EventFencer m_fencerMRes12;
		private EventFencer m_fencerFRes34;
		private EventFencer m_fencerM5;
		private EventFencer m_fencerM6;
		private EventFencer m_fencerF7;
		private EventFencer m_fencerF8;
		private EventFencer m_fencerMRes56;
		private EventFencer m_fencerFRes78;
		
		/// <summary>
		/// Incremented each time SetDefaults rebuilds the encounter list.
		/// </summary>
		private int m_encVersion = 0;
		private DateTime m_lastChange = DateTime.UtcNow;
		private IList<MixedGenderTeamEncounter> m_encounters = new List<MixedGenderTeamEncounter>();

		/// <summary>
		/// Each pair is (position on the 1–4 side, position on the 5–8 side) for encounters 0 to 7.
		/// The men-first order alternates men and women, starting with men, so each fencer fences
		/// twice, once against each same-gender opponent. The women-first order swaps each adjacent
		/// pair, so (2,5),(3,7) becomes (3,7),(2,5).
		/// </summary>
		public static readonly Tuple<int, int>[] MatchOrderMenFirst = new[] { new Tuple<int, int>(2, 5), new Tuple<int, int>(3, 7), new Tuple<int, int>(1, 6), new Tuple<int, int>(4, 8), new Tuple<int, int>(1, 5), new Tuple<int, int>(3, 8), new Tuple<int, int>(2, 6), new Tuple<int, int>(4, 7) };
		public static readonly Tuple<int, int>[] MatchOrderWomenFirst = new[] { new Tuple<int, int>(3, 7), new Tuple<int, int>(2, 5), new Tuple<int, int>(4, 8), new Tuple<int, int>(1, 6), new Tuple<int, int>(3, 8), new Tuple<int, int>(1, 5), new Tuple<int, int>(4, 7), new Tuple<int, int>(2, 6) };

		public enum TeamPositions
		{
			Pos1 = 0,
			Pos2,
			Pos3,
			Pos4,
			Res12Male,
			Res34Female,
			Pos5,
			Pos6,
			Pos7,
			Pos8,
			Res56Male,
			Res78Female,
		}

		// NHibernate.
		[UsedImplicitlyAttribute]
		protected MixedGenderTeamMatch()
		{
        }

		public MixedGenderTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
		{
			m_teamRight = teamRight;
			m_teamLeft = teamLeft;
			m_bout = bout;
			m_quickID = quickID;
		}

		/// <summary>
		/// Resets the match: empties every slot, picks which side holds 1 to 4, and rebuilds eight
		/// encounters in men-first order. The slots were just cleared, so PosToFencer returns null
		/// and every new encounter starts without fencers.
		/// </summary>
		public virtual void SetDefaults(bool bRandomSide)
		{
			m_fencerM1 = null;
			m_fencerM2 = null;
			m_fencerF3 = null;
			m_fencerF4 = null;
			m_fencerMRes12 = null;
			m_fencerFRes34 = null;
			m_fencerM5 = null;
			m_fencerM6 = null;
			m_fencerF7 = null;
			m_fencerF8 = null;
			m_fencerMRes56 = null;
			m_fencerFRes78 = null;

			if (bRandomSide)
			{
				// The right team holds 1 to 4 only when the draw returns 0.
				m_bRight1234 = RandomNumber.Next(2) == 0;
			}
			else
			{
				m_bRight1234 = true;
			}

			m_encounters.Clear();
			m_encVersion++;
			for (int i = 0; i < NumEncounters; i++)
			{
				// Example for encounter 0, pair (2,5). If the right team is on 1 to 4, it gets 2
				// and the left gets 5. Otherwise the right gets 5 and the left gets 2.
				int numRight = m_bRight1234 ? MatchOrderMenFirst[i].Item1 : MatchOrderMenFirst[i].Item2;
 				int numLeft =  m_bRight1234 ? MatchOrderMenFirst[i].Item2 : MatchOrderMenFirst[i].Item1;
				EventFencer fencerRight = PosToFencer(numRight);
				EventFencer fencerLeft = PosToFencer(numLeft);
				m_encounters.Add(new MixedGenderTeamEncounter(this, i, numRight, numLeft, fencerRight, fencerLeft, Guid.NewGuid()));
			}

			m_lastChange = DateTime.UtcNow;
		}

		public virtual int NumEncounters { get { return 8; } }

		public virtual Bout ParentBout { get { return m_bout; } }

		public virtual Team TeamLeft { get { return m_teamLeft; } }

		public virtual Team TeamRight { get { return m_teamRight; } }

		public virtual int QuickID { get { return m_quickID; } }

		public virtual IEnumerable<MixedGenderTeamEncounter> Encounters { get { return m_encounters; } }

		public virtual bool RightIs1234 { get { return m_bRight1234; } }

		public virtual EventFencer FencerM1 { get { return m_fencerM1; } }

		public virtual EventFencer FencerM2 { get { return m_fencerM2; } }

		public virtual EventFencer FencerF3 { get { return m_fencerF3; } }

		public virtual EventFencer FencerF4 { get { return m_fencerF4; } }

		public virtual EventFencer FencerMRes12 { get { return m_fencerMRes12; } }

		public virtual EventFencer FencerFRes34 { get { return m_fencerFRes34; } }

		public virtual EventFencer FencerM5 { get { return m_fencerM5; } }

		public virtual EventFencer FencerM6 { get { return m_fencerM6; } }

		public virtual EventFencer FencerF7 { get { return m_fencerF7; } }

		public virtual EventFencer FencerF8 { get { return m_fencerF8; } }

		public virtual EventFencer FencerMRes56 { get { return m_fencerMRes56; } }

		public virtual EventFencer FencerFRes78 { get { return m_fencerFRes78; } }

		/// <summary>
		/// Builds a new list on each read, in the order male 1–2, female 3–4, male 5–6, female 7–8
		/// reserve, and skips empty slots.
		/// </summary>
		public virtual IEnumerable<EventFencer> AllReserves
		{ 
			get 
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (m_fencerMRes12 != null)
					reserves.Add(m_fencerMRes12);
				if (m_fencerFRes34 != null)
					reserves.Add(m_fencerFRes34);
				if (m_fencerMRes56 != null)
					reserves.Add(m_fencerMRes56);
				if (m_fencerFRes78 != null)
					reserves.Add(m_fencerFRes78);
				return reserves;
			} 
		}

		/// <summary>
		/// When the right team holds 1 to 4, the left team holds the 5–8 reserves; otherwise it
		/// holds the 1–4 reserves. RightReserves mirrors this.
		/// </summary>
		public virtual IEnumerable<EventFencer> LeftReserves
		{
			get
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (m_bRight1234)
				{
					if (m_fencerMRes56 != null)
						reserves.Add(m_fencerMRes56);
					if (m_fencerFRes78 != null)
						reserves.Add(m_fencerFRes78);
				}
				else
				{
					if (m_fencerMRes12 != null)
						reserves.Add(m_fencerMRes12);
					if (m_fencerFRes34 != null)
						reserves.Add(m_fencerFRes34);
				}
				return reserves;
			}
		}

		public virtual IEnumerable<EventFencer> RightReserves
		{
			get
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (m_bRight1234)
				{
					if (m_fencerMRes12 != null)
						reserves.Add(m_fencerMRes12);
					if (m_fencerFRes34 != null)
						reserves.Add(m_fencerFRes34);
				}
				else
				{
					if (m_fencerMRes56 != null)
						reserves.Add(m_fencerMRes56);
					if (m_fencerFRes78 != null)
						reserves.Add(m_fencerFRes78);
				}
				return reserves;
			}
		}

        public virtual bool AnyFencersSet
        {
            get
            {
                return m_fencerM1 != null || m_fencerM2 != null ||
                       m_fencerF3 != null || m_fencerF4 != null ||
                       m_fencerM5 != null || m_fencerM6 != null ||
                       m_fencerF7 != null || m_fencerF8 != null ||
                       m_fencerMRes12 != null || m_fencerFRes34 != null ||
                       m_fencerMRes56 != null || m_fencerFRes78 != null;
            }
        }

        public virtual bool DidSideDraw
        {
            get
            {
                return m_bDidSideDraw;
            }
            set
            {
                if (value != m_bDidSideDraw)
                {
                    m_bDidSideDraw = value;
                    m_lastChange = DateTime.UtcNow;
                }
            }
        }

		/// <summary>
		/// The zero-based index goes straight into the list, so it must be below the count built by
		/// SetDefaults.
		/// </summary>
		public virtual ITeamEncounter GetEncounter(int index)
		{
			return m_encounters[index];
		}

		public virtual void ClearMatchScores()
		{
			ClearMatchScores(m_teamRight);
			ClearMatchScores(m_teamLeft);
		}

		/// <summary>
		/// Sets -1, the no-score marker, on every encounter for one side. Any competitor other than
		/// the right team clears the left side.
		/// </summary>
		public virtual void ClearMatchScores(Competitor t)
		{
			foreach (MixedGenderTeamEncounter enc in m_encounters)
			{
				if (t == m_teamRight)
				{
					enc.ScoreRight = -1;
				}
				else
				{
					enc.ScoreLeft = -1;
				}
			}
		}

		/// <summary>
		/// Writes only into the last encounter, which therefore holds the match score. The list
		/// must not be empty, because Last throws on an empty sequence.
		/// </summary>
		public virtual void SetMatchScore(Competitor t, int score)
		{
			MixedGenderTeamEncounter matchEnc = m_encounters.Last();
			if (t == m_teamRight)
				matchEnc.ScoreRight = score;
			else
				matchEnc.ScoreLeft = score;
		}

		/// <summary>
		/// Clears all twelve slots first, so any position missing from the map stays empty, then
		/// fills the slots the map names; keys outside the enum are ignored. SetMatchOrder must
		/// renumber the encounters before UpdateFencersInEncounters resolves fencers from those
		/// numbers. Otherwise the encounters would get fencers for the old numbering.
		/// </summary>
		public virtual void SetFencerPositions(Dictionary<TeamPositions, EventFencer> fensAtPos, bool bRightIs1234, bool bMenFirst)
		{
			m_bRight1234 = bRightIs1234;
			m_fencerM1 = null;
			m_fencerM2 = null;
			m_fencerF3 = null;
			m_fencerF4 = null;
            m_fencerM5 = null;
            m_fencerM6 = null;
            m_fencerF7 = null;
            m_fencerF8 = null;
			m_fencerMRes12 = null;
			m_fencerFRes34 = null;
            m_fencerMRes56 = null;
            m_fencerFRes78 = null;

			foreach (TeamPositions pos in fensAtPos.Keys)
			{
				var f = fensAtPos[pos];
				switch (pos)
				{
					case TeamPositions.Pos1: m_fencerM1 = f; break;
					case TeamPositions.Pos2: m_fencerM2 = f; break;
					case TeamPositions.Pos3: m_fencerF3 = f; break;
					case TeamPositions.Pos4: m_fencerF4 = f; break;
					case TeamPositions.Res12Male: m_fencerMRes12 = f; break;
                    case TeamPositions.Res34Female: m_fencerFRes34 = f; break;
                    case TeamPositions.Pos5: m_fencerM5 = f; break;
                    case TeamPositions.Pos6: m_fencerM6 = f; break;
                    case TeamPositions.Pos7: m_fencerF7 = f; break;
                    case TeamPositions.Pos8: m_fencerF8 = f; break;
                    case TeamPositions.Res56Male: m_fencerMRes56 = f; break;
                    case TeamPositions.Res78Female: m_fencerFRes78 = f; break;
                    default: break;
				}
			}

			SetMatchOrder(bMenFirst);
			UpdateFencersInEncounters();
			m_lastChange = DateTime.UtcNow;
		}

		/// <summary>
		/// Rewrites each encounter's slot numbers from the chosen order, swapping each pair when
		/// the left team holds 1 to 4. It indexes encounters 0 to 7, so the eight encounters must
		/// already exist. Fencers are not updated here.
		/// </summary>
		public virtual void SetMatchOrder(bool bMenFirst)
		{
			for (int i = 0; i < NumEncounters; i++)
			{
				MixedGenderTeamEncounter enc = m_encounters[i];

				var matchOrder = bMenFirst ? MatchOrderMenFirst : MatchOrderWomenFirst;

				int numRight = matchOrder[i].Item1;
				int numLeft = matchOrder[i].Item2;
				if (m_bRight1234)
				{
					enc.NumRight = numRight;
					enc.NumLeft = numLeft;
				}
				else
				{
					enc.NumRight = numLeft;
					enc.NumLeft = numRight;
				}
			}
			m_lastChange = DateTime.UtcNow;
		}

		private void UpdateFencersInEncounters()
		{
			foreach (MixedGenderTeamEncounter enc in m_encounters)
			{
				enc.FencerLeft = PosToFencer(enc.NumLeft);
				enc.FencerRight = PosToFencer(enc.NumRight);
			}
		}

		/// <summary>
		/// Returns 1 to 8 for a main slot, 0 for any reserve slot and -1 when the fencer is in no
		/// slot. Slots are compared with == in the order shown, so a null argument matches the
		/// first empty slot.
		/// </summary>
		public virtual int GetFencerPosition(EventFencer f)
		{
			if (m_fencerM1 == f) return 1;
			if (m_fencerM2 == f) return 2;
			if (m_fencerF3 == f) return 3;
			if (m_fencerF4 == f) return 4;
            if (m_fencerM5 == f) return 5;
            if (m_fencerM6 == f) return 6;
            if (m_fencerF7 == f) return 7;
            if (m_fencerF8 == f) return 8;
			if (m_fencerMRes12 == f) return 0;
            if (m_fencerMRes56 == f) return 0;
            if (m_fencerFRes34 == f) return 0;
            if (m_fencerFRes78 == f) return 0;
            return -1;
		}

		/// <summary>
		/// Only 1 to 8 map to fencers. Zero, negative or larger numbers give null, so reserves are
		/// never returned.
		/// </summary>
		public virtual EventFencer PosToFencer(int posNum)
		{
			switch (posNum)
			{
				case 1: return m_fencerM1;
				case 2: return m_fencerM2;
				case 3: return m_fencerF3;
				case 4: return m_fencerF4;
				case 5: return m_fencerM5;
				case 6: return m_fencerM6;
				case 7: return m_fencerF7;
				case 8: return m_fencerF8;
				default: return null;
			}
		}

		/// <summary>
		/// The latest of the match's own timestamp and every encounter's LastChangeForSave, so
		/// editing any encounter also moves the match's change time.
		/// </summary>
		public virtual DateTime LastChange
		{
			get
			{
				DateTime lastChange = m_lastChange;
				foreach (MixedGenderTeamEncounter d in m_encounters)
				{
					DateTime dLastChange = d.LastChangeForSave;
					if (dLastChange > lastChange)
					{
						lastChange = dLastChange;
					}
				}
				return lastChange;
			}
		}

		public virtual int EncounterVersion { get { return m_encVersion; } }
	}
}
