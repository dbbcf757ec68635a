using CI.Geometry3D;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// How a member is placed and meshed in a joint: its system, length in the joint, where along
  /// its whole member it stands, whether it bears the others or runs through, its mirroring, and
  /// the mesh size ratio and division count of its analysis.
  /// </summary>
  public interface IBeamProperties
  {
    PlacementDefinitionType PlacementType { get; }

    Matrix44 GetPlacementLcs();

    double Length { get; }

    double RelativePosition { get; }

    bool IsBearing { get; }

    bool IsContinuous { get; }

    bool IsMirroredY { get; }

    bool IsMirroredZ { get; }

    double MeshSizeRatio { get; set; }

    int DivisionCount { get; set; }

    ModelElementUsage UsageInStorage { get; }
  }
}
