/*
 * Contract for a results round screen. It covers printing and exporting results, generating the
 * results kit and reference draw or DT PDFs, managing manual exclusions, and showing ABC overall,
 * aggregate and individual results. Some prompts return nullable or tuple results so the presenter
 * can tell a cancel from a choice.
 */
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public interface IResultsRoundView : IRoundView
    {
        void UpdateRound(IUnitOfWork uow, Round r);
        void PrintResults(FencingEvent ev, List<Competitor> seedBreaks);
        void ExportResults(IUnitOfWork uow, FencingEvent ev);
        /// <summary>
        /// The dictionary maps each competitor to a bool. The view receives it and returns a bool
        /// outcome.
        /// </summary>
        bool ManageManualExclusions(Dictionary<Competitor, bool> comps);
        void GenerateResultsKit(FencingEvent ev, bool bIncludeClubs, bool bIncludeDivs, bool bIncludeBirthdates);
        /// <summary>
        /// Returns a bool array; the presenter must read its entries by index.
        /// </summary>
        bool[] GetResultsKitOptions(FencingEvent ev);
        void GenerateRefDrawReport(FencingEvent ev);
        void GenerateDTPDF(FencingEvent ev);
        void WarnAllOverallWeaponEventsNotSelected();
        void ShowABCOverallOrdinalPlaceResults(List<ABCOverallOrdinalPlaceResult> finalResults, GenderMix gender);
        void ShowABCOverallAggregateResults(List<TempPoolResult> finalResults, GenderMix gender);
        void ShowABCIndividualResults(FencingEvent ev, List<ABCFencerPoolResult> aResults, List<ABCFencerPoolResult> bResults, List<ABCFencerPoolResult> cResults);
        /// <summary>
        /// Nullable enum, so null is a possible answer in addition to an ABCOveralResultsType
        /// value.
        /// </summary>
        ABCOveralResultsType? GetABCOverallResultsType();
        List<FencingEvent> SelectEventsForABCOverallResults(List<FencingEvent> events);
        (List<ABCFencerPoolResult>, bool bCanceled) ShowABCPromotionForm(PoolRound pr);
    }
}
