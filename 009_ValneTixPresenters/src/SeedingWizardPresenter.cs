/*
 * Runs the seeding wizard as a state machine and turns the user's answers into a seed strategy.
 * RunWizard asks the view to show one page per state. Each Next pushes the state onto a history
 * stack and asks ChangeToNextState for the following page; Back pops the stack. The view fills the
 * shared SeedingWizardData. The transition functions read that data, often build a SeedingRule
 * into it, and return null after Summary to end the loop. CreateStrategy then maps that rule and
 * the tournament's point lists to a SeedStrategy. Individual events and team events follow
 * separate transition tables.
 */
using System.Collections.Generic;
using System.Linq;
using log4net;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
	public class SeedingWizardPresenter : UowPresenter
	{
		private ISeedingWizardView m_view;
		private Tournament m_tourn;
		private TeamType m_teamType;
		private IAuthorityData m_authData;
		private SeedingWizardData m_data;
		/// <summary>
		/// Pages already passed with Next, used to go Back. Back only pops; it does not undo any
		/// rule that a later transition already stored in m_data.
		/// </summary>
		private Stack<SeedingWizardState> m_stateStack = new Stack<SeedingWizardState>();

        /// <summary>
        /// Whether any standard rules exist for the tournament's authority decides the first
        /// individual page.
        /// </summary>
        private IEnumerable<SeedingRule> m_standardRules;

        public SeedingWizardPresenter(ISeedingWizardView view, IUnitOfWork existingUow, Tournament t, TeamType teamType)
			: base(existingUow)
		{
			m_view = view;
			m_tourn = t;
			m_teamType = teamType;
			m_data = new SeedingWizardData();
            m_authData = AuthDataFactory.GetAuthData(t.Authority);
            m_standardRules = SeedingRules.GetRules(t.Authority);
		}

		public SeedingWizardData Data
		{
			get { return m_data; }
		}

		public Tournament Tournament
		{
			get { return m_tourn; }
		}

		public TeamType TeamType
		{
			get { return m_teamType; }
		}

		public IEnumerable<PointList> GetPointLists()
		{
			return m_tourn.PointLists;
		}

		public PointList OnNewPointList()
		{
			return m_view.EditNewPointList();
		}

		/// <summary>
		/// Cancel returns null at once. The view is told whether Back is possible from whether the
		/// history stack has any state, since popping an empty stack has nothing to return. Neither
		/// transition table has a branch for Summary, so Next on the summary page yields null and
		/// ends the loop.
		/// </summary>
		public SeedStrategy RunWizard()
		{
			SeedingWizardState? state = ChangeToNextState(null);
			while (state != null)
			{
				WizardAction wa = m_view.ShowWizardPage(state.Value, (m_stateStack.Count > 0));
				if (wa == WizardAction.Cancel)
					return null;
				else if (wa == WizardAction.Back)
					state = m_stateStack.Pop();
				else
				{
					m_stateStack.Push(state.Value);
					state = ChangeToNextState(state);
				}
			}

			return CreateStrategy();
		}

		/// <summary>
		/// Every event type other than individual is routed to the team table. The localized
		/// custom-rule text becomes the display name of each custom rule built here.
		/// </summary>
		private SeedingWizardState? ChangeToNextState(SeedingWizardState? curState)
		{
			SeedingWizardState? retVal = null;

            if(m_teamType != TeamType.INDIVIDUAL)
                return ChangeToNextTeamState(curState);

            string customStr = StringRepository.GetString(StringCode.CustomRule);

			// On the first page: if standard rules exist, the user picks standard or custom.
			// Otherwise, if the authority has a weapon rating factory, the custom type page
			// follows. Failing both, it goes straight to choosing rank-only point lists.
			if (curState == null)
			{
				if (m_standardRules.Any())
				{
					m_data.CustomSeeding = false;
					retVal = SeedingWizardState.SelectType;
				}
				else if (m_authData.WeaponRatingFactory != null)
				{
					m_data.CustomSeeding = true;
					retVal = SeedingWizardState.SelectCustomType;
				}
				else // rating, but no weapon rating means ManyLists
				{
					m_data.CustomSeeding = true;
					retVal = SeedingWizardState.SelectRanksOnlyLists;
				}
			}
			else if (curState == SeedingWizardState.SelectType)
			{
                // The SelectStandardRule branch below builds no rule, so m_data.Rule stays as the
                // view left it.
                if(m_data.CustomSeeding)
                {
                    if (m_authData.WeaponRatingFactory == null) // rating, but no weapon rating means ManyLists
                        retVal = SeedingWizardState.SelectRanksOnlyLists;
                    else
                        retVal = SeedingWizardState.SelectCustomType;
                }
                else
				    retVal = SeedingWizardState.SelectStandardRule;                    
			}
			else if (curState == SeedingWizardState.SelectCustomType)
			{
				// Without rank, the rule is Straight with no point lists. With rank but no rating,
				// only lists are picked. With both, a primary list and protected count come next.
				if (!m_data.UseRank)
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.Straight, string.Empty, string.Empty, 0,
                                                    null, null);
                    retVal = SeedingWizardState.Summary;
				}
				else if(!m_data.UseRating)
					retVal = SeedingWizardState.SelectRanksOnlyLists;
				else
                    retVal = SeedingWizardState.SelectPrimaryList;
			}
            else if (curState == SeedingWizardState.SelectStandardRule)
            {
                retVal = SeedingWizardState.Summary;
            }
			else if(curState == SeedingWizardState.SelectRanksOnlyLists)
			{
				// want null instead of the same point list
				if (m_data.SecondaryPoints == m_data.PrimaryPoints)
					m_data.SecondaryPoints = null;

				if (m_data.SecondaryPoints == null)
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.Serpentine, m_data.PrimaryPoints.Abbreviation,
						string.Empty, 0,
                                                    null, null);
				}
				else
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.ManyLists, m_data.PrimaryPoints.Abbreviation, 
						m_data.SecondaryPoints.Abbreviation, 0,
                                                    null, null);
				}

				retVal = SeedingWizardState.Summary;
			}
			else if (curState == SeedingWizardState.SelectPrimaryList)
			{
				// A positive protected count ends the wizard with ProtectThenSerp. Zero moves on
				// to an optional secondary list.
				if (m_data.NumProtected > 0)
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.ProtectThenSerp, m_data.PrimaryPoints.Abbreviation, string.Empty, m_data.NumProtected,
                                                    null, null);
					retVal = SeedingWizardState.Summary;
				}
				else
					retVal = SeedingWizardState.SelectSecondaryList;
			}
			else if (curState == SeedingWizardState.SelectSecondaryList)
			{
				// No secondary list gives ProtectThenSerp with zero protected; a secondary list
				// gives ProtectThenManyLists with both abbreviations.
				if (m_data.SecondaryPoints == null)
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.ProtectThenSerp, m_data.PrimaryPoints.Abbreviation, string.Empty, 0,
                                                    null, null);
				}
				else
				{
					m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.ProtectThenManyLists, m_data.PrimaryPoints.Abbreviation, 
														m_data.SecondaryPoints.Abbreviation, 0,
                                                    null, null);
				}
				retVal = SeedingWizardState.Summary;
			}


			return retVal;
		}

        /// <summary>
        /// Team events always start on the team type page. The flags are tested in a fixed order:
        /// team rank, team points, results from another event, six weapon, then veterans. Only the
        /// first true one is used. If none is set, the user must pick a team point list.
        /// </summary>
        private SeedingWizardState? ChangeToNextTeamState(SeedingWizardState? curState)
        {
            SeedingWizardState? retVal = null;
            string customStr = StringRepository.GetString(StringCode.CustomRule);

            if (curState == null)
            {
                retVal = SeedingWizardState.SelectTeamType;
            }
            else if (curState == SeedingWizardState.SelectTeamType)
            {
                if(m_data.UseTeamRank)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.TeamRank, string.Empty, string.Empty, 0,
                                                    null, null);
                    retVal = SeedingWizardState.Summary;
                }
                else if(m_data.UseTeamPoints)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.TeamPoints, string.Empty, string.Empty, 0,
                                                    null, null);
                    retVal = SeedingWizardState.Summary;
                }
                else if(m_data.UseResultsFromEvent != null)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.CopyResultsFromEvent, string.Empty, string.Empty, 0,
                                                    m_data.UseResultsFromEvent, m_data.UseResultsFromEvent2);
                    retVal = SeedingWizardState.Summary;
                }
                else if (m_data.UseSixWeapon)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.SixWeaponTeamSeeding, string.Empty, string.Empty, 0,
                                                    null, null);
                    retVal = SeedingWizardState.Summary;
                }
                else if(m_data.UseVetTeamSeeding)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.VetsTeamSeeding, string.Empty, string.Empty, 0,
                                                    null, null);
                    retVal = SeedingWizardState.Summary;
                }
                else
                    retVal = SeedingWizardState.SelectTeamPointList;
            }
            else if (curState == SeedingWizardState.SelectTeamPointList)
            {
                // Gender ranks take precedence; otherwise the USFA points flag chooses between
                // UsfaTeamPoints and SerpentineTeams, all on the primary list.
                if(m_data.UseGenderRanks)
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr, SeedStrategyType.SerpGenderRanks,
                                                    m_data.PrimaryPoints.Abbreviation, string.Empty, 0,
                                                    null, null);
                }
                else
                {
                    m_data.Rule = new SeedingRule("CUSTOM", m_tourn.Authority.Abbreviation, customStr,
                        (m_data.UseTeamUsfaPoints ? SeedStrategyType.UsfaTeamPoints : SeedStrategyType.SerpentineTeams),
                                                    m_data.PrimaryPoints.Abbreviation, string.Empty, 0,
                                                    null, null);
                }

                retVal = SeedingWizardState.Summary;
            }

            return retVal;
        }

		/// <summary>
		/// Both lists are looked up by the rule's abbreviations before the switch. Each case then
		/// passes only the lists and protected count its type uses. Types with no case return null,
		/// and RunWizard returns that null just as on Cancel.
		/// </summary>
		private SeedStrategy CreateStrategy()
		{
			PointList pl1 = m_tourn.GetPointList(m_data.Rule.AuthListAbbr1);
			PointList pl2 = m_tourn.GetPointList(m_data.Rule.AuthListAbbr2);

			switch (m_data.Rule.StrategyType)
			{
				case SeedStrategyType.Straight:
					return new SeedStrategy(SeedStrategyType.Straight, null, 0, null, null, null);

				case SeedStrategyType.Serpentine:
					return new SeedStrategy(SeedStrategyType.Serpentine, pl1, 0, null, null, null);

				case SeedStrategyType.SweetRank:
					return new SeedStrategy(SeedStrategyType.SweetRank, pl1, 0, null, null, null);

                case SeedStrategyType.USRSweetRank:
                    return new SeedStrategy(SeedStrategyType.USRSweetRank, null, 0, null, null, null);

                // The three protect variants take their protected count from the rule, so a count
                // set on the primary list page reaches the strategy.
                case SeedStrategyType.ProtectThenSerp:
					return new SeedStrategy(SeedStrategyType.ProtectThenSerp, pl1, m_data.Rule.NumProt, null, null, null);

				case SeedStrategyType.Protect:
					return new SeedStrategy(SeedStrategyType.Protect, pl1, m_data.Rule.NumProt, null, null, null);

				case SeedStrategyType.ProtectTheoretical:
					return new SeedStrategy(SeedStrategyType.ProtectTheoretical, pl1, m_data.Rule.NumProt, null, null, null);

				case SeedStrategyType.ManyLists:
					return new SeedStrategy(SeedStrategyType.ManyLists, pl1, 0, pl2, null, null);

				// This case passes a protected count of zero, matching the zero the wizard stores
				// for this rule type.
				case SeedStrategyType.ProtectThenManyLists:
					return new SeedStrategy(SeedStrategyType.ProtectThenManyLists, pl1, 0, pl2, null, null);

				case SeedStrategyType.TeamRank:
					return new SeedStrategy(SeedStrategyType.TeamRank, null, 0, null, null, null);

				case SeedStrategyType.TeamPoints:
					return new SeedStrategy(SeedStrategyType.TeamPoints, null, 0, null, null, null);

				case SeedStrategyType.UsfaTeamPoints:
					return new SeedStrategy(SeedStrategyType.UsfaTeamPoints, pl1, 0, null, null, null);

                case SeedStrategyType.SerpGenderRanks:
                    return new SeedStrategy(SeedStrategyType.SerpGenderRanks, pl1, 0, null, null, null);

                // This strategy uses no point list; it carries the one or two source events from
                // the rule.
                case SeedStrategyType.CopyResultsFromEvent:
                    return new SeedStrategy(SeedStrategyType.CopyResultsFromEvent, null, 0, null,
                        m_data.Rule.SeedFromEvent, m_data.Rule.SeedFromEvent2);

                case SeedStrategyType.SerpentineTeams:
                    return new SeedStrategy(SeedStrategyType.SerpentineTeams, pl1, 0, null, null, null);

                case SeedStrategyType.SerpentineZoned:
                    return new SeedStrategy(SeedStrategyType.SerpentineZoned, null, 0, null, null, null);

                case SeedStrategyType.SixWeaponTeamSeeding:
                    return new SeedStrategy(SeedStrategyType.SixWeaponTeamSeeding, null, 0, null, null, null);

                case SeedStrategyType.VetsTeamSeeding:
                    return new SeedStrategy(SeedStrategyType.VetsTeamSeeding, null, 0, null, null, null);

                default:
					return null;
			}
		}
	}
}
