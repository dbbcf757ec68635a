using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using PrideZa.Diagnostics;
using Polly;

namespace SyneLin.Common
{
  public static class SettingsStorage
  {
    /// <summary>
    /// Preroducuje aplikaci/servacu umisteni konfiguraci
    /// </summary>
    static public string AppMainDir = null;

    private static IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("synelin.common.settingsstorage");
    private static Dictionary<string, object> dataCache = new();

    // Retry policy for sharing violations (IOException with specific HRESULT)
    private static readonly Random _jitter = new();
    /// <summary>
    /// Up to five retries only for sharing violations; other IO errors propagate at once. Delays
    /// are 50, 100, 200, 400, 800 ms plus 0 to 24 ms jitter, about 1.55 s at most in total.
    /// </summary>
    private static readonly Policy _retryOnSharingViolation = Policy
      .Handle<IOException>(IsSharingViolation)
      .WaitAndRetry(
        retryCount: 5,
        sleepDurationProvider: attempt => TimeSpan.FromMilliseconds(50 * Math.Pow(2, attempt - 1) + _jitter.Next(0, 25)), // 50ms, 100ms, 200ms, 400ms, 800ms + jitter
        onRetry: (ex, delay, attempt, ctx) =>
        {
          if (ctx.TryGetValue("Path", out var p))
            ideaLogger.LogDebug("Retry {Attempt} after {Delay} due to sharing violation on {Path}: {Message}", attempt, delay, p, ex.Message);
        });

    #region file-base Settings

    /// <summary>
    /// Metoda implementuje logiku ulozeni konfiguraci na disk. Konfigurace jsou serializovany 
    /// na XML soubory umistene v adresari SettingsStorageDir()
    /// Nazev souboru je odvozen z version assembly, ve ktere je prostredek umisten.
    /// </summary>
    /// <typeparam name="D"></typeparam>
    /// <param name="data">Objekt prostredku, ktery bude uloenz</param>
    public static void WriteData<D>(D data, string name = null)
      where D : class
    {
      WriteData(typeof(D), data, name);
    }

    public static bool TryWriteData<D>(D data, string name = null) where D : class
    {
      try
      {
        WriteData(typeof(D), data, name);
        return true;
      }
      catch (Exception e)
      {
        ideaLogger.LogDebug("Writing of the settings data failed", e);
        return false;
      }
    }

    public static void WriteData(Type type, object data, string name = null)
    {
      using var _ = ideaLogger.PushOperation($"WriteData(type={type.Name})");
      string fname = FilePath(type, name);
      // The cache is updated before the write, so a failed write still leaves the new value
      // visible to ReadData in this process.
      dataCache[fname] = data;
      ideaLogger.LogDebug("Writing data to file {Path}", fname);

      _retryOnSharingViolation.Execute((ctx) =>
      {
        // FileShare.None keeps other readers out while writing; they hit a sharing violation and
        // retry.
        using (var file = new FileStream(fname, FileMode.Create, FileAccess.Write, FileShare.None, 4096, FileOptions.WriteThrough))
        {
          DataSerializer.WriteXML(file, data, type);

          // force flush so other processes can open immediately
          file.Flush(flushToDisk: true);
        }
      }, new Context { ["Path"] = fname });
    }


    /// <summary>
    ///  Metoda implementuje logiku precteni konfiguraci z disku. Konfigurace jsou serializovany 
    ///  na XML soubory umistene v adresari SettingsStorageDir()
    ///  Nazev souboru je odvozen z version assembly, ve ktere je prostredek umisten.
    /// </summary>
    /// <typeparam name="D"></typeparam>
    /// <returns></returns>
    public static D ReadData<D>(string name = null)
     where D : class
    {
      return ReadData(typeof(D), name) as D;
    }

    public static object ReadData(Type type, string name = null)
    {
      using var scope = ideaLogger.PushOperation($"ReadData(type={type.Name})");
      string fname = FilePath(type, name);
      ideaLogger.LogDebug("Reading data from file {Path}", fname);

      object retVal = null;

      // Check if already cached
      if (dataCache.TryGetValue(fname, out var cachedData))
      {
        ideaLogger.LogDebug("Cached value found, skipping the loading from the file");
        retVal = cachedData;
        return retVal;
      }

      if (!File.Exists(fname))
      {
        ideaLogger.LogDebug("File {Path} does not exist, returning null", fname);
        // A missing file is cached as null, so a file created later by another process is not read
        // until WriteData replaces the entry.
        dataCache[fname] = null; // Cache the result as null
        return null;
      }

      try
      {
        return _retryOnSharingViolation.Execute((ctx) =>
        {
          using (var file = new FileStream(fname, FileMode.Open, FileAccess.Read, FileShare.Read, 4096, FileOptions.SequentialScan))
          {
            var readed = DataSerializer.ReadXML(file, type);

            // Cache the result after successful read
            dataCache[fname] = readed;

            return readed;
          }
        }, new Context { ["Path"] = fname });
      }
      catch (Exception e)
      {
        ideaLogger.LogDebug("Reading of the settings from XML file {Path} failed", e, fname);
        retVal = null;
      }

      return retVal;
    }

    private static bool IsSharingViolation(IOException ex)
    {
      // Windows: 0x80070020 => ERROR_SHARING_VIOLATION (32)
      return ex.HResult == unchecked((int)0x80070020);
    }
    #endregion

    #region File Management
    public static string FileName(Type type, string name, string version = null)
    {
      name = string.IsNullOrEmpty(name) ? "" : "-" + name;
      string vstr = "";
      if (version == null)
      {
        var v = GetAssemblyVersion(type);
        if (v != null)
        {
          var parts = v.Split('.');
          // Needs at least two dot-separated parts, otherwise IndexOutOfRangeException.
          vstr = string.Format("-{0}-{1}", parts[0], parts[1]);
        }
      }
      else vstr = version;
      return string.Format("{0}-{1}{2}.xml", name, type.FullName, vstr);
    }

    public static string FilePath(Type type, string name, string version = null)
    {
      string fileName = FileName(type, name, version);
      return Path.Combine(SettingsStorageDir(), fileName);
    }
    #endregion

    #region AssemblyVerion Atributtes

    public static string GetAssemblyCompanyName(Type type)
    {
      return "SYNELIN";
    }

    public static string GetAssemblyVersion(Type type)
    {
      var attributes = type.Assembly.GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);
      if (attributes == null || attributes.Length == 0) return null;
      var a = (AssemblyFileVersionAttribute)attributes[0];
      return a.Version;
    }

    public static int AssemblyVersion(Type type)
    {
      var ver = GetAssemblyVersion(type);
      if (string.IsNullOrEmpty(ver)) return 0;
      var parts = ver.Split('.');
      // Minor then major concatenated: version 3.12 gives 123, so different versions can map to
      // the same number.
      return int.Parse(parts[1] + parts[0]);
    }

    public static string GetAppAssemblyCompanyName()
    {
      Type type = typeof(SettingsStorage);
      System.Windows.Application app = System.Windows.Application.Current;
      if (app != null) type = app.GetType();
      return GetAssemblyCompanyName(type);
    }
    #endregion

    #region AppDir

    /// <summary>
    /// Adresar, ve kterem je ulozen konfiguracni soubor
    /// </summary>
    public static string AppDataDir()
    {
      // An explicit AppMainDir overrides the per-user local application data location.
      if (!String.IsNullOrEmpty(AppMainDir))
      {
        return AppMainDir;
      }

      // Always "SYNELIN" here, so the null fallback is not reached with the shown code.
      string dir = GetAppAssemblyCompanyName();
      if (dir == null) dir = "SyneLin";
      else dir = dir.Replace(' ', '_');
      return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), dir);
    }

    /// <summary>
    /// Adresare obsahujci docasne soubory, jako napr WebService
    /// </summary>
    public static string TempWsDir()
    {
      string path = Path.Combine(AppDataDir(), "TempWS");
      if (!Directory.Exists(path))
      {
        ideaLogger.LogDebug("Creating TempWS directory {Path}", path);
        Directory.CreateDirectory(path);
      }
      else
      {
        ideaLogger.LogTrace("TempWS directory {Path} already exists.", path);
      }

      return path;
    }

    /// <summary>
    /// Adresar obsahujci definicni soubory, podle ktere jsou spousteny jednotlive systemy
    /// </summary>
    public static string SettingsStorageDir()
    {
      // Creates TempWS and SettingsStorage on demand; every FilePath call touches the file system.
      string path = Path.Combine(TempWsDir(), "SettingsStorage");
      if (!Directory.Exists(path))
      {
        Directory.CreateDirectory(path);
      }

      return path;
    }

    #endregion


  }
}
