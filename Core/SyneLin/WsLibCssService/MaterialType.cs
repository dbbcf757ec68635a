namespace SyneLin.WsLibCssService
{
  /// <summary>
  /// The kind of a library material.
  /// </summary>
  public enum MaterialType
  {
    Steel
  }
}
