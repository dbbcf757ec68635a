using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A stress-strain diagram given by its points (strain, stress).
  /// </summary>
  [Serializable]
  public class MaterialDiagram : AnalysisElemBase, IMaterialDiagram
  {
    public int ID { get; set; }

    public IList<System.Windows.Point> Values { get; } = new List<System.Windows.Point>();
  }
}
