using System.Collections.Generic;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;

namespace CI.StructModel.Structure.SteelStructure
{
  public class ConnectionPoint : ModelItem, IConnectionPoint
  {
    private readonly List<IConnectedMember> connectedMembers = new List<IConnectedMember>();
    private IPoint3D point;

    public IList<IConnectedMember> ConnectedMembers()
    {
      return connectedMembers;
    }

    public IPoint3D GetPoint3D()
    {
      return point;
    }

    public void SetPoint3D(IPoint3D point)
    {
      this.point = point;
    }

    /// <summary>
    /// Puts the bearing member first, the others after it in the order they were added.
    /// </summary>
    public void Update()
    {
      var ordered = connectedMembers.OrderBy(m => m.IsBearing ? 0 : 1).ToList();
      connectedMembers.Clear();
      connectedMembers.AddRange(ordered);
    }
  }
}
