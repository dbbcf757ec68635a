using CI.StructModel.Structure;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// A member of the structure as part of a connected design member; inside when the connection
  /// lies within it rather than at one of its ends.
  /// </summary>
  public class ConnectedElementDescriptor
  {
    public IMember1D Member1D { get; set; }

    public bool IsInside { get; set; }
  }
}
