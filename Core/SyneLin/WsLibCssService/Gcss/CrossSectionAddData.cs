namespace SyneLin.WsLibCssService.Gcss
{
  /// <summary>
  /// What <see cref="CrossSectionBuilder"/> gives beside the section it builds.
  /// </summary>
  public class CrossSectionAddData
  {
  }
}
