using System;
using System.Collections.Generic;
using SyneLin.WsBaseCore;
using System.IO;
using PrideZa.Diagnostics;

namespace SyneLin.WsBase
{
  /// <summary>
  /// Module flags are read from a dictionary that is reached by reflection, and each module number
  /// is stored under key 1000 plus that number.
  /// </summary>
  internal static class CheckModules
  {
    private static IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("mods");
    /// <summary>
    /// True only when all eleven listed modules have a non-zero flag. It stops at the first
    /// disabled one, and it also gives false when no dictionary is obtained.
    /// </summary>
    internal static bool CheckLastRelease()
    {
      var de=GetDEInstance();
      if (de != null)
      {
        var dx = de as IDictionary<int, object>;
        if (ModuleCheck(dx, GetInt(() => 8)))
          if (ModuleCheck(dx, GetInt(() => 16)))
            if (ModuleCheck(dx, GetInt(() => 19)))
              if (ModuleCheck(dx,GetInt(() => 33)))
                if (ModuleCheck(dx, GetInt(() => 37)))
                  if (ModuleCheck(dx, GetInt(() => 41)))
                    if (ModuleCheck(dx, GetInt(() => 46)))
                      if (ModuleCheck(dx, GetInt(() => 48)))
                        if (ModuleCheck(dx, GetInt(() => 51)))
                          if (ModuleCheck(dx, GetInt(() => 53)))
                            if (ModuleCheck(dx, GetInt(() => 55)))
                              return true;
                            else
                              return false;
                          else return false;
                        else return false;
                      else return false;
                    else return false;
                  else return false;
                else return false;
              else return false;
            else return false;
          else return false;
        else return false;
      }
      else
        return false;
    }

    internal static bool Check(int key)
    {
      var de = GetDEInstance();
      if (de != null)
      {
        var dx = de as IDictionary<int, object>;
        return ModuleCheck(dx, key);
      }
      return false;
    }

    /// <summary>
    /// Remove then Add replaces an existing value, because Add alone throws on a duplicate key. A
    /// null result from GetDEInstance makes this throw.
    /// </summary>
    internal static void Set(int key, object val)
    {
      var deDemo = GetDEInstance() as IDictionary<int, object>;
      deDemo.Remove(GetInt(() => 1000) + key);
      deDemo.Add(GetInt(() => 1000) + key, val);
    }

    /// <summary>
    /// A missing, null or zero value counts as disabled. Any value that is not a boxed int makes
    /// the cast throw.
    /// </summary>
    private static bool ModuleCheck(IDictionary<int,object> de, int key)
    {
      object refObj = null;
      // For example, module 8 is looked up under key 1008.
      de.TryGetValue(GetInt(() => 1000) + key, out refObj);
      if (refObj == null || (int)refObj == 0)
        return false;
      return true;
    }

    /// <summary>
    /// Loads an assembly from this assembly's directory, then reads a static property and an
    /// instance property of it. GetType is called with throwOnError set, so a missing type throws.
    /// </summary>
    internal static object GetDEInstance()
    {
      var enc = new DeploymentLayout();
      // CodeBase is a URI. Adding Fragment back restores any '#' in the path that UriBuilder split
      // off.
      var executingAssemblyDir = Path.GetDirectoryName(Uri.UnescapeDataString((new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase)).Path +
                (new UriBuilder(System.Reflection.Assembly.GetExecutingAssembly().CodeBase)).Fragment));
      var assembly = System.Reflection.Assembly.LoadFrom(executingAssemblyDir + GetStr(() => enc.ListIcon(() => new byte[] { 84, 9, 73, 11, 69, 13, 32, 15, 83, 17, 125, 19, 121, 21, 123, 23, 119, 25, 116, 27, 50, 29, 122, 31, 76, 33, 78, 35 }, 8, '\0')));
      var type = assembly.GetType(enc.ListIcon(() => new byte[] { 79, 13, 71, 15, 62, 17, 81, 19, 123, 21, 123, 23, 117, 25, 117, 27, 114, 29, 48, 31, 100, 33, 103, 35 }, 12, '\0'), true, true);
      var obj = type.GetProperty(enc.ListIcon(() => new byte[] { 86, 32, 79, 34, 80, 36, 81, 38, 70, 40, 71, 42, 72, 44, 72, 46 }, 31, '\0')).GetValue(null, null);
      var dx = obj.GetType().GetProperty(enc.ListIcon(() => new byte[] { 91, 32, 64, 34, 87, 36, 68, 38 }, 31, '\0')).GetValue(obj);
      return dx;
    }

    private static string GetStr(Func<string> source)
    {
      return source();
    }

    private static int GetInt(Func<int> source)
    {
      return source();
    }

  }
}
