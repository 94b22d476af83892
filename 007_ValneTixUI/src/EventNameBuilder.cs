/*
 * Turns an event's fields into its display name and short code, using localized strings for most
 * parts and fixed English texts for rating levels. Build joins the level, age, para, team, gender
 * and weapon parts through a localized format string and then tidies the spacing. BuildEventCode
 * joins single-letter abbreviations. The gender, weapon and level helpers are public on their own
 * and are also used by Build.
 */
using System.Text.RegularExpressions;
using ValneTix.Model.Core;
using ValneTix.UI.Properties;

namespace ValneTix.UI
{
    /// <summary>
    /// Builds event names ("Div I Men's Epee", "Y14 Team Women's Foil") and short event codes
    /// ("ME", "WFT") from the event's level, age, para category, team, gender and weapon.
    /// </summary>
    internal static class EventNameBuilder
    {
        /// <summary>
        /// A non-empty AltName replaces the built name.
        /// </summary>
        public static string Build(FencingEvent ev)
        {
            // An alternative name is returned as it is, without any of the parts below.
            if (!string.IsNullOrEmpty(ev.AltName))
                return ev.AltName;

            string level = BuildLevelName(ev);

            // "Senior" is left out once a level or a para category says enough.
            string age = ev.AgeLimit == null ? "" : ev.AgeLimit.Name;
            if (age == "Senior" && (level.Length > 0 || ev.Wheelchair != WheelchairCategory.None))
                age = "";

            string para = "";
            // WheelchairCategory.None and any value not listed leave the para part empty.
            switch (ev.Wheelchair)
            {
                case WheelchairCategory.Combined:
                    para = Strings.EventNameBuilder_Parafencing;
                    break;
                case WheelchairCategory.A:
                    para = Strings.EventNameBuilder_Parafencing_A;
                    break;
                case WheelchairCategory.B:
                    para = Strings.EventNameBuilder_Parafencing_B;
                    break;
                case WheelchairCategory.C:
                    para = Strings.EventNameBuilder_Parafencing_C;
                    break;
            }

            string team = ev.Type == EventType.Team ? Strings.General_Team : "";

            // Empty parts leave extra spaces wherever the format string separates them; the regex
            // collapses each run of whitespace to one space, and Trim removes spaces at the ends.
            string name = string.Format(Strings.EventNameBuilder_FormatString, level, age, para, team,
                BuildGenderName(ev.GenderMix), BuildWeaponName(ev.Weapon, ev.TeamType));
            return Regex.Replace(name, @"\s+", " ").Trim();
        }

        /// <summary>
        /// Gender letter, weapon letter and, for teams, the team letter ("MF", "WET"); with bAge
        /// the age abbreviation follows ("MF Y14").
        /// </summary>
        public static string BuildEventCode(FencingEvent ev, bool bAge)
        {
            string gender;
            // Any gender mix other than Mens and Womens gets the mixed letter.
            switch (ev.GenderMix)
            {
                case GenderMix.Mens:
                    gender = Strings.General_GenderMixMens_SingleLetterAbbr;
                    break;
                case GenderMix.Womens:
                    gender = Strings.General_GenderMixWomens_SingleLetterAbbr;
                    break;
                default:
                    gender = Strings.General_GenderMixMixed_SingleLetterAbbr;
                    break;
            }

            string weapon;
            // Any weapon other than Foil and Epee gets the saber letter.
            switch (ev.Weapon)
            {
                case Weapon.Foil:
                    weapon = Strings.General_FoilAbbr;
                    break;
                case Weapon.Epee:
                    weapon = Strings.General_EpeeAbbr;
                    break;
                default:
                    weapon = Strings.General_SaberAbbr;
                    break;
            }

            string code = gender + weapon + (ev.Type == EventType.Team ? Strings.General_TeamEvent_SingleLetterAbbr : "");
            // The age abbreviation is added, after one space, only when asked for and when the
            // event has an age limit.
            if (bAge && ev.AgeLimit != null)
                code += " " + ev.AgeLimit.Abbreviation;
            return code;
        }

        public static string BuildWeaponName(Weapon weapon, TeamType teamType)
        {
            // A six-weapon team ignores the weapon and gets the three-weapon name.
            if (teamType == TeamType.SixWeapon)
                return Strings.General_3Weapon;

            switch (weapon)
            {
                case Weapon.Foil:
                    return Strings.General_Foil;
                case Weapon.Epee:
                    return Strings.General_Epee;
                default:
                    return Strings.General_Saber;
            }
        }

        public static string BuildGenderName(GenderMix gender)
        {
            switch (gender)
            {
                case GenderMix.Mens:
                    return Strings.General_Men;
                case GenderMix.Womens:
                    return Strings.General_Women;
                default:
                    return Strings.General_Mixed;
            }
        }

        /// <summary>
        /// Empty for an open event.
        /// </summary>
        public static string BuildLevelName(FencingEvent ev)
        {
            // Any level not listed, such as an open event, gives an empty string, which Build also
            // uses to decide whether to drop Senior.
            switch (ev.RatingLevel)
            {
                case UsfaEventLevel.Unrated:
                    return "Unrated";
                case UsfaEventLevel.EAndUnder:
                    return "E & Under";
                case UsfaEventLevel.DivIII:
                    return "Div III";
                case UsfaEventLevel.DivII:
                    return "Div II";
                case UsfaEventLevel.DivI:
                    return "Div I";
                case UsfaEventLevel.DivIA:
                    return "Div I-A";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Expects a non-null age limit; Build reads the same Name but allows a missing one.
        /// </summary>
        public static string BuildAgeLimitLongName(AgeLimit age)
        {
            return age.Name;
        }
    }
}
