namespace SyneLin.Connections.FireResistanceModel
{
  /// <summary>
  /// A connection's fire-resistance data, made when its first temperature operation runs.
  /// </summary>
  public class FireResistanceModelData
  {
    /// <summary>The fire's duration (min).</summary>
    public double Duration { get; set; }
  }
}
