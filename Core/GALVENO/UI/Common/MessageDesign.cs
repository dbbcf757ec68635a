namespace GALVENO.UI.Common
{
  /// <summary>
  /// How a message is shown.
  /// </summary>
  public enum MessageDesign
  {
    INFO,
    WARNING,
    ERROR
  }
}
