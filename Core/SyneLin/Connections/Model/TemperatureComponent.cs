using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// A group of a connection's parts at one temperature (°C), for a check in fire.
  /// </summary>
  public class TemperatureComponent
  {
    public string Id { get; set; }

    public string Name { get; set; }

    public double Temperature { get; set; }

    public IList<IConnectionPart> Parts { get; } = new List<IConnectionPart>();
  }
}
