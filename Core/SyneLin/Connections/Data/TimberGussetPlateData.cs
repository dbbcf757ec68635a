using System.Collections.Generic;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The stored data of the connection library's TimberGussetPlate operation.
  /// </summary>
  public class TimberGussetPlateData : PlateDataBase
  {
    public List<TimberGussetMemberData> TimberGussetMemberData { get; set; } = new List<TimberGussetMemberData>();
  }
}
