/*
 * Answers the prompts of an online membership check in the desktop UI. It shows an error box when
 * the service is unreachable, a yes/no confirmation, a dialog to pick one of several online
 * records for a local person, a modal log of changes and a closing message. The four sync
 * callbacks pass straight to one DBSyncFormLogic held for the life of the instance, so the club
 * matching, person matching and field updates of one check all reach the same object.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ValneTix.Model.Core;
using ValneTix.Model.DBSync;
using ValneTix.Model.Repository;
using ValneTix.UI.Properties;

namespace ValneTix.UI.Forms
{
    /// <summary>
    /// The screens of an online membership check: the offline notice, the confirmation, the choice
    /// between several online records, the changes made and the closing summary. Records that
    /// differ from the local database are synchronised through the usual sync dialogs.
    /// </summary>
    internal class WebMembershipResponder : IWebMembershipResponder
    {
        /// <summary>
        /// Shared by the four sync callbacks below, so every call made during one check reaches
        /// this single instance.
        /// </summary>
        private DBSyncFormLogic m_syncLogic = new DBSyncFormLogic(null, null, null, false);

        public void OnServiceOffline()
        {
            UIUtil.ShowError(Strings.WebMembershipResponder_UnableToConnect, "MemCheck");
        }

        /// <summary>
        /// bReferee picks the referee wording over the general one; numPeople is the first format
        /// argument of the chosen message.
        /// </summary>
        public bool ConfirmMemCheck(bool bReferee, int numPeople)
        {
            string msg = bReferee ? Strings.MemCheck_DoCheckRefs : Strings.MemCheck_DoCheck;
            return UIUtil.ShowYesNoPrompt(string.Format(msg, numPeople), Strings.WebMembershipResponder_Membership_Check, false);
        }

        /// <summary>
        /// Shows the matching dialog modally. A Cancel result sets bCancel and returns null; any
        /// other result returns the dialog's MatchedPerson, read before the using block disposes
        /// the dialog.
        /// </summary>
        public ExternalPerson SelectMatchingPerson(Person per, IEnumerable<ExternalPerson> choices, out bool bCancel)
        {
            using (MatchWebPersonForm dlg = new MatchWebPersonForm(per, choices))
            {
                bCancel = dlg.ShowDialog() == DialogResult.Cancel;
                return bCancel ? null : dlg.MatchedPerson;
            }
        }

        public void ShowSyncLog(IEnumerable<SyncLogEntry> log, FencingEvent ev, Tournament t, bool bReferee)
        {
            // Nothing changed, nothing to show.
            if (log == null || !log.Any())
                return;
            // The event, tournament and bReferee are handed to the dialog as they are, and the
            // dialog is disposed once the user closes it.
            using (SyncLogDisplayForm dlg = new SyncLogDisplayForm(log, ev, t, bReferee, false))
            {
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// Total events checked is format argument 0 and total fencers is argument 1, e.g. 3 and
        /// 48.
        /// </summary>
        public void ShowSummary(int numEventsChecked, int numFencersChecked)
        {
            UIUtil.ShowInfo(string.Format(Strings.WebMembershipResponder_MemcheckComplete, numEventsChecked, numFencersChecked),
                Strings.WebMembershipResponder_Membership_Check);
        }

        #region IDBSyncResponder

        // The check runs person by person, so there is no progress display to update.
        public void OnUpdateClubProgress(int percent, int numDone, int numTotal)
        {
        }

        public void OnUpdatePersonProgress(int percent, int numDone, int numTotal)
        {
        }

        /// <summary>
        /// Each sync callback only forwards its arguments to m_syncLogic and returns that answer
        /// unchanged, so any change to how records are synchronised belongs there.
        /// </summary>
        public bool OnSynchronizeClub(IUnitOfWork uow, FencingClub ftClub, ExternalClub extClub, IEnumerable<ClubSyncFields> fieldsToSync, ClubSynchronizer clubSync)
        {
            return m_syncLogic.SynchronizeClub(uow, ftClub, extClub, fieldsToSync, clubSync);
        }

        public bool OnSynchronizePerson(IUnitOfWork uow, Person ftPer, ExternalPerson extPer, IEnumerable<PersonSyncFields> fieldsToSync, PersonSynchronizer perSync, IDictionary<long, FencingClub> clubMap)
        {
            return m_syncLogic.SynchronizePerson(uow, ftPer, extPer, fieldsToSync, perSync, clubMap);
        }

        /// <summary>
        /// Returns the map the shared logic builds from the local candidate clubs listed for each
        /// external club.
        /// </summary>
        public Dictionary<ExternalClub, FencingClub> OnMatchSimilarClubs(Dictionary<ExternalClub, IEnumerable<FencingClub>> matchList)
        {
            return m_syncLogic.MatchSimilarClubs(matchList);
        }

        public Dictionary<ExternalPerson, Person> OnMatchSimilarPeople(Dictionary<ExternalPerson, IEnumerable<Person>> matchList, IDictionary<long, FencingClub> clubMap)
        {
            return m_syncLogic.MatchSimilarPeople(matchList, clubMap);
        }

        #endregion
    }
}
