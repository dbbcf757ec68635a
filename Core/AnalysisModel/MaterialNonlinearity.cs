using System;

namespace AnalysisModel
{
  /// <summary>
  /// A material's nonlinearity (MATS1): the elastic-plastic diagram over an elastic material.
  /// </summary>
  [Serializable]
  public class MaterialNonlinearity : AnalysisElemBase, IMaterialNonlinearity
  {
    public int ID { get; set; }

    public int TID { get; set; }

    public double Limit { get; set; }

    public double Hardening { get; set; }

    public double Epmax { get; set; }

    public bool Ucrit { get; set; }

    public bool Dissipative { get; set; }

    public bool IsHighStrengthSteel { get; set; }

    public bool WeldMat { get; set; }

    public double Wsmax { get; set; }

    public int Wtype { get; set; }

    public double WtypeC1 { get; set; } = 1.0;

    public double WtypeC2 { get; set; } = 1.0;
  }
}
