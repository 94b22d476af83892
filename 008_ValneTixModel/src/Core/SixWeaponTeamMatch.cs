/*
 * Models a team match of six encounters. Each encounter pairs the two teams' members for one
 * weapon and gender, in saber, foil, epee order. Fencers are not stored in slots: the weapon and
 * gender properties look them up in each team's TeamMembers by WeaponOrReserve code and IsMale.
 * SetDefaults captures those lookups into newly built encounters. A team's reserve is its member
 * marked "R". IsSetup stands in for AnyFencersSet, and the side draw is always reported as done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using ValneTix;

using JetBrains.Annotations;
using log4net;

namespace ValneTix.Model.Core
{
	public class SixWeaponTeamMatch : FTEntity, ITeamMatch
	{
		private Bout m_bout;
		private Team m_teamRight;
		private Team m_teamLeft;
		private int m_quickID;
		/// <summary>
		/// Reported through AnyFencersSet. Its setter moves the change time only on an actual
		/// change.
		/// </summary>
		private bool m_bIsSetup;

		private int m_encVersion = 0;
		private DateTime m_lastChange = DateTime.UtcNow;
		private IList<SixWeaponTeamEncounter> m_encounters = new List<SixWeaponTeamEncounter>();

		// NHibernate.
		[UsedImplicitly]
		protected SixWeaponTeamMatch()
		{
		}

		public SixWeaponTeamMatch(Team teamRight, Team teamLeft, Bout bout, int quickID)
		{
			m_teamRight = teamRight;
			m_teamLeft = teamLeft;
			m_bout = bout;
			m_quickID = quickID;
		}

		/// <summary>
		/// Rebuilds the six encounters with new GUIDs, with each weapon's two genders back to back;
		/// bMenFirst decides which gender goes first. Both sides of encounter i get slot number
		/// i+1, so when men go first encounter 0 pairs the two male sabreurs as 1 against 1. Each
		/// lookup uses Single, which throws unless the team has exactly one member for that weapon
		/// and gender.
		/// </summary>
		public virtual void SetDefaults(bool bMenFirst)
		{
			m_encounters.Clear();
			m_encVersion++;
			if (bMenFirst)
			{
				m_encounters.Add(new SixWeaponTeamEncounter(this, 0, 1, 1, MaleSaberRight, MaleSaberLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 1, 2, 2, FemaleSaberRight, FemaleSaberLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 2, 3, 3, MaleFoilRight, MaleFoilLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 3, 4, 4, FemaleFoilRight, FemaleFoilLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 4, 5, 5, MaleEpeeRight, MaleEpeeLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 5, 6, 6, FemaleEpeeRight, FemaleEpeeLeft, Guid.NewGuid()));
			}
			else
			{
				m_encounters.Add(new SixWeaponTeamEncounter(this, 0, 1, 1, FemaleSaberRight, FemaleSaberLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 1, 2, 2, MaleSaberRight, MaleSaberLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 2, 3, 3, FemaleFoilRight, FemaleFoilLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 3, 4, 4, MaleFoilRight, MaleFoilLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 4, 5, 5, FemaleEpeeRight, FemaleEpeeLeft, Guid.NewGuid()));
				m_encounters.Add(new SixWeaponTeamEncounter(this, 5, 6, 6, MaleEpeeRight, MaleEpeeLeft, Guid.NewGuid()));
			}
			m_lastChange = DateTime.UtcNow;
		}

		public virtual int NumEncounters { get { return 6; } }

		public virtual Bout ParentBout { get { return m_bout; } }

		public virtual Team TeamLeft { get { return m_teamLeft; } }

		public virtual Team TeamRight { get { return m_teamRight; } }

		public virtual int QuickID { get { return m_quickID; } }

		public virtual bool IsSetup
		{
			get { return m_bIsSetup; }

			set
			{
				if (value != m_bIsSetup)
				{
					m_bIsSetup = value;
					m_lastChange = DateTime.UtcNow;
                }
			}
		}

		public virtual IEnumerable<SixWeaponTeamEncounter> Encounters { get { return m_encounters; } }

		/// <summary>
		/// Looks the member up again on every read, by weapon code "E", "F" or "S" and by IsMale.
		/// Single throws when there is no match or more than one.
		/// </summary>
		public virtual EventFencer MaleEpeeLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "E" && f.Fencer.IsMale); } }

		public virtual EventFencer MaleFoilLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "F" && f.Fencer.IsMale); } }

		public virtual EventFencer MaleSaberLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "S" && f.Fencer.IsMale); } }

		public virtual EventFencer FemaleEpeeLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "E" && !f.Fencer.IsMale); } }

		public virtual EventFencer FemaleFoilLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "F" && !f.Fencer.IsMale); } }

		public virtual EventFencer FemaleSaberLeft { get { return m_teamLeft.TeamMembers.Single(f => f.WeaponOrReserve == "S" && !f.Fencer.IsMale); } }

		/// <summary>
		/// SingleOrDefault gives null when the team has no member marked "R", and throws if it has
		/// more than one.
		/// </summary>
		public virtual EventFencer ReserveLeft { get { return m_teamLeft.TeamMembers.SingleOrDefault(f => f.WeaponOrReserve == "R"); } }

        /// <summary>
        /// Reads the last encounter's left fencer. Last throws if SetDefaults has not yet built the
        /// encounters.
        /// </summary>
        public virtual EventFencer LastEncounterFencerLeft { get { return m_encounters.Last().FencerLeft; } }

        public virtual EventFencer MaleEpeeRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "E" && f.Fencer.IsMale); } }

		public virtual EventFencer MaleFoilRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "F" && f.Fencer.IsMale); } }

		public virtual EventFencer MaleSaberRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "S" && f.Fencer.IsMale); } }

		public virtual EventFencer FemaleEpeeRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "E" && !f.Fencer.IsMale); } }

		public virtual EventFencer FemaleFoilRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "F" && !f.Fencer.IsMale); } }

		public virtual EventFencer FemaleSaberRight { get { return m_teamRight.TeamMembers.Single(f => f.WeaponOrReserve == "S" && !f.Fencer.IsMale); } }

		public virtual EventFencer ReserveRight { get { return m_teamRight.TeamMembers.SingleOrDefault(f => f.WeaponOrReserve == "R"); } }

        public virtual EventFencer LastEncounterFencerRight { get { return m_encounters.Last().FencerRight; } }

        /// <summary>
        /// The match has no fencer slots of its own, so the setup flag serves as the answer.
        /// </summary>
        public virtual bool AnyFencersSet { get { return IsSetup; } }

		/// <summary>
		/// Always reported as done; assigned values are discarded.
		/// </summary>
		public virtual bool DidSideDraw { get { return true; } set { } }

		/// <summary>
		/// Left reserve first, then right. Each property is evaluated twice, and each evaluation
		/// repeats its member lookup.
		/// </summary>
		public virtual IEnumerable<EventFencer> AllReserves
		{
			get
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (ReserveLeft != null)
					reserves.Add(ReserveLeft);
				if (ReserveRight != null)
					reserves.Add(ReserveRight);
				return reserves;
			}
		}

		public virtual IEnumerable<EventFencer> LeftReserves
		{
			get
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (ReserveLeft != null)
					reserves.Add(ReserveLeft);
				return reserves;
			}
		}

		public virtual IEnumerable<EventFencer> RightReserves
		{
			get
			{
				List<EventFencer> reserves = new List<EventFencer>();
				if (ReserveRight != null)
					reserves.Add(ReserveRight);
				return reserves;
			}
		}

		public virtual ITeamEncounter GetEncounter(int index)
		{
			return m_encounters[index];
		}

		/// <summary>
		/// Every fencer gets position 0 here, whatever its team or weapon.
		/// </summary>
		public virtual int GetFencerPosition(EventFencer f)
		{
			return 0;
		}

		public virtual void ClearMatchScores()
		{
			ClearMatchScores(m_teamRight);
			ClearMatchScores(m_teamLeft);
		}

		/// <summary>
		/// Uses the same -1 marker as the mixed match. Any competitor other than the right team
		/// clears the left scores.
		/// </summary>
		public virtual void ClearMatchScores(Competitor t)
		{
			foreach (SixWeaponTeamEncounter enc in m_encounters)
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
		/// Only the last encounter receives the score.
		/// </summary>
		public virtual void SetMatchScore(Competitor t, int score)
		{
			SixWeaponTeamEncounter matchEnc = m_encounters.Last();
			if (t == m_teamRight)
				matchEnc.ScoreRight = score;
			else
				matchEnc.ScoreLeft = score;
		}

		/// <summary>
		/// Latest of the match's own change time and every encounter's LastChangeForSave.
		/// </summary>
		public virtual DateTime LastChange
		{
			get
			{
				DateTime lastChange = m_lastChange;
				foreach (SixWeaponTeamEncounter d in m_encounters)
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
