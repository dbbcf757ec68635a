namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// A stress point (fibre) of a general cross-section.
  /// </summary>
  public interface IGcssFibre
  {
    int Id { get; set; }
  }
}
