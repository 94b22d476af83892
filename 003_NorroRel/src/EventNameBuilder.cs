/*
 * Turns an Event into a display name. A null event gives an empty string, and a non-empty AltName
 * is returned as is. Otherwise six pieces are built: level, age, para, team, gender and weapon.
 * Each maps a fixed API string to text, and any value it doesn't recognise gives an empty piece.
 * The pieces are then handed, with a format string from resources, to EventNameFormatter.Format.
 */
using ValneTix.Api.v1;
using ValneTix.Common;
using NorroRel.Properties;

namespace NorroRel
{
    public static class EventNameBuilder
    {
        public static string BuildEventName(Event ev)
        {
            if (ev == null)
            {
                return "";
            }

            if (!string.IsNullOrEmpty(ev.AltName))
            {
                return ev.AltName;
            }

            string level = BuildLevelName(ev.RatingLevel);

            string age = string.Empty;
            if (!string.IsNullOrEmpty(ev.AgeLimit))
            {
                age = ev.AgeLimit;
                // "Senior" is dropped when a level or a wheelchair value is present. For example,
                // DivII plus Senior gives level "Div II" and an empty age. Any other AgeLimit,
                // such as "Veteran", is kept verbatim.
                if (ev.AgeLimit == "Senior")
                {
                    if (!string.IsNullOrEmpty(level) || !string.IsNullOrEmpty(ev.Wheelchair))
                    {
                        age = string.Empty;
                    }
                }
            }

            string para = string.Empty;
            if (!string.IsNullOrEmpty(ev.Wheelchair))
            {
                // Any non-empty Wheelchair value, even one not listed here, has already removed
                // "Senior" above. An unlisted value leaves para empty.
                switch (ev.Wheelchair)
                {
                    case "Combined":
                        para = Resources.EventNameBuilder_Parafencing;
                        break;
                    case "A":
                        para = Resources.EventNameBuilder_Parafencing_A;
                        break;
                    case "B":
                        para = Resources.EventNameBuilder_Parafencing_B;
                        break;
                    case "C":
                        para = Resources.EventNameBuilder_Parafencing_C;
                        break;
                }
            }

            //Teams
            string teams = string.Empty;
            // Only the exact EventType "Team" adds the team text. The match is case-sensitive.
            if (ev.EventType == "Team")
            {
                teams = Resources.EventNameBuilder_Team;
            }
           
            string gender = BuildGenderName(ev.GenderMix);
            string weapon = BuildWeaponName(ev.Weapon, ev.TeamType);

            // Empty pieces are still passed, always in the order level, age, para, teams, gender,
            // weapon.
            return EventNameFormatter.Format(Resources.EventNameBuilder_FormatString, level, age, para, teams,gender, weapon);
        }

        private static string BuildGenderName(string gender)
        {
            switch (gender)
            {
                    
                case "Mens":
                    return Resources.EventNameBuilder_Mens;
                case "Womens":
                    return Resources.EventNameBuilder_Womens;
                case "Mixed":
                    return Resources.EventNameBuilder_Mixed;
            }

            return string.Empty;
        }

        private static string BuildWeaponName(string weap, string tt)
        {
            // TeamType "SixWeapon" takes precedence, so the Weapon value is ignored for those
            // events.
            if (tt == "SixWeapon")
            {
                return Resources.EventNameBuilder__3Weapon;
            }
            switch (weap)
            {
                case "Foil":
                    return Resources.EventNameBuilder_Foil;
                case "Epee":
                    return Resources.EventNameBuilder_Epee;
                case "Saber":
                    return Resources.EventNameBuilder_Saber;
            }

            return string.Empty;
        }

        private static string BuildLevelName(string lev)
        {
            // Unlike the other pieces, these labels are literal strings and are not looked up in
            // resources. Null or unknown levels give "", which also lets a "Senior" age survive.
            switch (lev)
            {
                case "Unrated":
                    return "Unrated";
                case "EAndUnder":
                    return "E & Under";
                case "DivIII":
                    return "Div III";
                case "DivII":
                    return "Div II";
                case "DivI":
                    return "Div I";
                case "DivIA":
                    return "Div I-A";
                default:
                    return "";
            }
        }
    }
}
