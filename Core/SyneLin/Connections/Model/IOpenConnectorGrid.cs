using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A grid of bolts, with how it carries shear (bearing, or as preloaded bolts).
    /// </summary>
    public interface IOpenConnectorGrid : IOpenGrid
    {
        BoltShearType ApplyInteractionBolt { get; }
    }
}
