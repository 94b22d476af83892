/*
 * Backs the live results settings view with one tournament, which the constructor loads through
 * the unit of work using the manager's TournamentID. GetTournamentUrl asks the live results server
 * for the tournament's URL on a thread-pool thread. It stores a usable answer in FTLiveURL and
 * hands the result to the view. SaveChanges flags the events in ForcePublishHLREvents for forced
 * publishing and then persists the tournament inside a transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using ValneTix.Model.Repository;
using ValneTix.Model.Core;
using System.Threading;
using System.Net;
using log4net;

namespace ValneTix.Presenters
{
    public class LiveResultsConfigPresenter : UowPresenter
    {
        LiveResultManager m_lrMgr;
        Tournament m_tourn;
        ILiveResultsConfigView m_view;

        /// <summary>
        /// Filled by callers through ForcePublishHLREvents; SaveChanges only reads it and never
        /// clears it.
        /// </summary>
        List<FencingEvent> m_hlrForcePublishEvents = new List<FencingEvent>();

        private static ILog s_log = LogManager.GetLogger(typeof(LiveResultsConfigPresenter));

        public LiveResultsConfigPresenter(LiveResultManager lrm, ILiveResultsConfigView view)
        {
            m_lrMgr = lrm;

            m_view = view;

            var tourneyRepo = ViewModelBase.GetRepository<ITournamentRepository>();
            m_tourn = tourneyRepo.GetByID(UnitOfWork, m_lrMgr.TournamentID);
        }

        public Tournament Tournament
        {
            get { return m_tourn; }
        }

        public IEnumerable<FencingEvent> Events
        {
            get { return m_tourn.Events; }
        }

        public bool HasDivisions
        {
            get
            {
                // There's an implicit assumption here that tournaments always have
                // authority bits set from start to finish.
                return AuthDataFactory.GetAuthData(m_tourn.Authority).HasDivisions;
            }
        }

        public LiveResultManager LiveResultManager
        {
            get { return m_lrMgr; }
        }

        public List<FencingEvent> ForcePublishHLREvents
        {
            get { return m_hlrForcePublishEvents; }
        }

        public bool ForcePublishHtml
        {
            get;
            set;
        }

        public bool ForcePublishHLRTournament
        {
            get;
            set;
        }

        public Country[] OnGetCountries()
        {
            var repoCountries = ViewModelBase.GetRepository<ICountryRepository>();
            return repoCountries.GetAllAlphabetical(UnitOfWork, false).ToArray();
        }

        // The GET and first-time PUT for a specific tournament with an unknown URL uses this function, to
        // attempt to locate the tournament event by GUID
        public void GetTournamentUrl(string ftLiveUrl)
        {
            // Returns at once; the request, and the callback into the view, run later on a pool
            // thread.
            ThreadPool.QueueUserWorkItem(GetTournamentUrlFunc, ftLiveUrl);
        }

        private void GetTournamentUrlFunc(object arg)
        {
            // The "N" format gives 32 hex digits with no hyphens, which are then uppercased.
            // Example: "3F2504E04F8911D39A0C0305E82C3301".
            var req = WebRequest.Create(((string)arg) + @"/api/tournaments/" + m_tourn.Guid.ToString("N").ToUpper());
            req.Method = "GET";
            // The timeout is 5000 ms. A timeout or HTTP error is only logged, and urlRet stays
            // null.
            req.Timeout = 5000;

            HttpWebResponse resp = null;
            StreamReader sr = null;
            string urlRet = null;
            try
            {
                resp = (HttpWebResponse)req.GetResponse();

                sr = new StreamReader(resp.GetResponseStream(), Encoding.UTF8);
                urlRet = sr.ReadToEnd();
            }
            catch (Exception ex)
            {
                s_log.ErrorFormat("Exception while getting tournament URL: {0}", ex.Message);
            }
            finally
            {
                if (sr != null)
                {
                    sr.Close();
                }

                if (resp != null)
                {
                    resp.Close();
                }
            }

            // Validate URL before we use it
            if (urlRet != null && !urlRet.ToLower().StartsWith("http", StringComparison.Ordinal))
            {
                urlRet = null;
            }

            // Only a usable URL overwrites FTLiveURL, and only in memory; it is stored when
            // SaveChanges persists the tournament.
            if (!string.IsNullOrEmpty(urlRet))
            {
                m_tourn.FTLiveURL = urlRet;
            }

            // Runs on the pool thread, not the caller's thread. The view receives null for every
            // failure case.
            m_view.SetTournamentUrl(urlRet);
        }

        public void SaveChanges()
        {
            // Flag the HLR requested events on this page
            foreach (var fe in m_hlrForcePublishEvents)
            {
                s_log.InfoFormat("Force HLR publish of {0} by user request", fe.GetUsfaEventCode());
                // Set before Persist so the flags are in place when the tournament is written.
                fe.ForcePublishNext = true;
            }

            // Write tournament changes
            var tourneyRepo = ViewModelBase.GetRepository<ITournamentRepository>();

            UnitOfWork.BeginTransaction();
            tourneyRepo.Persist(UnitOfWork, m_tourn);
            UnitOfWork.EndTransaction();
        }
    }
}
