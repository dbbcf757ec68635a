using System.Collections.Generic;

namespace GALVENO.Results.Presenter
{
  /// <summary>
  /// The results of an element at its nodes, by node id.
  /// </summary>
  public interface IElementResultValue
  {
    IDictionary<int, INodeResult> NodeResults { get; }
  }
}
