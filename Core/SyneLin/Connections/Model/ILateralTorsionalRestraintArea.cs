using CI.Geometry3D;
using CI.StructModel.Structure;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A lateral-torsional restraint of a plate along a line: the torsional and lateral supports, whether it
  /// holds continuously or at discrete points, and their spacing.
  /// </summary>
  public interface ILateralTorsionalRestraintArea
  {
    int Id { get; }

    int UniqueId { get; }

    /// <summary>The operation that made the restraint.</summary>
    int OperationId { get; }

    string Name { get; }

    IPlate SupportedPlate { get; }

    IPolyLine3D SupportedLine { get; }

    ISupportGeneral TorsionalRestraint { get; }

    ISupportGeneral LateralRestraint { get; }

    RestraintType RestraintType { get; }

    double DiscreteSpacing { get; }
  }
}
