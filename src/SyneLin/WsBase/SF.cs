namespace SyneLin.WsBase
{
  #region Using Directives

  using System;
  using System.Collections.Generic;
  using System.Reflection;
  using System.Text;
  using ConModeler.DataProviderService;

  #endregion Using Directives

  /// <summary>
  /// Holds one protection-library session: started in the constructor, configured once by Enable,
  /// released by Dispose.
  /// </summary>
  internal sealed class SF : IDisposable
  {
    #region Private Fields

    /// <summary>
    /// The constructor overwrites this with the library's result; a result of 1 makes Enable do
    /// nothing.
    /// </summary>
    private readonly int initializationError = 1;
    private bool disposed;
    private string debug;
    private object de;
    private const int A = 80;
    private bool enabled = false;

    #endregion Private Fields

    public SF(string appName)
    {
      debug = GetStr(() =>"TI67H2");
      string str = GetStr(() => "KPrideZa");
      string str2 = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + (GetStr(() => "1~H5H{y9") + str + GetStr(() => "1@9A9I"));
      string version = Assembly.GetExecutingAssembly().GetName().Version.ToString();
      initializationError = SFLibProxy.DoInitialize(appName, version, str2);
    }

    /// <summary>
    /// Runs at most once per instance. ReadData must come first because the getters below read de.
    /// </summary>
    public void Enable()
    {
      if (enabled)
      {
        return;
      }
      if (initializationError == 1)
      {
        return;
      }
      ReadData();
      // enabled is set only after every library call returns, so an exception here leaves the next
      // Enable to repeat the whole sequence.
      SFLibProxy.DoPhdl_RAIW(GetAditionalData(), true);
      SFLibProxy.DoPhdl_RVLIW(GetLicenseData(), true);
      SFLibProxy.DoPhdl_RPLIW(GetPirateReportData(), GetPirateIdent(), true);
      SFLibProxy.DoPhdl_SDOTFA();
      SFLibProxy.DoPhdl_SAC(1);
      SFLibProxy.DoPhdl_StaCS();
      enabled = true;
    }

    private void ReadData()
    {
      string firstPart = GetStr(() =>"^KPrideZa");
      string secondPart = GetStr(() =>"rKPrideZa");
      // debug is set in the constructor and must have at least two characters for this Substring.
      Type type = Type.GetType(string.Concat(new string[] { secondPart, firstPart, debug.Substring(0, 2), SolutionStack.CloneLine(104), secondPart, GetStr(() => SolutionStack.CloneLine(177)) }));
      // Assumes the type and both properties exist; if any lookup fails, this throws rather than
      // leaving de null.
      object instance = type.GetProperty(GetStr(() => SolutionStack.CloneLine(188)), BindingFlags.Static | BindingFlags.Public).GetValue(null);
      PropertyInfo property = instance.GetType().GetProperty(GetStr(() => SolutionStack.CloneLine(205)), BindingFlags.Instance | BindingFlags.Public);
      de = property.GetValue(instance);
    }

    private string GetAditionalData()
    {
      return string.Empty;
    }

    /// <summary>
    /// Keeps only keys strictly between 859 and 3000, in dictionary order: 860 is included and 3000
    /// is not.
    /// </summary>
    private string GetLicenseData()
    {
      StringBuilder stringBuilder = new StringBuilder();
      checked
      {
        IEnumerator<KeyValuePair<int, object>> enumerator = (de as ICollection<KeyValuePair<int, object>>).GetEnumerator();
        try
        {
          while (enumerator.MoveNext())
          {
            KeyValuePair<int, object> current = enumerator.Current;
            if (current.Key > GetInt(() => 859) && current.Key < GetInt(() => 3000))
            {
              stringBuilder.Append(string.Format(GetStr(() => "_KPrideZa"), current.Key, current.Value));
            }
          }
        }
        finally
        {
          if (enumerator != null)
          {
            enumerator.Dispose();
          }
        }
        return stringBuilder.ToString();
      }
    }

    private string GetPirateReportData()
    {
      return string.Empty;
    }

    /// <summary>
    /// Entry 1040 (module 40 at the 1000 offset) takes precedence when it is non-zero. Otherwise
    /// 860 equal to 1 with no 868 entry gives the second ident; anything else gives an empty
    /// string. Non-int values throw when cast.
    /// </summary>
    private string GetPirateIdent()
    {
      IDictionary<int, object> de = this.de as IDictionary<int, object>;
      object de2;
      if (de.TryGetValue(GetInt(() => 1040), out de2) && de2 != null && (int)de2 != 0)
      {
        return GetStr(() => "dB\u00060l7R=e5RT80l7RPcDe02@");
      }
      IDictionary<int, object> de4 = this.de as IDictionary<int, object>;
      object obj2;
      de4.TryGetValue(GetInt(() => 868), out obj2);
      IDictionary<int, object> de3 = this.de as IDictionary<int, object>;
      object obj;
      de3.TryGetValue(GetInt(() => 860), out obj);
      if (obj != null && (int)obj == 1 && obj2 == null)
      {
        return GetStr(() => "dB\u00060l7R=e5RT80l7RPcDiRPF");
      }
      return string.Empty;
    }

    #region IDisposable Methods

    /// <summary>
    /// Free up any resources taken by this object instance.
    /// </summary>
    public void Dispose()
    {
      Dispose(true);
      // Clean we taken care of so no need for finalizer to be called
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// Dispose of any managed and unmanaged resources.
    /// </summary>
    /// <remarks>
    /// This method allows the class to be called many times and will only execute once.
    /// </remarks>
    /// <param name="disposing">Indicates whether Dispose or Finalize is calling this code</param>
    private void Dispose(bool disposing)
    {
      if (!disposed)
      {
        if (disposing)
        {
          // Releases the library only on an explicit Dispose, not from a finalizer.
          PaneSettings.CloneLine();
        }
        disposed = true;
      }
    }
    #endregion IDisposable Methods

    private string GetStr(Func<string> source) { return PartitionOptions.CloneLine(source); }

    private static int GetInt(Func<int> source) { return DiskEditor.CloneLine(source); }
  }

}
