using System;

namespace AnalysisModel
{
  /// <summary>
  /// The cross-section deformation check of a member: its characteristic size, the zone's length, the limit
  /// rotation and whether the analysis stops at it.
  /// </summary>
  [Serializable]
  public class Csdefc : AnalysisElemBase, IAnalysisElemBase
  {
    public int ID { get; set; }

    public double Achar { get; set; }

    public double Swz { get; set; }

    public double Rumax { get; set; }

    public bool Ucrit { get; set; }
  }
}
