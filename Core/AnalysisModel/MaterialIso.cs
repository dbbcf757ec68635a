using System;

namespace AnalysisModel
{
  /// <summary>
  /// An isotropic elastic material (MAT1): E, G, nu, density and thermal expansion.
  /// </summary>
  [Serializable]
  public class MaterialIso : AnalysisElemBase, IAnalysisElemBase
  {
    public int ID { get; set; }

    public double Emodulus { get; set; }

    public double Gmodulus { get; set; }

    public double Nu { get; set; }

    public double Rho { get; set; }

    /// <summary>The thermal expansion coefficient.</summary>
    public double A { get; set; }
  }
}
