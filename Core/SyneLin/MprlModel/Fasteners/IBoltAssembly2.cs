namespace SyneLin.MprlModel.Fasteners
{
  /// <summary>
  /// A bolt assembly by its own dimensions (m, m2).
  /// </summary>
  public interface IBoltAssembly2
  {
    double Diameter { get; set; }
    double BoreHole { get; set; }
    double HeadDiameter { get; set; }
    double DiagonalHeadDiameter { get; set; }
    double HeadHeight { get; set; }
    double GrossCssArea { get; set; }
    double TensileStressArea { get; set; }
    double NutThickness { get; set; }
    double WasherThickness { get; set; }
    bool Preloaded { get; set; }
  }
}
