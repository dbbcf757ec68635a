using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a weld an operation makes (see <see cref="IWeldDataParam"/>).
  /// </summary>
  public class WeldDataParam : IWeldDataParam
  {
    public WeldTypeCode WeldType { get; set; }

    public WeldTypeCode WeldTypeCode { get => WeldType; set => WeldType = value; }

    public double WeldThroatThickness { get; set; }

    public double WeldAngle { get; set; }

    public double WeldDimension { get; set; }

    public WeldLinePlacemet WeldMyAxis { get; set; }

    public double WeldToeDelta { get; set; }

    public double AximuthRotation { get; set; }
  }
}
