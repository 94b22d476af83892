/*
 * Declares the single callback a mobile team setup screen needs: announcing a lost connection.
 */
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    public interface IMobileTeamSetupView
    {
        void AnnounceLostConnection();
    }
}
