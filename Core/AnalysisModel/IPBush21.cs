namespace AnalysisModel
{
  /// <summary>
  /// A bolt or anchor spring with bending (PBUSH21): PBUSH20 with the bending stiffness, its limit and the
  /// torsional stiffness.
  /// </summary>
  public interface IPBush21 : IPBush20
  {
    double KB { get; set; }

    double KBN { get; set; }

    double KTOR { get; set; }

    double MLB { get; set; }

    double Ulb { get; set; }

    double Ulc { get; set; }
  }
}
