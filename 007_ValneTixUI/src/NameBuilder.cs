using System;
using System.Text;

using ValneTix.Common;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Builds the names shown for fencers, teams and referees: the long form is
    /// "LAST Suffix First (Nick) M.", the short form "LAST Suffix First". Last names are
    /// upper-cased when NamesUppercase is set. An instance serves the model and presenters through
    /// their name builder interfaces.
    /// </summary>
    internal class NameBuilder : ICompetitorNameBuilder, IRefereeNameBuilder
    {
        [FTPreference("Display")]
        public static bool NamesUppercase = true;

        #region Static builders

        public static string BuildName(Competitor c, bool bLong = true)
        {
            Individual ind = c as Individual;
            if (ind != null)
                return bLong ? MakeLongName(ind.Fencer) : MakeShortName(ind.Fencer);
            return c.ToString();
        }

        public static string BuildName(Referee r, bool bLong = true)
        {
            return bLong ? MakeLongName(r.Person) : MakeShortName(r.Person);
        }

        public static string MakeLongName(Person p)
        {
            if (p == null)
                return "";

            StringBuilder bldr = new StringBuilder(MakeShortName(p));
            if (!String.IsNullOrEmpty(p.NickName) && String.Compare(p.FirstName, p.NickName, StringComparison.CurrentCultureIgnoreCase) != 0)
                bldr.AppendFormat(" ({0})", p.NickName);
            if (!String.IsNullOrEmpty(p.MiddleName))
                bldr.AppendFormat(" {0}.", p.MiddleName.Substring(0, 1));
            return bldr.ToString();
        }

        public static string MakeLongName(EventFencer ef)
        {
            return MakeLongName(ef.Fencer);
        }

        public static string MakeLongName(Referee r)
        {
            return MakeLongName(r.Person);
        }

        public static string MakeShortName(Person p)
        {
            if (p == null)
                return "";

            StringBuilder bldr = new StringBuilder();
            if (!String.IsNullOrEmpty(p.LastName))
            {
                bldr.Append(NamesUppercase ? p.LastName.ToUpper() : p.LastName);
                if (!String.IsNullOrEmpty(p.Suffix))
                    bldr.Append(" ").Append(p.Suffix);
            }
            if (!String.IsNullOrEmpty(p.FirstName))
            {
                if (bldr.Length > 0)
                    bldr.Append(" ");
                bldr.Append(p.FirstName);
            }
            return bldr.ToString();
        }

        public static string MakeShortName(EventFencer ef)
        {
            return MakeShortName(ef.Fencer);
        }

        /// <summary>
        /// Short name of a referee, followed by the country abbreviation when asked and known.
        /// </summary>
        public static string MakeShortName(Referee r, bool bWithCountry)
        {
            // A card given with no referee has none to name.
            if (r == null)
                return "";
            string name = MakeShortName(r.Person);
            if (bWithCountry && r.Country != null)
                name += " (" + r.Country.Abbreviation + ")";
            return name;
        }

        /// <summary>
        /// Long name followed by the fencer's hand, as "(L)" or "(R)".
        /// </summary>
        public static string MakeLongNameWithHand(EventFencer ef)
        {
            string hand = ef.Fencer.IsLeftHanded ? Strings.General_Left : Strings.General_Right;
            return String.Format("{0} ({1})", MakeLongName(ef.Fencer), hand.Substring(0, 1).ToUpper());
        }

        /// <summary>
        /// Appends the fencer's veteran age category in the event (V40, V50...), if any.
        /// </summary>
        public static string AddVetAge(EventFencer ef, string name)
        {
            string cat = ef.Fencer.GetVetAgeCategoryInEvent(ef.ParentCompetitor.ParentBaseEvent);
            return cat == null ? name : name + " " + cat;
        }

        /// <summary>
        /// Appends the fencer's wheelchair category (A, B or C), if any.
        /// </summary>
        public static string AddParaCategory(EventFencer ef, string name)
        {
            WheelchairCategory cat = ef.Fencer.IWASClassification;
            if (cat == WheelchairCategory.None || cat == WheelchairCategory.Combined)
                return name;
            return name + " (" + cat + ")";
        }

        #endregion

        #region ICompetitorNameBuilder, IRefereeNameBuilder

        public string BuildLong(Competitor c)
        {
            return BuildName(c, true);
        }

        public string BuildShort(Competitor c)
        {
            return BuildName(c, false);
        }

        public string BuildLong(EventFencer f)
        {
            return MakeLongName(f.Fencer);
        }

        public string BuildShort(EventFencer f)
        {
            return MakeShortName(f.Fencer);
        }

        public string BuildLong(Referee r)
        {
            return MakeLongName(r.Person);
        }

        public string BuildShort(Referee r)
        {
            return MakeShortName(r.Person);
        }

        #endregion
    }
}
