using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a plate-cutting operation: the plate that is cut (CuttingObject), what cuts
  /// it (a member, a plate or a work plane), how, with what gaps, and the side that is kept.
  /// </summary>
  public interface ICutPlateParam2
  {
    IConnectionPart CuttingObject { get; }

    IConnectionPart TargetObject { get; }

    CutMethod CutMethod { get; }

    double PlateGapHorizontal { get; }

    double PlateGapVertical { get; }

    PlateSideCode BeamSide { get; }
  }
}
