using SyneLin.Connections.Model;

namespace SyneLin.Connections.Wrapper
{
    /// <summary>
    /// The properties of a pin connector; its material gives the pin's mass and thermal expansion in the analysis.
    /// </summary>
    public class PinConnectorProp : ConnectorProperties
    {
    }
}
