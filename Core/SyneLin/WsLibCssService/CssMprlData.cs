namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// A cross-section chosen from the library's kinds: the kind's name (no file of the first commit
  /// holds this class).
  /// </summary>
  public class CssMprlData
  {
    public string Type { get; set; }
  }
}
