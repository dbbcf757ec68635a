namespace SyneLin.WsBase
{
  /// <summary>
  /// The provider of a workspace application's data.
  /// </summary>
  public interface IDataProvider<D> where D : class
  {
  }
}
