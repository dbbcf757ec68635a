using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// How a base plate bears on the concrete, and the thickness of the layer between them.
  /// </summary>
  public interface IBasePlateContact
  {
    BasePlateContactType Type { get; }

    double Thickness { get; }
  }
}
