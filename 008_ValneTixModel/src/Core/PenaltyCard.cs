/*
 * Records a penalty card given to a fencer, linked to a bout and a team encounter, with an index,
 * the referee, the card type and a reason. The copy constructor takes all seven properties from
 * another card. The parent bout and encounter are set only at construction, while the other five
 * properties stay publicly settable.
 */
using JetBrains.Annotations;

using ValneTix;

namespace ValneTix.Model.Core
{
	public class PenaltyCard : FTEntity
	{
		[UsedImplicitly]
		protected PenaltyCard()
		{

		}

		public PenaltyCard(Bout bout, TeamEncounterBase enc, int index, Person fencer, Referee r, 
			CardType card, string reason)
		{
			ParentBout = bout;
			ParentEncounter = enc;
			CardIndex = index;
			Fencer = fencer;
			Referee = r;
			Card = card;
			Reason = reason;
		}

		public PenaltyCard(PenaltyCard other)
		{
			ParentBout = other.ParentBout;
			ParentEncounter = other.ParentEncounter;
			CardIndex = other.CardIndex;
			Fencer = other.Fencer;
			Referee = other.Referee;
			Card = other.Card;
			Reason = other.Reason;
		}

		public virtual Bout ParentBout
		{
			get;
			protected set;
		}

		public virtual TeamEncounterBase ParentEncounter
		{
			get;
			protected set;
		}

		public virtual int CardIndex
		{
			get;
			set;
		}

		public virtual Person Fencer
		{
			get;
			set;
		}

		public virtual Referee Referee
		{
			get;
			set;
		}

		public virtual CardType Card
		{
			get;
			set;
		}

		public virtual string Reason
		{
			get;
			set;
		}
	}
}
