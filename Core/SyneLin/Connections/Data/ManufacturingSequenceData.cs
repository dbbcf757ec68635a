using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// A connection's operations in the order they run.
  /// </summary>
  public class ManufacturingSequenceData
  {
    public List<ManufacturingOperationData> ManufacturingOperations { get; set; } = new List<ManufacturingOperationData>();

    public List<ManufacturingOperationData> Operations => ManufacturingOperations;
  }
}
