using ValneTix.Model.Core;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// Score entry for a mixed-gender team match; the same relay layout as TeamMatchScoreControl.
    /// </summary>
    internal class MGTeamMatchScoreControl : TeamMatchScoreControl
    {
        public void Initialize(MixedGenderTeamMatch match, bool bReadOnly)
        {
            Initialize(match, bReadOnly, true);
        }
    }
}
