namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// The cross-section editor, whose members the type navigator's code imports (it uses none of
  /// them).
  /// </summary>
  public static class CssEditor
  {
  }
}
