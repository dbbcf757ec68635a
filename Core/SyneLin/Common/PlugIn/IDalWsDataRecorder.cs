namespace SyneLin.Common.PlugIn
{
  /// <summary>
  /// The data access of a plug-in's data recorder.
  /// </summary>
  public interface IDalWsDataRecorder
  {
  }
}
