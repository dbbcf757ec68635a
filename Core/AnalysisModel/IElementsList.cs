using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A list of element ids.
  /// </summary>
  public interface IElementsList : IAnalysisElemBase
  {
    IList<int> Items { get; }
  }
}
