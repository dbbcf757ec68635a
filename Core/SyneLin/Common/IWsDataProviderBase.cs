namespace SyneLin.Common
{
  /// <summary>
  /// The service interface of a workspace application's data provider.
  /// </summary>
  public interface IWsDataProviderBase<D>
  {
  }
}
