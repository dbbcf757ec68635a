using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A hinge at the start or end of a member: rotations it lets free, or passes on through a spring.
  /// </summary>
  public interface IHingeElement1D : IModelItem
  {
    HingeTypeInDirrection HingeTypeRY { get; set; }

    HingeTypeInDirrection HingeTypeRZ { get; set; }

    /// <summary>
    /// Spring stiffness of the rotation about Y when HingeTypeRY is Flexible.
    /// </summary>
    double InitialStiffnessRY { get; set; }
  }
}
