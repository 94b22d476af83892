using System.Linq;
using ValneTix.Model.Core;

namespace ValneTix.UI
{
    /// <summary>
    /// Builds the list of a team's members in alphabetical order, as "SMITH John, WONG Amy".
    /// </summary>
    internal static class TeamMemberListBuilder
    {
        public static string BuildMemberList(Team team)
        {
            return string.Join(", ", team.GetAllPeople(true).Select(p => NameBuilder.MakeShortName(p)));
        }
    }
}
