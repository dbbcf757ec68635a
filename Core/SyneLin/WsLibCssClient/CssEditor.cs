namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// The cross-section editor, whose members the type navigator's code imports (it uses none of
  /// them; no file of the first commit holds this class).
  /// </summary>
  public static class CssEditor
  {
  }
}
