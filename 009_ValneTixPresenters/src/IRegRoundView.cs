/*
 * Contract for a registration round screen. The presenter reads event settings from it (level, age
 * limit, gender, dates and times, fee, format, seeding, qualification and region), and it handles
 * confirmations, FIE XML reload prompts and schedule updates. It inherits
 * IAssignNextRoundRefStripsView and IFIEXmlImportResponder.
 */
using ValneTix.Common;
using System;
using System.Collections.Generic;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
    public interface IRegRoundView : IAssignNextRoundRefStripsView, IFIEXmlImportResponder
    {
        void UpdateRound(IUnitOfWork uow, Round r);
        void ShowDatabaseException(FTDatabaseException ex);
        void ShowIneligibleFencers(Dictionary<Person, Eligibility> badList);
        void ShowWaitCursor(bool bShow);
        UsfaEventLevel GetUsfaEventLevel();
        AgeLimit GetEventAgeLimit();
        bool GetChampionship();
        /// <summary>
        /// Returns a nullable bool, giving three outcomes (true, false or null) instead of a plain
        /// yes/no.
        /// </summary>
        bool? ConfirmChangePostStartCheckIn(FencingEvent ev);
        GenderMix GetEventGender();
        WheelchairCategory GetWheelchairCategory();
        DateTime GetEventDate();
        DateTime GetEventTime();
        /// <summary>
        /// The second date and time pair with GetEventDay2Enabled; the presenter can check that
        /// flag to know whether they apply.
        /// </summary>
        DateTime GetEventDate2();
        DateTime GetEventTime2();
        bool GetEventDay2Enabled();
        bool GetPriorDayCheckIn();
        bool EditPrelimSchedule(FencingEvent ev);
        void SendScheduleUpdate(IUnitOfWork uow, FencingEvent ev);
        float GetEventFee();
        string GetOperatorName();
        string GetAssignerName();
        SeedStrategy GetSeedStrategy(IUnitOfWork uow, FencingEvent ev);
        /// <summary>
        /// Takes the current format ID and returns a format string. The out bCancel lets a cancel
        /// be told apart from a returned value.
        /// </summary>
        string GetEventFormat(string curFormatID, out bool bCancel);
        bool GetAutoFormat();
        QualificationRule GetQualRule();
        int GetRegion();
        long GetDivision();
        /// <summary>
        /// Nullable bool, so a third "no value" state is possible alongside true and false.
        /// </summary>
        bool? GetMatchOrder();
        bool GetPBlackRule();
        bool GetSanctioned();
        bool ConfirmFIEReload();
        string GetFIEXmlFile();
        void ShowImportFIEXmlError(FTException fex);
        bool ConfirmReloadFIEMismatch();
        void ShowFIEImportResults(int numPeople, int numTeams);
        void PrintAffilStats(FencingEvent ev);
    }
}
