using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    /// <summary>
    /// Elimination bout score entry; it also answers the round's questions while scores are set.
    /// </summary>
    public interface IEditElimBoutView : IChangeElimBoutScoreResponder
    {
        void ClearCurrentBout();
        void SelectCurrentBout();
        IEnumerable<BoutScore> GetScores();
        bool TopWithdrawn { get; }
        bool TopBlackCard { get; }
        bool TopNoShow { get; }
        bool BotWithdrawn { get; }
        bool BotBlackCard { get; }
        bool BotNoShow { get; }
        /// <summary>
        /// Returns null when the user cancels.
        /// </summary>
        bool? AskIfMedicalDuringBout(Competitor c);
        void UpdateReferees(Referee ref1, bool bNoSig1, Referee ref2, bool bNoSig2);
        bool ShowRefChangeReport(Referee oldRef, Referee newRef, bool bVideo);
        IEnumerable<Person> GetNewReferes(IUnitOfWork uow, Tournament t);
        void ShowQuickIDError();
        void ShowQuickIDNotFound();
        void ShowPoolFromQuickID(IUnitOfWork uow, PoolData pool);
        bool EditBoutOptions(IUnitOfWork uow, EliminationBout bout);
        void ShowNoTeamFencersSetError();
        /// <summary>
        /// Returns true when the first competitor takes the victory; bCancel is set when the user
        /// cancels.
        /// </summary>
        bool BreakTie(Competitor c1, Competitor c2, int score, out bool bCancel);
        bool GetElimBoutPrintReady();
        bool PrintReadyBouts(List<EliminationBout> bouts);
    }
}
