namespace SyneLin.Common
{
  /// <summary>
  /// The wrapper of the data a data item's view model works on.
  /// </summary>
  public interface IDiWrapper
  {
  }
}
