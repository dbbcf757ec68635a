using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A point of the structure where members are joined, with the members that meet there.
  /// </summary>
  public interface IConnectionPoint : IModelItem
  {
    IList<IConnectedMember> ConnectedMembers();

    IPoint3D GetPoint3D();

    /// <summary>The connection point's node (its point).</summary>
    IPoint3D Node => GetPoint3D();

    void SetPoint3D(IPoint3D point);

    /// <summary>Called once its members are all added: the bearing member comes first.</summary>
    void Update();
  }
}
