namespace SyneLin.WsBase
{
  #region Using Directives

  using ConModeler.DataProviderService;
  using PrideZa.Diagnostics;

  using System;
  using System.Collections.Generic;
  using SyneLin.LTools;
  #endregion Using Directives

  static partial class CheckModules
  {
    static IIdeaLogger ideaLogger = DockingPaneDesigner.CloneLine(SolutionStack.CloneLine(95), default(LoggerCreationOptions));

    /// <summary>
    /// True only if all eleven listed modules are enabled; evaluation stops at the first disabled
    /// one. Without licence data the result is false.
    /// </summary>
    internal static bool CheckLastRelease()
    {
      object modules = PcitureTree.CloneLine();
      if (modules != null)
      {
        IDictionary<int, object> de = modules as IDictionary<int, object>;
        return ModuleCheck(de, GetInt(() => 8)) && ModuleCheck(de, GetInt(() => 16)) && ModuleCheck(de, GetInt(() => 19)) && ModuleCheck(de, GetInt(() => 33)) && ModuleCheck(de, GetInt(() => 37)) && ModuleCheck(de, GetInt(() => 41)) && ModuleCheck(de, GetInt(() => 46)) && ModuleCheck(de, GetInt(() => 48)) && ModuleCheck(de, GetInt(() => 51)) && ModuleCheck(de, GetInt(() => 53)) && ModuleCheck(de, GetInt(() => 55));
      }
      return false;
    }

    internal static bool Check(int key)
    {
      object modules = PcitureTree.CloneLine();
      if (modules != null)
      {
        IDictionary<int, object> de = modules as IDictionary<int, object>;
        return ModuleCheck(de, key);
      }
      return false;
    }

    /// <summary>
    /// Writes to the same 1000 + key slot that ModuleCheck reads, so Check(key) sees the new value.
    /// </summary>
    internal static void Set(int key, object val)
    {
      IDictionary<int, object> de = PcitureTree.CloneLine() as IDictionary<int, object>;
      TextFileStack.CloneLine(de, GetInt(() => 1000) + key);
      NetworkManager.CloneLine(de, GetInt(() => 1000) + key, val);
    }

    /// <summary>
    /// Module numbers are offset by 1000 in the dictionary, so module 8 lives at entry 1008. A
    /// missing, null or zero entry means disabled; a non-int value throws on unboxing.
    /// </summary>
    private static bool ModuleCheck(IDictionary<int, object> de, int key)
    {
      object result = null;
      de.TryGetValue(GetInt(() => 1000) + key, out result);
      if (result == null || (int)result == 0)
      {
        return false;
      }
      return true;
    }

    /// <summary>
    /// Each name is decoded from its byte data with its own key (8, 12, 31, 31). A data source and
    /// its key must stay paired, or a different name is produced.
    /// </summary>
    internal static object GetDEInstance()
    {
      StringEncoder enc = PathToken.CloneLine();
      UriBuilder uriBuilder = WindowSettings.CloneLine(CommandContext.CloneLine(ReferenceService.CloneLine()));
      Type type = DiskSettings.CloneLine(NodeEditor.CloneLine(ServerCollection.CloneLine(ServerTree.CloneLine(PathResolver.CloneLine(ServerCollection.CloneLine(SelectionEventArgs.CloneLine(uriBuilder), ResourceType.CloneLine(uriBuilder)))), AspectList.CloneLine(new Func<string>(() => ToolboxTree.DetachNetwork(enc, new Func<byte[]>(GetAssemblyNameData), 8, '\0'))))), ToolboxTree.DetachNetwork(enc, new Func<byte[]>(GetTypeNameData), 12, '\0'), true, true);
      object obj = XmlFileResolver.CloneLine(OutlineInvoker.CloneLine(type, ToolboxTree.DetachNetwork(enc, new Func<byte[]>(GetInstanceNameData), 31, '\0')), null, null);
      return ConfigTree.CloneLine(OutlineInvoker.CloneLine(ToolboxLoader.CloneLine(obj), ToolboxTree.DetachNetwork(enc, new Func<byte[]>(GetModulesNameData), 31, '\0')), obj);
    }

    private static string GetStr(Func<string> source)
    {
      return PartitionOptions.CloneLine(source);
    }

    private static int GetInt(Func<int> source)
    {
      return DiskEditor.CloneLine(source);
    }
  }
}
