using System;

namespace AnalysisModel
{
  /// <summary>
  /// A spring element (CBUSH) between two nodes, with its spring property and its x direction.
  /// </summary>
  [Serializable]
  public class CBush : FemElement1D
  {
    public CBush()
      : base(FemElement1DType.Beam)
    {
    }

    /// <summary>The spring's place between its two nodes (0 at the first, 1 at the second).</summary>
    public double RelPosition { get; set; }
  }
}
