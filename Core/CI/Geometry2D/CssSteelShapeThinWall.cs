namespace CI.Geometry2D
{
  /// <summary>
  /// The shape of a thin-walled (cold-formed) section: a strip of its thickness along its centre line.
  /// </summary>
  public abstract class CssSteelShapeThinWall : ParametricRegion2D
  {
  }
}
