using CI.DataModel;
using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter.Connection
{
  /// <summary>
  /// The contact plane of a grid that holds no connectors, as the connection's 3D view shows it.
  /// </summary>
  public class ContactPlaneVM : IModelItem
  {
    public ContactPlaneVM(IFastenerGrid grid)
    {
      Grid = grid;
    }

    public IFastenerGrid Grid { get; }

    public int Id { get => Grid.Id; set { } }

    public string Name { get => Grid.Name; set { } }
  }
}
