using CI.DataModel;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// Shear studs along a member.
  /// </summary>
  public interface IStuds : IModelItem
  {
    double Spacing { get; }

    double Diameter { get; }

    double Height { get; }
  }
}
