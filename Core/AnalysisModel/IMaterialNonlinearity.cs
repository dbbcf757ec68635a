namespace AnalysisModel
{
  /// <summary>
  /// A material's nonlinearity (MATS1): the elastic-plastic diagram over an elastic material, its strain
  /// limit and, for welds, the weld's stress type and factors.
  /// </summary>
  public interface IMaterialNonlinearity : IAnalysisElemBase
  {
    /// <summary>The elastic material's id.</summary>
    int TID { get; set; }

    double Limit { get; set; }

    double Hardening { get; set; }

    double Epmax { get; set; }

    bool Ucrit { get; set; }

    bool Dissipative { get; set; }

    bool IsHighStrengthSteel { get; set; }

    bool WeldMat { get; set; }

    double Wsmax { get; set; }

    int Wtype { get; set; }

    double WtypeC1 { get; set; }

    double WtypeC2 { get; set; }
  }
}
