using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A 1D section composed of fibres (a bearing bolt's shank).
  /// </summary>
  [Serializable]
  public class PhysicalType1DComp : PhysicalType1DGeneral
  {
    public IList<Physical1DComp> Components { get; } = new List<Physical1DComp>();
  }
}
