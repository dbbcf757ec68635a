namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// A cross-section chosen from the library's kinds: the kind's name.
  /// </summary>
  public class CssMprlData
  {
    public string Type { get; set; }
  }
}
