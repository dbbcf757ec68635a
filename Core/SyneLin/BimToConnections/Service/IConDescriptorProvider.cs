namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// Describes the connections at the connection points of a structure.
  /// </summary>
  public interface IConDescriptorProvider
  {
    /// <summary>
    /// The connection at the connection point; false, with a null descriptor and the reason, when
    /// there is none.
    /// </summary>
    bool GetConnectionDescriptor(int connectionPointId, out ConnectionDescriptor connectionDescriptor, out string message);
  }
}
