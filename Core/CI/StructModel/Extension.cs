using CI.DataModel;
using CI.StructModel.Structure;
using CI.StructModel.Structure.SteelStructure;

namespace CI.StructModel
{
  public static class Extension
  {
    /// <summary>
    /// A connection point of the Id, with no members yet, added to the container.
    /// </summary>
    public static IConnectionPoint CreateConnectionPoint(IContainer<IConnectionPoint> container, int id)
    {
      var connectionPoint = new ConnectionPoint { Id = id };
      container.Add(connectionPoint);
      return connectionPoint;
    }
  }
}
