/*
 * Loads an event classification chart from an XML file into static state, then uses it to classify
 * an event and to find the rating each finishing place earns. Initialize must run first: it fills
 * the group list, the four black-card and withdraw flags, the national-event override map and the
 * under-age abbreviation list, and every classification method reads these. Both classification
 * methods walk the groups from last to first and return the first group whose requirements hold or
 * that matches a national override. RatingAwarder takes a round's seeds, asks the chart for the
 * rating each place earns in the event's class, and keeps only ratings above what the competitor
 * held in the event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ValneTix.Model.Core
{
    public static class EventClassificationChart
    {
        /// <summary>
        /// Each call replaces the groups, overrides and under-age list, but each of the four flags
        /// keeps its earlier value when its element is absent. A missing required attribute throws:
        /// an int cast on a null attribute throws, and ToUpper or ToLower on a null string cast
        /// throws.
        /// </summary>
        public static void Initialize(string filename)
        {
            XNamespace ns = "http://www.valnetix.com";
            XElement xe = XElement.Load(filename);

            XElement bc = xe.Element(ns + "BlackCardAffectsNumComps");
            if (bc != null)
            {
                // The explicit bool conversion throws if the Value attribute is missing or is not
                // a valid XML boolean.
                s_bBlackCardAffectsNumComps = (bool)bc.Attribute("Value");
            }
            bc = xe.Element(ns + "BlackCardAffectsRatingsPresent");
            if (bc != null)
            {
                s_bBlackCardAffectsRatingsPresent = (bool)bc.Attribute("Value");
            }

            XElement wc = xe.Element(ns + "WithdrawAffectsNumComps");
            if (wc != null)
            {
                s_bWithdrawAffectsNumComps = (bool)wc.Attribute("Value");
            }
            wc = xe.Element(ns + "WithdrawAffectsRatingsPresent");
            if (wc != null)
            {
                s_bWithdrawAffectsRatingsPresent = (bool)wc.Attribute("Value");
            }

            // Groups are kept in file order, and the classification loops index from the end, so
            // the group listed last in the file is tried first.
            s_groups = new List<ECGroup>();
            foreach (XElement x in xe.Elements(ns + "Group"))
            {
                string name = ((string)x.Attribute("name")).ToUpper();
                int numMinFencers = (int)x.Attribute("minfencers");
                // The comparison ignores case, so "True" counts as true; any other text counts as
                // false.
                bool bAgeRestricted = (((string)x.Attribute("agerestricted")).ToLower() == "true");

                ECGroup group = new ECGroup(name, numMinFencers, bAgeRestricted);
                s_groups.Add(group);

                foreach (XElement r1 in x.Elements(ns + "RatedFencersRequired").Elements(ns + "Fencers"))
                {                        
                    string r1Rating = ((string)r1.Attribute("rating")).ToUpper();
                    int r1Count = (int)r1.Attribute("count");
                    // Only the first character of the upper-cased rating is kept, so "a" and "A"
                    // both become 'A'; an empty rating string throws.
                    group.AddRatedFencerRequirement(r1Rating[0], r1Count);
                }

                foreach (XElement r2 in x.Elements(ns + "RatedMustFinish").Elements(ns + "Top"))
                {
                    // Each Top element becomes one finish requirement for its num, and its nested
                    // Fencers elements then add rating counts to it.
                    ECFinishRequirement finishReq = new ECFinishRequirement((int)r2.Attribute("num"));
                    group.AddFinishRequirement(finishReq);
                    foreach (XElement r2f in r2.Elements(ns + "Fencers"))
                    {
                        string r2Rating = ((string)r2f.Attribute("rating")).ToUpper();
                        int r2Count = (int)r2f.Attribute("count");
                        finishReq.AddRatingRequirement(r2Count, r2Rating[0]);
                    }
                }

                foreach (XElement award in x.Elements(ns + "ClassificationsAwarded").Elements(ns + "Place"))
                {
                    int start = (int)award.Attribute("start");
                    int end = (int)award.Attribute("end");
                    string rating = ((string)award.Attribute("rating")).ToUpper();
                    group.AddRatingAward(start, end, rating[0]);
                }
            }

            //parse overrides
            s_overrides = new Dictionary<UsfaEventLevel, string>();
            foreach(XElement e in xe.Elements(ns + "NationalEventOverride"))
            {
                // Enum.Parse here is case-sensitive and throws on a level name the enum does not
                // define.
                UsfaEventLevel level = (UsfaEventLevel)Enum.Parse(typeof(UsfaEventLevel), ((string)e.Attribute("level")));
                string atleast = (string)e.Attribute("atleast");
                // Dictionary.Add throws if two overrides name the same level.
                s_overrides.Add(level, atleast);
            }

            //parse underage event list
            s_underageAbbrs = new List<string>();
            foreach(XElement e in xe.Elements(ns + "UnderAgeEvents").Elements(ns + "Event"))
            {
                string abbr = (string)e.Attribute("abbr");
                // Stored upper-cased so IsUnderageEvent can match abbreviations without regard to
                // case.
                s_underageAbbrs.Add(abbr.ToUpper());
            }
        }

        /// <summary>
        /// Group names are stored upper-cased, so this lookup ignores the case of the argument; it
        /// returns null when nothing matches and throws on a null name.
        /// </summary>
        private static ECGroup GetGroup(string name)
        {
            foreach (ECGroup g in s_groups)
            {
                if (name.ToUpper() == g.Name)
                {
                    return g;
                }
            }
            return null;
        }

        /// <summary>
        /// "Unrated" comes first, followed by the loaded group names in file order.
        /// </summary>
        public static IEnumerable<string> GetGroupNames()
        {
            List<string> names = new List<string>();
            names.Add("Unrated");
            foreach (ECGroup g in s_groups)
            {
                names.Add(g.Name);
            }            
            return names;
        }

        public static string GetPredictedClassification(IEnumerable<Competitor> indList, IEnumerable<Competitor> excluded, IEnumerable<Competitor> withdrew, AgeLimit eventAge, UsfaEventLevel eventLevel, 
                                  WheelchairCategory chair, bool bIsNationalEvent)
        {
            // Any wheelchair category other than None skips the loop and yields "Unrated".
            if (chair == WheelchairCategory.None)
            {
                //is it under - age event, skip all age restricted groups (Y10, Y12, Y14, Y16, Y18)
                bool bIsUnderage = IsUnderageEvent(eventAge);

                //order of priority is e, d, c, b, a, unrated
                string nationalOvr = string.Empty;
                // When the override applies, nationalOvr names a group that is returned even if
                // its requirements fail, so it acts as a floor; otherwise it stays empty and
                // matches no group name.
                if (bIsNationalEvent && s_overrides.ContainsKey(eventLevel))
                    nationalOvr = s_overrides[eventLevel];

                // With groups loaded as X, Y, Z, the loop tests Z, then Y, then X. Only fencer
                // counts are checked here, not where rated fencers placed. If none passes and none
                // matches the override, the result is "Unrated".
                for (int i = s_groups.Count - 1; i >= 0; i--)
                {
                    ECGroup g = s_groups[i];

                    // skip determination if age restricted event and age restricted group
                    if (bIsUnderage && g.AgeRestricted) { continue; }

                    //if requirements are satisfied then return this group
                    if (g.AreRequiredFencersPresent(indList, excluded, withdrew, s_bBlackCardAffectsRatingsPresent, s_bBlackCardAffectsNumComps, s_bWithdrawAffectsRatingsPresent, s_bWithdrawAffectsNumComps))
                        return g.Name;

                    //if national event override applies the classification to unrated events, return it here
                    if(g.Name == nationalOvr)
                        return g.Name;
                }
               
            }
            return "Unrated";
        }

        /// <summary>
        /// Unlike the prediction, wheelchair events are not treated separately here, and a group
        /// must pass both the fencer-count test and the rated-placer test.
        /// </summary>
        public static string GetFinalClassification(IEnumerable<Competitor> indList, IEnumerable<Competitor> excluded, IEnumerable<Competitor> withdrew, AgeLimit eventAge, UsfaEventLevel eventLevel,
                                  bool bIsNationalEvent)
        {
            //is it under - age event, skip all age restricted groups (Y10, Y12, Y14, Y16, Y18)
            bool bIsUnderage = IsUnderageEvent(eventAge);

            string nationalOvr = string.Empty;
            if (bIsNationalEvent && s_overrides.ContainsKey(eventLevel))
                nationalOvr = s_overrides[eventLevel];

            //order of priority is e, d, c, b, a, unrated
            for (int i = s_groups.Count - 1; i >= 0; i--)
            {
                ECGroup g = s_groups[i];
                //skip determination if age restricted event and age restricted group
                if (bIsUnderage && g.AgeRestricted) { continue; }

                // Both tests run for every group that is not skipped, even when the first already
                // fails.
                bool bHasNumFencersRequired = g.AreRequiredFencersPresent(indList, excluded, withdrew, s_bBlackCardAffectsRatingsPresent, s_bBlackCardAffectsNumComps, s_bWithdrawAffectsRatingsPresent, s_bWithdrawAffectsNumComps);
                bool bAreRequiredPlacersPresent = g.DidRatedFencersPlace(indList, excluded, withdrew, s_bBlackCardAffectsRatingsPresent, s_bBlackCardAffectsNumComps, s_bWithdrawAffectsRatingsPresent, s_bWithdrawAffectsNumComps);

                //if requirements are satisfied then return this group
                if (bHasNumFencersRequired && bAreRequiredPlacersPresent)
                    return g.Name;

                //if national event override applies the classification to unrated previously,
                //return it here. Otherwise the final classification stays unrated
                if (g.Name == nationalOvr)
                    return g.Name;
            }
            
            return "Unrated";
        }

        /// <summary>
        /// Any name not found among the loaded groups gives 'U'. "Unrated" is one such name unless
        /// the file defines a group with that name.
        /// </summary>
        public static char GetAwardedRating(string groupName, int placeNum)
        {
            ECGroup group = GetGroup(groupName);
            if (group == null)
            {
                return 'U';
            }
            return group.GetAwardedRating(placeNum);
        }

        private static bool IsUnderageEvent(AgeLimit eventAge)
        {
            // An event with no age limit is never treated as under-age.
            if (eventAge == null)
            {
                return false;
            }
            return s_underageAbbrs.Contains(eventAge.Abbreviation.ToUpper());
        }

       
        /// <summary>
        /// Before Initialize runs, both lists are empty, so the classification methods return
        /// "Unrated" and GetAwardedRating returns 'U'.
        /// </summary>
        private static List<ECGroup> s_groups = new List<ECGroup>();
        private static List<string> s_underageAbbrs = new List<string>();
        /// <summary>
        /// These default to true and change only when Initialize finds the matching element.
        /// </summary>
        private static bool s_bBlackCardAffectsNumComps = true;
        private static bool s_bBlackCardAffectsRatingsPresent = true;
        private static bool s_bWithdrawAffectsNumComps = true;
        private static bool s_bWithdrawAffectsRatingsPresent = true;
        private static Dictionary<UsfaEventLevel, String> s_overrides = new Dictionary<UsfaEventLevel, String>();
    }

    /// <summary>
    /// this object supports calculating the proper ratings for a round
    /// </summary>
    public class RatingAwarder
    {
        private ValneTix.Model.Core.ResultsRound m_round;
        private IEnumerable<Competitor> m_eventCompetitors;
        private IEnumerable<Competitor> m_excluded;
        private string m_eventClass;
        private int m_eventYear;
        private bool m_bUnsanctioned;

        /// <summary>
        /// The year and sanctioned state are read from the parent event once, here; the
        /// Unsanctioned setter can override the latter afterwards.
        /// </summary>
        public RatingAwarder(ResultsRound round, IEnumerable<Competitor> comps, IEnumerable<Competitor> excluded, string ec)
        {
            m_round = round;
            m_eventCompetitors = comps;
            m_excluded = excluded;
            m_eventClass = ec;
            m_eventYear = round.ParentEvent.DateAndTime.Year;
            m_bUnsanctioned = !round.ParentEvent.Sanctioned;
        }

        public string EventClass
        {
            get
            {
                // The setter still stores the class, but while unsanctioned the getter reports
                // "Unrated".
                if (m_bUnsanctioned)
                {
                    return "Unrated";
                }
                return m_eventClass;
            }
            set { m_eventClass = value; }
        }

        public bool Unsanctioned
        {
            get { return m_bUnsanctioned; }
            set { m_bUnsanctioned = value; }
        }

        public Dictionary<Individual, Core.WeaponRating> GetProposedRatings(ValneTix.Model.Repository.IUnitOfWork uow)
        {
            Dictionary<Individual, Core.WeaponRating> ret = new Dictionary<Individual, Core.WeaponRating>();
            // Unsanctioned rounds propose no ratings, whatever class is set.
            if (m_bUnsanctioned)
            {
                return ret;
            }

            ValneTix.Model.Repository.IAuthorityRepository authRepo = Common.IoC.Resolve<ValneTix.Model.Repository.IAuthorityRepository>();
            IWeaponRatingFactory factory = AuthDataFactory.GetAuthData("USFA").WeaponRatingFactory;
            // Each competitor is cast to Individual by the foreach.
            foreach (Individual ind in m_eventCompetitors)
            {
                //skip over excluded
                if (m_excluded.Contains(ind))
                {
                    continue;
                }

                // Seed.Value is the finishing place passed to the chart below.
                Seed s = m_round.GetSeed(ind);

                //Skip over DNFs
                if(s.DidNotFinish)
                {
                    continue;
                }

                // The raw m_eventClass is passed here, not the EventClass property, and the result
                // depends only on the place.
                char pr = EventClassificationChart.GetAwardedRating(m_eventClass, s.Value);
                if (pr != 'U')
                {
                    // The rating letter is followed by the event's year; for example, 'B' earned
                    // at an event held in year Y becomes "B" followed by Y.
                    string sPropRating = string.Format("{0}{1}", pr, m_eventYear);
                    Core.WeaponRating propRating = factory.Create(m_round.ParentEvent.Weapon, sPropRating, uow, authRepo);
                    // Only a strictly higher rating is proposed, so equal or lower ratings add
                    // nothing. Dictionary.Add throws if the same individual appears twice in the
                    // competitor list.
                    if (propRating > ind.RatingInEvent)
                    {
                        ret.Add(ind, propRating);
                    }
                }
            }
            return ret;
        }
      
    }
}
