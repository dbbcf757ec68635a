using CI.DataModel;
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter
{
  /// <summary>
  /// A bolt, anchor or pin of a grid as the connection's 3D view shows it: its grid, the
  /// connector, and the point its drawing starts from.
  /// </summary>
  public abstract class ConnectorBaseVM : IModelItem
  {
    protected ConnectorBaseVM(IFastenerGrid grid, IConnector connector)
    {
      Grid = grid;
      Connector = connector;
    }

    public IFastenerGrid Grid { get; }

    public IConnector Connector { get; }

    public int Id { get => Connector.UniqueId; set { } }

    public string Name { get => Grid.Name; set { } }

    /// <summary>The length of the shank within the grid's plates (their thicknesses together).</summary>
    public double InnerLengthOfShank => Grid.InnerLengthOfShank;

    /// <summary>The point the connector's drawing starts from, in the global system.</summary>
    public abstract IPoint3D GetInsertionPoint();
  }
}
