namespace ValneTix.Presenters
{
    /// <summary>
    /// What CompetitorListPresenter asks of a competitor when it visits it; the first visit
    /// argument.
    /// </summary>
    public enum CompetitorVisitMode
    {
        RecordCheckIn, GetUnpaid, IsLapsed, NeedsBirthdate, GetRegFeePaid, SetRegFeePaid, GetRegNotes, SetRegNotes
    }
}
