/*
 * Sends hosted live-result data to a server, one post per collected item, on a worker thread. Each
 * item is keyed by a Guid, and its runtime type decides the endpoint and an optional sub-path,
 * giving paths such as "event/<guid>/results". The first exception stops the remaining posts and
 * is recorded both as an error flag and as the manager's LastError. At shutdown the flag is passed
 * to the completion callback, which the manager uses to set its state.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using ValneTix.Common;
using ValneTix.Model.Core;

using log4net;

namespace ValneTix.Model.LiveResults
{
    internal class HostedLiveResultPublisherThread : FTWorkerThread
    {
        ILog m_log = LogManager.GetLogger(typeof(HostedLiveResultPublisherThread));

        private LiveResultManager m_lrMgr;
        private List<KeyValuePair<Guid, object>> m_data;
        private ILiveResultDataSerializer m_serializer;
        /// <summary>
        /// Set when any post throws, and reported to m_completeFunc at shutdown.
        /// </summary>
        private bool m_bPublishError;
        private Action<bool> m_completeFunc;

        public HostedLiveResultPublisherThread(LiveResultManager lrMgr,
                                               ILiveResultDataSerializer ser,
                                               List<KeyValuePair<Guid, object>> data,
                                               Action<bool> completeFunc)
        {
            m_lrMgr = lrMgr;
            m_serializer = ser;
            m_data = data;
            m_completeFunc = completeFunc;
        }

        protected override bool OnThreadStartup(object stateInfo)
        {
            // Reset here so a failure from a previous run of this object cannot leak into this
            // one's completion report.
            m_bPublishError = false;
            m_log.Debug(string.Format("Started thread ID {0}",
                        Thread.CurrentThread.ManagedThreadId));

            return true;
        }

        protected override bool OnThreadUpdate(object stateInfo)
        {
            try
            {
                // All items are posted in a single pass, in list order; the method returns false
                // after that pass.
                foreach (var entry in m_data)
                {
                    string endpoint;
                    string subPath = null;
                    // The type tests run in order and the first match wins, so a value is routed
                    // by the earliest check it passes.
                    if (entry.Value is LRTournament) { endpoint = "tournament"; }
                    else if (entry.Value is LREvent) { endpoint = "event"; }
                    else if (entry.Value is LRRound) { endpoint = "round"; }
                    else if (entry.Value is LRCheckInList)
                    {
                        endpoint = "event";
                        subPath = "/checkin";
                    }
                    else if (entry.Value is LREventFormat)
                    {
                        endpoint = "event";
                        subPath = "/format";
                    }
                    else if (entry.Value is LRPrelimSeeding)
                    {
                        endpoint = "event";
                        subPath = "/prelimSeed";
                    }
                    else if (entry.Value is LRResults)
                    {
                        endpoint = "event";
                        subPath = "/results";
                    }
                    else if (entry.Value is LRRoundSeeding)
                    {
                        endpoint = "round";
                        subPath = "/seeding";
                    }
                    else if (entry.Value is LRStripAssignments)
                    {
                        endpoint = "round";
                        subPath = "/strips";
                    }
                    else if (entry.Value is LRPool) { endpoint = "pool"; }
                    else if (entry.Value is LRTree) { endpoint = "tableau"; }
                    else
                    {
                        // Items of unrecognised types are logged and skipped without marking the
                        // publish as failed.
                        m_log.Error("Unknown object type: " + entry.Value.GetType());
                        continue;
                    }

                    // The "N" format writes the Guid as 32 hex digits with no hyphens, e.g.
                    // "round/<32 hex digits>/strips" for strip assignments.
                    string path = endpoint + "/" + entry.Key.ToString("N");
                    if (subPath != null) { path += subPath; }
                    m_serializer.PostData(path, entry.Value);
                }
            }
            catch(Exception ex)
            {
                // The catch is outside the loop, so one failed post abandons every item after it.
                m_bPublishError = true;
                m_log.Error(ex.Message);
                m_lrMgr.LastError = ex.Message;
            }
            return false;
        }

        protected override void OnThreadShutdown(object stateInfo)
        {
            // The callback gets true when publishing failed, false when it succeeded.
            if (m_completeFunc != null)
            {
                m_completeFunc(m_bPublishError);
            }
        }
    }
}
