using System;

namespace AnalysisModel
{
  /// <summary>
  /// A shell property (PSHELL): thickness, membrane and bending materials, and whether it models a weld.
  /// </summary>
  [Serializable]
  public class Pshell : AnalysisElemBase, IPshell
  {
    public int ID { get; set; }

    public double Thickness { get; set; }

    public int IdMaterialMembrane { get; set; }

    public int IdMaterialBending { get; set; }

    public int IdMaterialFoundation { get; set; }

    public double BendingMomentInertiaRatio { get; set; } = 1.0;

    public double TransverseInertiaRatio { get; set; } = 0.833333;

    public bool Weld { get; set; }

    /// <summary>The weld's length factor (clw).</summary>
    public double Clw { get; set; } = 1.0;
  }
}
