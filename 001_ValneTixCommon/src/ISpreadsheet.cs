namespace ValneTix.Common
{
    /// <summary>
    /// A tabular file written row by row.
    /// </summary>
    public interface ISpreadsheet
    {
        void BeginSave(string path);
        void WriteHeader(string[] cells);
        void WriteRow(string[] cells);
    }
}
