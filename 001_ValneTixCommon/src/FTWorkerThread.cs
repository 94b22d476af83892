using System.Threading;

namespace ValneTix.Common
{
    /// <summary>
    /// Base of a background worker: OnThreadStartup once, OnThreadUpdate while it returns true,
    /// then OnThreadShutdown.
    /// </summary>
    public abstract class FTWorkerThread
    {
        public void Startup()
        {
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start(null);
        }

        /// <summary>
        /// Returning false skips the updates.
        /// </summary>
        protected virtual bool OnThreadStartup(object stateInfo)
        {
            return true;
        }

        /// <summary>
        /// Returning true runs the update again.
        /// </summary>
        protected virtual bool OnThreadUpdate(object stateInfo)
        {
            return false;
        }

        protected virtual void OnThreadShutdown(object stateInfo)
        {
        }

        private void Run(object stateInfo)
        {
            try
            {
                if (OnThreadStartup(stateInfo))
                {
                    while (OnThreadUpdate(stateInfo))
                    {
                    }
                }
            }
            finally
            {
                OnThreadShutdown(stateInfo);
            }
        }
    }
}
