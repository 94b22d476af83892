using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using JetBrains.Annotations;

namespace ValneTix.Data.Repository
{
    /// <summary>
    /// Plain dictionary store; monitor configurations live only while the program runs.
    /// </summary>
    [UsedImplicitlyAttribute]
    internal class MemoryRemoteMonitorConfigRepository : MemoryRepositoryBase<RemoteMonitorConfig>, IRemoteMonitorConfigRepository
    {
        /// <summary>
        /// Codes are matched in upper case, as the server repository does.
        /// </summary>
        public RemoteMonitorConfig GetByCode(IUnitOfWork uow, string code)
        {
            if (string.IsNullOrEmpty(code))
                return null;

            Dictionary<long, FTEntity> ds = GetDataStore();

            if (ds != null)
            {
                foreach (RemoteMonitorConfig x in ds.Values)
                {
                    if (x.Code == code.ToUpper())
                        return x;
                }
            }

            return null;
        }
    }
}
