using System.Collections.Generic;

namespace SyneLin.OpenModel.Connection
{
  /// <summary>
  /// The parts of the connection at one connection point of the open model (ConenctionPointId, so
  /// spelt where the model is written): here, its plates.
  /// </summary>
  public class ConnectionData
  {
    public int ConenctionPointId { get; set; }

    public List<PlateData> Plates { get; set; } = new List<PlateData>();
  }
}
