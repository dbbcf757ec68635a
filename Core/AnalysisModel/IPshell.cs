namespace AnalysisModel
{
  /// <summary>
  /// A shell property (PSHELL).
  /// </summary>
  public interface IPshell : IAnalysisElemBase
  {
    double Thickness { get; set; }

    int IdMaterialMembrane { get; set; }

    int IdMaterialBending { get; set; }

    /// <summary>The subsoil's material under a base plate (0: none).</summary>
    int IdMaterialFoundation { get; set; }
  }
}
