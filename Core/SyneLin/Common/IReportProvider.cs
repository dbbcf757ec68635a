namespace SyneLin.Common
{
  /// <summary>
  /// A provider of a report chapter that a report plug-in lists.
  /// </summary>
  public interface IReportProvider
  {
  }
}
