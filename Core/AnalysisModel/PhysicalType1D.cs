namespace AnalysisModel
{
  /// <summary>
  /// Stiffness of a bar as the solver uses it: E with the area and the second moments of the section.
  /// </summary>
  public class PhysicalType1D : PhysicalType1DGeneral
  {
    public double E { get; set; }

    public double AreaCrosssection { get; set; }

    public double Ixx { get; set; }

    public double Iyy { get; set; }

    public double Izz { get; set; }

    public double ShearFactorY { get; set; }

    public double ShearFactorZ { get; set; }
  }
}
