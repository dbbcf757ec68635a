namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A plate of a connection in the open model.
  /// </summary>
  public class PlateData
  {
  }
}
