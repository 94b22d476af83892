/*
 * Decides whether each person in a fencing event may compete and gathers those who may not.
 * GetEligibility runs its checks in a fixed order and returns at the first failure, so each person
 * gets a single reason. ValidateCompetitors hands the verifier to the event's AcceptVisitor and
 * casts the result to the dictionary that the Visit methods build from GetEligibility.
 * IsOnPointList lets an underage USFA fencer pass the age check when ranked on a younger
 * category's point list.
 */
using System.Collections.Generic;

namespace ValneTix.Model.Core
{
	public class EligibilityVerifier : IEventVisitor
	{
		private FencingEvent m_eventObj;
		private bool m_bCheckLevel;
		private bool m_bCheckGender;
		private bool m_bCheckAge;
		private bool m_bCheckCountry;

		/// <summary>
		/// Age, gender and level checks are on. The country check turns on only for a qualifier
		/// whose rule is found and does not allow foreign entrants.
		/// </summary>
		public EligibilityVerifier(FencingEvent ev)
		{
			this.m_eventObj = ev;
			m_bCheckAge = true;
			m_bCheckGender = true;
			m_bCheckLevel = true;
			m_bCheckCountry = false;

			if (ev.IsQualifier)
			{
				QualificationRule rule = QualificationRules.GetRule(ev.QualRuleID);
				if (rule != null && !rule.AllowForeign)
					m_bCheckCountry = true;
			}
		}

		public EligibilityVerifier(FencingEvent ev, bool bCheckGender, bool bCheckAge, bool bCheckLevel, bool bCheckCountry)
		{
			this.m_eventObj = ev;
			m_bCheckAge = bCheckAge;
			m_bCheckGender = bCheckGender;
			m_bCheckLevel = bCheckLevel;
			m_bCheckCountry = bCheckCountry;
		}

		/// <summary>
		/// Order of checks: country, gender, rating level, age, missing division, rating year. A
		/// later check runs only if every earlier one passed.
		/// </summary>
		public Eligibility GetEligibility(Person f)
		{
			if (m_bCheckCountry && f.Country != m_eventObj.Authority.Country)
				return Eligibility.Foreign;

			if (m_bCheckGender)
			{
				if (m_eventObj.GenderMix == GenderMix.Mens && !f.IsMale)
					return Eligibility.WrongGender;
				if (m_eventObj.GenderMix == GenderMix.Womens && f.IsMale)
					return Eligibility.WrongGender;
			}

			if (m_bCheckLevel && m_eventObj.Authority.Abbreviation == "USFA")
			{
				char chRating = LetterRatingFactory.GetLetterFromRating(f.GetWeaponRating(m_eventObj.Weapon, m_eventObj.Authority));
				if (m_eventObj.RatingLevel == UsfaEventLevel.Unrated)
				{
					if (chRating != 'U')
						return Eligibility.RatingTooHigh;
				}
				else if (m_eventObj.RatingLevel == UsfaEventLevel.EAndUnder)
				{
					if (chRating != 'U'
						&& chRating != 'E')
						return Eligibility.RatingTooHigh;
				}
				else if (m_eventObj.RatingLevel == UsfaEventLevel.DivIII)
				{
					if (chRating != 'U'
						&& chRating != 'E'
						&& chRating != 'D')
						return Eligibility.RatingTooHigh;
				}
				else if (m_eventObj.RatingLevel == UsfaEventLevel.DivII)
				{
					if (chRating != 'U'
						&& chRating != 'E'
						&& chRating != 'D'
						&& chRating != 'C')
						return Eligibility.RatingTooHigh;
				}
				else if (m_eventObj.RatingLevel == UsfaEventLevel.DivI)
				{
					if (chRating != 'A'
						&& chRating != 'B'
						&& chRating != 'C')
						return Eligibility.RatingTooLow;
				}
			}

			// Born before the minimum birthdate gives TooOld. A person without a birth date gets
			// BirthdateUnknown. Born after the maximum gives TooYoung, unless the event is USFA
			// and the fencer is on the younger category's point list.
			if (m_bCheckAge && m_eventObj.AgeLimit != null)
			{
				if (f.BirthDate == null)
					return Eligibility.BirthdateUnknown;
				if (f.BirthDate.Value < m_eventObj.AgeLimit.GetMinBirthdate(m_eventObj.DateAndTime, m_eventObj.SeasonYearOffset))
					return Eligibility.TooOld;

				if (f.BirthDate.Value > m_eventObj.AgeLimit.GetMaxBirthdate(m_eventObj.DateAndTime, m_eventObj.SeasonYearOffset))
				{
					if (m_eventObj.Authority.Abbreviation != "USFA" || !IsOnPointList(f))
						return Eligibility.TooYoung;
				}
			}

			// In a USFA event, a fencer whose country is USA must have a division. A null or other
			// country skips this check.
			if (m_eventObj.Authority.Abbreviation == "USFA"
				&& f.Country != null
				&& f.Country.Abbreviation == "USA"
				&& f.Division == null)
				return Eligibility.NoDivision;

			// Check to see if the fencer's rating is valid.
			if (m_eventObj.Authority.Abbreviation == "USFA")
			{
				// Months after July count toward the next season year, so an event in October of
				// year Y belongs to season Y+1. The season minus the rating's year must be 0 to 4:
				// a rating year of Y-3 gives 4 and passes, while Y-4 gives 5 and fails.
				int nEventSeasonYear = m_eventObj.DateAndTime.Year;
				if (m_eventObj.DateAndTime.Month > 7)
					++nEventSeasonYear;
				WeaponRating rating = f.GetWeaponRating(m_eventObj.Weapon, m_eventObj.Authority);
				if (rating != null)
				{
					int nRatingSeasonYear = nEventSeasonYear - LetterRatingFactory.GetYearFromRating(rating);
					if (nRatingSeasonYear < 0 || nRatingSeasonYear > 4)
						return Eligibility.InvalidRatingYear;
				}
			}

			return Eligibility.Eligible;
		}

		public Dictionary<Person, Eligibility> ValidateCompetitors()
		{
			return (Dictionary<Person, Eligibility>)m_eventObj.AcceptVisitor(this);
		}

		/// <summary>
		/// Only people who are not Eligible are added. If a person appears twice, the first result
		/// is kept.
		/// </summary>
		public object VisitIndividualEvent(IndividualEvent ev, params object[] args)
		{
			Dictionary<Person, Eligibility> dict = new Dictionary<Person, Eligibility>();
			foreach (Individual ind in ev.AbsentAndCheckedInCompetitors)
			{
				Person f = ind.Fencer;
				Eligibility eli = GetEligibility(f);
				if (eli != Eligibility.Eligible && !dict.ContainsKey(f))
					dict.Add(f, eli);
			}
			return dict;
		}

		/// <summary>
		/// Every person from each team's GetAllPeople(false) is checked. A person on several teams
		/// is listed once, with the first failing result.
		/// </summary>
		public object VisitTeamEvent(TeamEvent ev, params object[] args)
		{
			Dictionary<Person, Eligibility> dict = new Dictionary<Person, Eligibility>();
			foreach (Team t in ev.AbsentAndCheckedInCompetitors)
			{
				foreach (Person f in t.GetAllPeople(false))
				{
					Eligibility eli = GetEligibility(f);
					if (eli != Eligibility.Eligible && !dict.ContainsKey(f))
						dict.Add(f, eli);
				}
			}
			return dict;
		}

		/// <summary>
		/// Returns true only when the age category maps to a younger point list, the tournament has
		/// that list, and the person's rank value on it exceeds 0.0001. An unmapped category or a
		/// missing list gives false.
		/// </summary>
		private bool IsOnPointList(Person per)
		{
			if (m_eventObj.AgeLimit == null)
				return false;

			// Map the age category to the point list of the next younger category.
			string strPoint = null;
			switch (m_eventObj.AgeLimit.Abbreviation)
			{
				case "Y12": strPoint = "USFA Y10"; break;
				case "Y14": strPoint = "USFA Y12"; break;
				case "U16": strPoint = "USFA Y14"; break;
				case "CDT": strPoint = "USFA Y14"; break;
				case "U19": strPoint = "USFA Y14"; break;
				case "JR": strPoint = "USFA Y14"; break;
				case "SR": strPoint = "USFA JR"; break;
			}
			if (strPoint == null)
				return false;

			PointList pl = m_eventObj.ParentTournament.GetPointList(strPoint);
			if (pl == null)
				return false;
			RankValue rank = m_eventObj.ParentTournament.GetWeaponRanking(per, m_eventObj.Weapon, pl);
			return (rank != null && rank.Value > 0.0001f);
		}
	}
}
