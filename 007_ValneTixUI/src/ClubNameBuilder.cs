using ValneTix.Model.Core;

namespace ValneTix.UI
{
    /// <summary>
    /// Builds the club text of a competitor from its primary and secondary club: the club names,
    /// or with bAbbrOnly the abbreviations, joined by " / ".
    /// </summary>
    internal static class ClubNameBuilder
    {
        public static string Build(FencingClub club1, FencingClub club2, bool bAbbrOnly)
        {
            string s1 = club1 == null ? "" : (bAbbrOnly ? club1.Abbreviation : club1.Name) ?? "";
            string s2 = club2 == null ? "" : (bAbbrOnly ? club2.Abbreviation : club2.Name) ?? "";
            if (s1.Length == 0)
                return s2;
            return s2.Length == 0 ? s1 : s1 + " / " + s2;
        }
    }
}
