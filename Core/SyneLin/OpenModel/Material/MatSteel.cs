namespace SyneLin.OpenModel.Material
{
  /// <summary>
  /// A steel material of the open model.
  /// </summary>
  public class MatSteel
  {
  }
}
