using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A beam's boundary condition (CBCOND): the cross-section's edges tied to the reference node in the beam's
  /// system, with the length the condition reaches along the beam.
  /// </summary>
  [Serializable]
  public class CBcond : AnalysisElemBase, IAnalysisElemBase
  {
    public int ID { get; set; }

    /// <summary>The reference node.</summary>
    public int GC { get; set; }

    /// <summary>The coordinate system's id.</summary>
    public int CID { get; set; }

    public int ND { get; set; }

    public double UnitLength { get; set; }

    public double Multiply { get; set; }

    public List<Edge> Edges { get; set; } = new List<Edge>();
  }
}
