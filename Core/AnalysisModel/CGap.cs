using System;

namespace AnalysisModel
{
  /// <summary>
  /// A gap element (CGAP) between two nodes, with its PGAP property.
  /// </summary>
  [Serializable]
  public class CGap : AnalysisElemBase, ICGap
  {
    public int ID { get; set; }

    public int IdBeginNode { get; set; }

    public int IdEndNode { get; set; }

    public int IdPhysicalType1D { get; set; }
  }
}
