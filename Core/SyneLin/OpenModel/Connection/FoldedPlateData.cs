namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// A folded plate (plates bent from one sheet) of a connection in the open model.
  /// </summary>
  public class FoldedPlateData
  {
  }
}
