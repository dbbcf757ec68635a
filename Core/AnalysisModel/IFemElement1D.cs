namespace AnalysisModel
{
  /// <summary>
  /// A 1D element of the analysis model, between two nodes.
  /// </summary>
  public interface IFemElement1D
  {
    int IdPhysicalType1D { get; set; }

    int ID { get; set; }

    int IdBeginNode { get; set; }

    int IdEndNode { get; set; }

    double DirectionX { get; set; }

    double DirectionY { get; set; }

    double DirectionZ { get; set; }

    double DirectionXPrinciple { get; set; }

    double DirectionYPrinciple { get; set; }

    double DirectionZPrinciple { get; set; }

    double Length { get; set; }
  }
}
