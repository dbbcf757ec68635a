using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A stress-strain diagram given by its points (strain, stress).
  /// </summary>
  public interface IMaterialDiagram : IAnalysisElemBase
  {
    IList<System.Windows.Point> Values { get; }
  }
}
