using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter.Connection
{
  /// <summary>
  /// A pin of a grid as the connection's 3D view shows it: drawn from its place on the grid's plane.
  /// </summary>
  public class PinVM : ConnectorBaseVM
  {
    public PinVM(IFastenerGrid grid, IConnector pin)
      : base(grid, pin)
    {
    }

    public IConnector Pin => Connector;

    public override IPoint3D GetInsertionPoint()
    {
      var position = Connector.PositionInGrid;
      return Grid.LCS.TransformToGCS(new Point3D(position.X, position.Y, 0));
    }
  }
}
