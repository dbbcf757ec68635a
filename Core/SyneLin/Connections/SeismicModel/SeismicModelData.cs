namespace SyneLin.Connections.SeismicModel
{
  /// <summary>
  /// A connection's seismic data, made when its first dissipative-zone operation runs.
  /// </summary>
  public class SeismicModelData
  {
    /// <summary>The overstrength factor of the dissipative zones.</summary>
    public double OverstrengthFactor { get; set; } = 1.25;
  }
}
