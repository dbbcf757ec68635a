namespace SyneLin.WsBase.SharedSettings
{
  /// <summary>
  /// Whether the 3D view draws the parts see-through.
  /// </summary>
  public enum Transparency
  {
    Disabled,
    Enabled
  }
}
