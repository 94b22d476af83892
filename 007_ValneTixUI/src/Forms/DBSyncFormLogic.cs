/*
 * Connects a database sync run to the UI. Progress callbacks update a label and a progress bar,
 * and each club or person sync request either opens a review dialog, applies external values
 * automatically, or does nothing, depending on a sync mode. That mode is fixed once, either by the
 * constructor flag or by prompting the user on the first sync call, and is then reused for every
 * later club and person. The match methods show a dialog and return the user's pairings, or null
 * if the dialog is cancelled.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using log4net;
using ValneTix.Model;
using ValneTix.Presenters;

namespace ValneTix.UI.Forms
{
	internal class DBSyncFormLogic
	{
		private Form m_form;
		private Label m_message;
		private ProgressBar m_progressBar;
		/// <summary>
		/// Once true, the mode is settled, so the mode selection dialog appears at most once per
		/// instance.
		/// </summary>
		private bool m_bDidSyncPrompt;
		private Model.DBSync.ObjectSyncMode m_syncMode;

		public DBSyncFormLogic(Form form, Label msg, ProgressBar prog, bool bAcceptExternal)
		{
			m_form = form;
			m_message = msg;
			m_progressBar = prog;

			// Passing true skips the mode prompt entirely, so every object later takes the
			// external values without a dialog.
			if (bAcceptExternal)
			{
				m_bDidSyncPrompt = true;
				m_syncMode = Model.DBSync.ObjectSyncMode.AcceptExternal;
			}
		}

		public void UpdateClubProgress(int percent, int numDone, int numTotal)
		{
			// The format arguments are the total first and the done count second; the resource
			// string's placeholders decide the order shown.
			m_message.Text = string.Format(Properties.Strings.DBSync_UpdatingClubs, numTotal, numDone);
			m_progressBar.Value = percent;
		}

		public void UpdaterPersonProgress(int percent, int numDone, int numTotal)
		{
			m_message.Text = string.Format(Properties.Strings.DBSync_UpdatingPeople, numTotal, numDone);
			m_progressBar.Value = percent;
		}

		/// <summary>
		/// Returns true only when the user cancels the club dialog, which tells the caller to stop.
		/// It returns false when the dialog completes, after an automatic sync, or when the mode
		/// does neither.
		/// </summary>
		public bool SynchronizeClub(Model.Repository.IUnitOfWork uow, Model.Core.FencingClub ftClub, 
			Model.DBSync.ExternalClub extClub, IEnumerable<Model.DBSync.ClubSyncFields> fieldsToSync,
			Model.DBSync.ClubSynchronizer clubSync)
		{
			if (ShouldShowSyncForm())
			{
				SyncClubForm frmSyncClub = new SyncClubForm(uow, ftClub, extClub, fieldsToSync);
				using (frmSyncClub)
				{
					if (frmSyncClub.ShowDialog(m_form) == DialogResult.Cancel)
						return true;
				}
			}
			else if (m_syncMode == Model.DBSync.ObjectSyncMode.AcceptExternal)
			{
				// Wraps the supplied synchronizer in a new one forced to AcceptExternal, so the
				// extClub values are applied to ftClub through uow.
				Model.DBSync.ClubSynchronizer autoClubSync = new Model.DBSync.ClubSynchronizer(uow, clubSync, Model.DBSync.ObjectSyncMode.AcceptExternal);
				autoClubSync.Synchronize(extClub, ftClub);
			}

			return false;
		}

		public Dictionary<Model.DBSync.ExternalClub, Model.Core.FencingClub> MatchSimilarClubs(
			Dictionary<Model.DBSync.ExternalClub, IEnumerable<Model.Core.FencingClub>> matchList)
		{
			MatchSimilarClubsForm frmMatchClubs = new MatchSimilarClubsForm(matchList, false);
			using (frmMatchClubs)
			{
				if (frmMatchClubs.ShowDialog(m_form) == DialogResult.Cancel)
					return null;

				return frmMatchClubs.MatchedClubs;
			}
		}

		public bool SynchronizePerson(Model.Repository.IUnitOfWork uow, Model.Core.Person ftPer, 
			Model.DBSync.ExternalPerson extPer, IEnumerable<Model.DBSync.PersonSyncFields> fieldsToSync,
			Model.DBSync.PersonSynchronizer perSync, IDictionary<long, Model.Core.FencingClub> clubMap)
		{
			if (ShouldShowSyncForm())
			{
				SyncPersonForm frmSyncPerson = new SyncPersonForm(uow, ftPer, extPer, fieldsToSync, perSync, clubMap);
				using(frmSyncPerson)
				{
					// When the form finds nothing to sync, it is disposed without being shown, and
					// false lets the caller continue.
					if (frmSyncPerson.NoFieldsToSync)
					{
						return false;
					}
					else if (frmSyncPerson.ShowDialog(m_form) == DialogResult.Cancel)
						return true;
				}
			}
			else if (m_syncMode == Model.DBSync.ObjectSyncMode.AcceptExternal)
			{
				Model.DBSync.PersonSynchronizer autoPersonSync = new Model.DBSync.PersonSynchronizer(uow, 
					perSync, Model.DBSync.ObjectSyncMode.AcceptExternal);

				autoPersonSync.Synchronize(extPer, ftPer, clubMap);
			}

			return false;
		}

		public Dictionary<Model.DBSync.ExternalPerson, Model.Core.Person> MatchSimilarPeople(Dictionary<Model.DBSync.ExternalPerson, IEnumerable<Model.Core.Person>> matchList, IDictionary<long, Model.Core.FencingClub> clubMap)
		{
			MatchSimilarPeopleForm frmMatchPeople = new MatchSimilarPeopleForm(matchList, clubMap);
			using (frmMatchPeople)
			{
				if (frmMatchPeople.ShowDialog(m_form) == DialogResult.Cancel)
					return null;

				return frmMatchPeople.MatchedPeople;
			}
		}

		/// <summary>
		/// Prompts only on the first call and caches the choice in m_syncMode. The dialog result is
		/// ignored, so closing the prompt still uses whatever GetSyncMode reports.
		/// </summary>
		private bool ShouldShowSyncForm()
		{
			if (!m_bDidSyncPrompt)
			{
				m_bDidSyncPrompt = true;
				SelectDBSyncModeForm frmSelDBSyncMode = new SelectDBSyncModeForm();
				using (frmSelDBSyncMode)
				{
					frmSelDBSyncMode.ShowDialog(m_form);
					m_syncMode = frmSelDBSyncMode.GetSyncMode();
				}
			}

			// Only the manual mode shows per-object dialogs. Any other mode falls through to the
			// caller's AcceptExternal check.
			return m_syncMode == Model.DBSync.ObjectSyncMode.ManualUnlessInternalUnknown;
		}
	}
}
