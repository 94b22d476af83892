using System;
using System.IO;
using System.Reflection;

using NHibernate;
using NHibernate.Type;

using log4net;

using ValneTix;
using ValneTix.Common;
using ValneTix.Model;
using ValneTix.Model.Core;
using ValneTix.Model.Repository;
using ValneTix.Data;

using JetBrains.Annotations;

using System.Security.Cryptography;
using ValneTix.Data.Repository;

namespace ValneTix.Data
{
  /// <summary>
  /// This class is an abstraction that allows us to provide backward compatibility.  If there's an issue with 
  /// how a private field is filled in when something is loaded, we need to just set that field manually for 
  /// loading that old data.  This will allow us to say "invoke a private function of class XYZ with these args
  /// to backwards compatibly set that field.
  /// </summary>
  static class FtxLoaderUtil
  {
    /// <summary>
    /// Invokes a non-public method by name; passing a Type instead of an instance calls a static
    /// method on that type, with the Type object as the Invoke target. Throws when no match is
    /// found, and throws AmbiguousMatchException from reflection when the name is overloaded.
    /// </summary>
    public static void CallPrivateFunc(this object obj, string funcName, params object[] args)
    {
      Type t;
      // FlattenHierarchy only widens static lookups; private members of base classes are never
      // returned by GetMethod, so the method must be declared on the runtime type or be
      // non-private in a base.
      BindingFlags flags = BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;
      if (obj is Type)
      {
        t = (Type)obj;
        flags |= BindingFlags.Static;
      }
      else
      {
        t = obj.GetType();
        flags |= BindingFlags.Instance;
      }


      MethodInfo mi = t.GetMethod(funcName, flags);
      if (mi == null)
        throw new Exception("Unable to invoke private function " + funcName);

      mi.Invoke(obj, args);
    }

    /// <summary>
    /// Reads a non-public field by name, searching the runtime type first and then each base type.
    /// The cast to T throws if the stored value has a different type.
    /// </summary>
    public static T GetPrivateField<T>(this object obj, string fieldName)
    {
      Type t = obj.GetType();

      FieldInfo fi = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField);
      // Private fields declared on a base class are invisible from the derived type even with
      // FlattenHierarchy, so the walk up BaseType is what finds them.
      while (fi == null)
      {
        if (t.BaseType == null)
          break;
        t = t.BaseType;
        fi = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField);
      }

      if (fi == null)
        throw new Exception("Unable to get private field " + fieldName);

      return (T)fi.GetValue(obj);
    }

    /// <summary>
    /// Writes a non-public field using the same base-type walk as GetPrivateField; val must be
    /// assignable to the field's type or SetValue throws.
    /// </summary>
    public static void SetPrivateField<T>(this object obj, string fieldName, T val)
    {
      Type t = obj.GetType();

      FieldInfo fi = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField);
      while (fi == null)
      {
        if (t.BaseType == null)
          break;
        t = t.BaseType;
        fi = t.GetField(fieldName, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy | BindingFlags.GetField);
      }

      if (fi == null)
        throw new Exception("Unable to get private field " + fieldName);

      fi.SetValue(obj, val);
    }
  }

  //
  // TournamentFileLoaderBase - base class for the various loaders.  This just holds the unit of work for now.
  //
  abstract class TournamentFileLoaderBase
  {
    protected IUnitOfWork m_uow;
    /// <summary>
    /// Returns the loaded tournament's ID as a long; the flags are passed through unchanged from
    /// XmlTournamentFileManager.LoadTournament.
    /// </summary>
    public abstract long LoadTournament(string fname, bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, ILoadTournamentResponder resp);
    /// <summary>
    /// Must be called before LoadTournament, which reads m_uow.
    /// </summary>
    public void Initialize(IUnitOfWork uow)
    {
      m_uow = uow;
    }
  }

  // XmlTournamentFileManager -- reading and writing tournament files
  public class XmlTournamentFileManager : ITournamentFileManager
  {
    string m_appVer;
    /// <summary>
    /// MinValue until the first load or save, so callers can tell nothing has been written or read
    /// yet.
    /// </summary>
    DateTime m_lastSave = DateTime.MinValue;

    public XmlTournamentFileManager(string appVer)
    {
      m_appVer = appVer;
    }

    public DateTime LastSave { get { return m_lastSave; } set { m_lastSave = value; } }

    public long LoadTournament(string fname, bool bReseedEvents, bool bSortByDate, bool bFixNameCase, bool bIgnoreRefRatings, ILoadTournamentResponder resp, IUnitOfWork uow)
    {
      FTX4Loader loader = new FTX4Loader();
      loader.Initialize(uow);
      long rv = loader.LoadTournament(fname, bReseedEvents, bSortByDate, bFixNameCase, bIgnoreRefRatings, resp);
      // Loading counts as a save point, so LastSave reflects when the in-memory state last matched
      // a file.
      m_lastSave = DateTime.UtcNow;
      return rv;
    }

    public void SaveTournament(string fname, Tournament t, IUnitOfWork uow)
    {
      // The tournament is written to a temporary file first and copied afterwards, so a failing
      // write leaves the existing file at fname untouched.
      string tmpPath = Path.GetTempFileName();
      try
      {
        FTX4Writer writer = new FTX4Writer();
        writer.SaveTournament(tmpPath, m_appVer, t, uow.DatabaseID, null, false, false, false);

        // copy the tmp file to the actual file path
        FileUtil.CopyFile(tmpPath, fname);
      }
      finally
      {
        try { File.Delete(tmpPath); }
        catch (IOException) { }
      }
      // Set only after the copy returns; if writing or copying throws, LastSave keeps its old
      // value.
      m_lastSave = DateTime.UtcNow;
    }
  }
}
