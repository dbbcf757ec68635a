using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// A list of element ids.
  /// </summary>
  [Serializable]
  public class ElementsList : AnalysisElemBase, IElementsList
  {
    public int ID { get; set; }

    public IList<int> Items { get; } = new List<int>();
  }
}
