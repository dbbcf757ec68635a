namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A weld of a connection in the open model.
  /// </summary>
  public class WeldData
  {
  }
}
