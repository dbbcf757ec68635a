namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A plate that a connector grid passes through.
    /// </summary>
    public interface IOpenConnectorGridPart
    {
        IOpenPlate Plate { get; }
    }
}
