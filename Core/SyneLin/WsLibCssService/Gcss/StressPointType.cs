namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// The kind of a stress point of a general cross-section (stored by its name).
  /// </summary>
  public enum StressPointType
  {
    General = 0,
  }
}
