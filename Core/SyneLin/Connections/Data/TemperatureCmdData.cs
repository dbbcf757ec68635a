using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's TemperatureCmd operation.
  /// </summary>
  public class TemperatureCmdData : ConnectionCmdData
  {
    /// <summary>The temperature of the parts (°C).</summary>
    public double Temperature { get; set; }

    /// <summary>The parts at the temperature: their paths, separated by commas.</summary>
    public string TemperaturePartPaths { get; set; }

    /// <summary>The ids of the parts, by the operations that made them.</summary>
    public List<int> PartOperationIds { get; set; } = new List<int>();
  }
}
