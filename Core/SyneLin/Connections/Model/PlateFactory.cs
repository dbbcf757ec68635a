namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Makes plates and adds them to a connection.
  /// </summary>
  public static class PlateFactory
  {
    public static IPlate NewPlate() => new Plate();

    /// <summary>Adds the plate to the connection as a plate of the member (of the connection when none) and gives it back.</summary>
    public static IPlate Create(ConnectionModelServices factory, IConnectedBeam member, IPlate plate) => factory.AddPlate(member, plate);
  }
}
