using System;
using ValneTix.Common;
using JetBrains.Annotations;

namespace ValneTix.Model.Core
{
	///<summary>A set of properties used to construct a new <see cref="FencingEvent">FencingEvents</see>.</summary>
	public class NewEventParams
	{
		#region Fields
		private SeedStrategy m_defaultIndSeedStrategy;
		private bool m_bIsTeamEvent;
		/// <summary>
		/// This default does not go through ClampDate; only assignments through DateAndTime do.
		/// </summary>
		private DateTime m_dateTime = DateTime.Now;
		#endregion

		#region Constructors
		///<summary>Constructs a new object with the specified default seed strategy for an individual event.</summary>
		///<param name="defIndSeedStrat">Default seed strategy to use for individual events.</param>
		public NewEventParams(SeedStrategy defIndSeedStrat)
		{
			// Kept so that switching IsTeamEvent back to false restores the individual strategy.
			m_defaultIndSeedStrategy = defIndSeedStrat;

			SeedStrategy = defIndSeedStrat;
			GenderMix = GenderMix.Mixed;
			Weapon = Weapon.Foil;
			AgeLimit = null;
			EntryFee = 0;
			Wheelchair = WheelchairCategory.None;
			FormatID = "POOL_DE";
			ScratchExcluded = true;
			UseAflRules = false;
			EventLevel = UsfaEventLevel.Open;
			QualRuleID = 0;
			AutoFormat = true;
			FIEType = FIEEventType.None;
			TeamType = Core.TeamType.None;
		}
		#endregion

		#region Public Members
		///<summary>Whether or not the event is a team event.</summary>
		///
		///<remarks><para>The <see cref="SeedStrategy"/> will automatically be changed to the correct
		///seed strategy when <see cref="IsTeamEvent"/> changes.</para></remarks>
		public bool IsTeamEvent
		{
			get{return m_bIsTeamEvent;}
			set
			{
				//only mess with the seed strategy if it's changing
				if (value != m_bIsTeamEvent)
				{
					m_bIsTeamEvent = value;
					// A team event drops the qualification rule and takes its seed strategy from
					// TeamType at this moment. Set TeamType first, because changing it afterwards
					// does not update the strategy.
					if(m_bIsTeamEvent)
					{
						QualRuleID = 0; 
						if (TeamType == TeamType.ABC)
							SeedStrategy = new SeedStrategy(SeedStrategyType.SeedByTeamPoints, null, 0, null, null, null);
						else
							SeedStrategy = new SeedStrategy(SeedStrategyType.SeedByTeamRanks, null, 0, null, null, null);
					}
					else
					{
						// Going back to individual restores the default strategy and clears
						// TeamType, so IsNonRelayTeamEvent turns false.
						SeedStrategy = m_defaultIndSeedStrategy;
						TeamType = Core.TeamType.None;
					}
				}
			}
		}

		public virtual bool IsNonRelayTeamEvent
		{
			// True only for team events of type ABC.
			get { return m_bIsTeamEvent && TeamType == TeamType.ABC; }
		}

		///<summary>The date and time of the event.</summary>
		public DateTime DateAndTime
		{
			get
			{
				return m_dateTime;
			}
			set
			{
				// Every assigned date is passed through ClampDate before it is stored.
				m_dateTime = DateTimeUtil.ClampDate(value);
			}
		}

		///<summary>The <see cref="GenderMix"/> of the event.</summary>
		public GenderMix GenderMix {get; set;}

		///<summary>The <see cref="Weapon"/> of the event.</summary>
		public Weapon Weapon {get; set;}

		///<summary>The <see cref="Model.AgeLimit"/> of the event.</summary>
		///<remarks>If <c>null</c>, the age limit is "None".</remarks>
		public AgeLimit AgeLimit {get; set;}

		///<summary>The entry fee of the event.</summary>
		///<remarks>This is a value of the amount of money, not a percentage.</remarks>
		public float EntryFee {get; set;}

		///<summary>The <see cref="WheelchairCategory"/> of the event.</summary>
		public WheelchairCategory Wheelchair {get; set;}

		///<summary>The <see cref="Model.SeedStrategy"/> of the event.</summary>
		public SeedStrategy SeedStrategy {get; set;}

		///<summary>Whether or not the event is ScratchExcluded.</summary>
		///
		///<seealso cref="AutoScratchExclude"/>
		public bool ScratchExcluded {get; set;}

		///<summary>Whether or not to use the Alternate Facing Movement rules</summary>
		public bool UseAflRules {get; set;}

		///<summary>The <see cref="Model.UsfaEventLevel"/> of the event.</summary>
		public UsfaEventLevel EventLevel {get; set;}
		
		///<summary>The ID of the qualification rule.</summary>
		///
		///<remarks><para>The ID of the qualification rule is used only if the event is a team event.</para></remarks>
		public int QualRuleID {get; set;}

		///<summary>The ID of the event format.</summary>
		///
		///<remarks><para>This format ID is used to construct a bracket format for individual events,
		///and a round format for team events.</para></remarks>
		public String FormatID {get; set;}

		///<summary>Whether or not to use an event's default format.</summary>
		public bool AutoFormat {get; set;}

		public FIEEventType FIEType {get; set;}

		public TeamType TeamType {get; set; }
		#endregion

	}
}
