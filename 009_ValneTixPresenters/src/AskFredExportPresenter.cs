/*
 * Exports the tournament in three steps: the export data is prepared, the tournament and that data
 * are written to a temporary file, and the "FredExport.xslt" stylesheet turns that file into the
 * output file. The temporary file is then deleted.
 */
using System.IO;
using ValneTix.Common;
using ValneTix.Data;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;

namespace ValneTix.Presenters
{
  public class AskFredExportPresenter : UowPresenter
  {
    #region Data members
    private Tournament m_tourn;
    #endregion

    #region Ctor
    public AskFredExportPresenter(IUnitOfWork uow, Tournament t) : base(uow)
    {
      m_tourn = t;
    }
    #endregion Ctor

    #region Properties

    public Tournament Tournament { get { return m_tourn; } }

    #endregion Properties

    #region Methods

    public void CreateFrdFile(string outFileName, string ftVer)
    {
      FredExport fredExporter = new FredExport(m_tourn);
      fredExporter.PrepareExportData();

      // Path.GetTempFileName creates an empty, uniquely named file on disk, which the writer then
      // overwrites.
      string tempFilename = Path.GetTempFileName();
      FTX4Writer wr = new FTX4Writer();
      wr.SaveTournament(tempFilename, ftVer, m_tourn, UnitOfWork.DatabaseID, fredExporter, false, false, false);

      XslTransformer.Transform(tempFilename, outFileName, "FredExport.xslt");

      File.Delete(tempFilename);
    }

    #endregion Methods
  }
}
