using System.Collections.Generic;

namespace GALVENO.Results.Presenter
{
  /// <summary>
  /// The results of a 2D member, by element id.
  /// </summary>
  public interface IMember2DResultValue
  {
    IDictionary<int, IElementResultValue> ElementResults { get; }
  }
}
