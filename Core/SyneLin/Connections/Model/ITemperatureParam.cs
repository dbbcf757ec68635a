using System.Collections.Generic;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// The parameters of a temperature operation: the component's name and temperature (°C) and
  /// the parts it holds.
  /// </summary>
  public interface ITemperatureParam
  {
    string Name { get; }

    double Temperature { get; }

    IList<IConnectionPart> CuttingParts { get; }
  }
}
