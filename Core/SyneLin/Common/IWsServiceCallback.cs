namespace SyneLin.Common
{
  /// <summary>
  /// The caller a workspace model provider reports to while it updates or calculates.
  /// </summary>
  public interface IWsServiceCallback
  {
  }
}
