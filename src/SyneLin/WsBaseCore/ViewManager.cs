using System;
using System.Collections;

using System.Windows;


using System.Reflection;
using System.Collections.Generic;

using System.Security.Cryptography;

using System.IO.Compression;
using SyneLin.WsBase;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// Starts the protection component in the constructor. Enable configures it at most once.
  /// </summary>
  internal sealed class ViewManager : IDisposable
  {
    private bool disposed = false;
    /// <summary>
    /// Stays 1 unless DoInitialize returns something else, and Enable does nothing while it is 1.
    /// </summary>
    private readonly int result = 1;

    private string ent;
    private object controls;

    private const int lastMessage = 80;
    private bool enable;


    /// <summary>
    /// View manager
    /// </summary>
    /// <param name="appName">Application name and unit is equal Version</param>
    public ViewManager(string appName)
    {
      ent = GetStr(() => XmlFileInfo.UncheckPackage(100));
      var appVersion = GetStr(() => XmlFileInfo.UncheckPackage(111));
      // The library path lies under the local application data folder, with the application
      // version in its middle.
      var dll = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) +
                  GetStr(() => XmlFileInfo.UncheckPackage(126)) +
                  appVersion +
                  GetStr(() => XmlFileInfo.UncheckPackage(139));
      var unit = Assembly.GetExecutingAssembly().GetName().Version.ToString();

      result = ConnectionEditor.DoInitialize(appName, unit, dll);
    }

    public void Enable()
    {
      // Returns at once after one full run. If a call below throws, enable stays false and the
      // next call repeats the whole sequence.
      if (enable)
      {
        return;
      }

      if (result != 1)
      {
        // Must run first, because GetStringIV and GetError read controls, which Initialize sets.
        Initialize();
        ConnectionEditor.DoPhdl_RAIW(GetStringKey(), true);
        ConnectionEditor.DoPhdl_RVLIW(GetStringIV(), true);
        ConnectionEditor.DoPhdl_RPLIW(GetStringMode(), GetError(), true);
        ConnectionEditor.DoPhdl_SDOTFA();
        ConnectionEditor.DoPhdl_SAC(1);
        ConnectionEditor.DoPhdl_StaCS();
        enable = true;
      }
    }

    private void Initialize()
    {
      string viewType = GetStr(() => XmlFileInfo.UncheckPackage(146));
      string chapter = GetStr(() => XmlFileInfo.UncheckPackage(159));

      var inputDLL =
        ImageDesigner.UncheckPackage(
          MenuList.UncheckPackage(
            PathSerializer.UncheckPackage(
              FileScope.UncheckPackage(new string[]
              {
                  chapter, viewType, PageConverter.UncheckPackage(ent, 0, 2),
                  XmlFileInfo.UncheckPackage(95), chapter, GetStr(() => XmlFileInfo.UncheckPackage(168))
              })), GetStr(() => XmlFileInfo.UncheckPackage(179)),
            System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static), null);
      var securityContract =
        MenuList.UncheckPackage(GroupConverter.UncheckPackage(inputDLL), GetStr(() => XmlFileInfo.UncheckPackage(196)),
          System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public);
      controls = ImageDesigner.UncheckPackage(securityContract, inputDLL);
    }

    private string GetStringKey()
    {
      return string.Empty;
    }

    private string GetStringIV()
    {
      var sb = StubCollection.UncheckPackage();

      // Keys strictly between 859 and 3000 are formatted and appended, so 860 is taken while 859
      // and 3000 are skipped. The enumerator is released in finally even when iteration throws.
      var ie = BitmapProvider.UncheckPackage(controls as ICollection<KeyValuePair<int, object>>);
      try
      {
        while (ToolboxInvoker.UncheckPackage(ie))
        {
          var key = ToolboxResolver.UncheckPackage(ie);

          if (StreamDesigner.UncheckPackage(ref key) > GetInt(() => 859))
          {
            if (StreamDesigner.UncheckPackage(ref key) < GetInt(() => 3000))
            {
              sb = ProjectSerializer.UncheckPackage(sb,
                StubQueue.UncheckPackage(GetStr(() => XmlFileInfo.UncheckPackage(205)), (object)StreamDesigner.UncheckPackage(ref key),
                  FormDesigner.UncheckPackage(ref key)));
            }
          }
        }
      }
      finally
      {
        if (ie != null)
        {
          DockingPaneSerializer.UncheckPackage(ie);
        }
      }

      return AspectContext.UncheckPackage(sb);
    }

    private string GetStringMode()
    {
      return string.Empty;
    }

    /// <summary>
    /// Returns the first message if key 1040 holds a non-zero value. Otherwise it returns the
    /// second if key 860 equals 1 and key 868 gives nothing, and an empty string in all other
    /// cases.
    /// </summary>
    private string GetError()
    {
      object numBlocks = null;
      bool flag = VectorSite.UncheckPackage(controls as IDictionary<int, object>, GetInt(() => 1040), ref numBlocks);
      if (flag == true)
      {
        if (numBlocks != null && (int)numBlocks != 0)
        {
          return GetStr(() => XmlFileInfo.UncheckPackage(224));
        }
      }

      object o2 = null;
      VectorSite.UncheckPackage((controls as IDictionary<int, object>), GetInt(() => 868), ref o2);

      object o3 = null;
      bool o = VectorSite.UncheckPackage((controls as IDictionary<int, object>), GetInt(() => 860), ref o3);

      if (o3 != null && (int)o3 == 1 && o2 == null)
      {
        return GetStr(() => XmlFileInfo.UncheckPackage(229));
      }

      return string.Empty;
    }

    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    private void Dispose(bool disposing)
    {
      // The flag makes repeated Dispose calls no-ops.
      if (!this.disposed)
      {
        if (disposing)
        {
          int len = ConnectionEditor.DoPhdl_StoCS();
        }

        this.disposed = true;
      }
    }

    private string GetStr(Func<string> source)
    {
      return DockingPaneEditor.UncheckPackage(source);
    }

    private static int GetInt(Func<int> source)
    {
      return OptionsConverter.UncheckPackage(source);
    }
  }
}
