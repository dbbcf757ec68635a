namespace CI.StructModel.Libraries.Fastener
{
  /// <summary>
  /// A bolt (m, m2).
  /// </summary>
  public interface IBolt
  {
    double Diameter { get; set; }
    double BoreHole { get; set; }
    double BoltKeyDiameter { get; set; }
    double HeadDiameter { get; set; }
    double DiagonalHeadDiameter { get; set; }
    double HeadHeight { get; set; }
    double GrossCssArea { get; set; }
    double TensileStressArea { get; set; }
  }
}
