namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A plate a fastener grid passes through.
  /// </summary>
  public class FastenerGridPart : IConnectorGridPart
  {
    public FastenerGridPart(IPlate plate)
    {
      Plate = plate;
    }

    public IPlate Plate { get; }

    public IPlate Fastened => Plate;

    public IConnectionPart ChildPart => Plate;
  }
}
