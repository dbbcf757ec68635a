namespace SyneLin.WsBase
{
  /// <summary>
  /// The data access model of a workspace application's data.
  /// </summary>
  public interface IDalModel<D> where D : class
  {
  }
}
