namespace CI.StructModel.Libraries.Material
{
  /// <summary>
  /// A prestressing steel (tendons, strands), which a connection's critical material may be.
  /// </summary>
  public interface IMatPrestressSteel : IMaterial
  {
  }
}
