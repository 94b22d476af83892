namespace ValneTix.Presenters
{
    /// <summary>
    /// The screen that FIEResultsExporter reports to while it exports a tournament's results.
    /// </summary>
    public interface IExportFIEResultsResponder
    {
    }
}
