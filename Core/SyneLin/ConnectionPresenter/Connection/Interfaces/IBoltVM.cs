using SyneLin.Connections.Model;

namespace SyneLin.ConnectionPresenter.Connection.Interfaces
{
  /// <summary>
  /// A bolt of a grid as the connection's 3D view shows it.
  /// </summary>
  public interface IBoltVM
  {
    IBolt Bolt { get; }
  }
}
