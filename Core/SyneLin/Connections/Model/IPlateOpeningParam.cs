namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of an operation making an opening (its plates).
  /// </summary>
  public interface IPlateOpeningParam
  {
  }
}
