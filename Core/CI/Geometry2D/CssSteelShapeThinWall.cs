namespace CI.Geometry2D
{
  /// <summary>
  /// The shape of a thin-walled (cold-formed) section: a strip of its thickness along its centre line.
  /// </summary>
  public abstract class CssSteelShapeThinWall : ParametricRegion2D
  {
    /// <summary>The wall's thickness.</summary>
    public double Tw { get; set; }

    /// <summary>The bottom flange's width.</summary>
    public double BfBottom { get; set; }
  }
}
