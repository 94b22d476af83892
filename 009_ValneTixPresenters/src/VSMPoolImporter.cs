using System;
using System.Linq;
using System.Xml.Linq;
using ValneTix.Common;
using ValneTix.Model.Core;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Reads the results a VSM scoring machine wrote for one pool back into that pool of the round.
    /// </summary>
    public class VSMPoolImporter
    {
        public void ImportFromPDA(string fileName, PoolRound pr)
        {
            VSMImportedPool imported = new VSMImportedPool();
            try
            {
                imported.Load(XDocument.Load(fileName).Root);
            }
            catch (Exception ex)
            {
                throw new FTException(FTErrorCode.VSM_NotImportFile, ex);
            }

            // The file names the pool it was exported from; it must be a pool of this round.
            PoolData pool = pr.Pools.SingleOrDefault(p => p.ID == imported.PoolID);
            if (pool == null)
                throw new FTException(FTErrorCode.VSM_EventMismatch);
            if (!imported.ValidateFencers(pool.AllCompetitors))
                throw new FTException(FTErrorCode.VSM_InvalidData);

            // Withdrawals first, so their bouts are skipped when the scores are set.
            imported.WithdrawFencers(pool);
            imported.UpdateScores(pool);
        }
    }
}
