using SyneLin.Connections.Model;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The parameters of a weld an operation makes: its kind, throat, angle, size, placement on its
  /// line and the rotation of its section.
  /// </summary>
  public interface IWeldDataParam
  {
    WeldTypeCode WeldType { get; set; }

    WeldTypeCode WeldTypeCode { get => WeldType; set => WeldType = value; }

    double WeldThroatThickness { get; set; }

    double WeldAngle { get; set; }

    double WeldDimension { get; set; }

    WeldLinePlacemet WeldMyAxis { get; set; }

    double WeldToeDelta { get; set; }

    double AximuthRotation { get; set; }
  }
}
