using System.Collections.Generic;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Common
{
  /// <summary>
  /// Overlaps of the spans that the structural model places in its geometry.
  /// </summary>
  public static class SameSpanOverlapsHelpers
  {
    /// <summary>
    /// With the standard overlaps, each span keeps the overlaps it was built with.
    /// </summary>
    public static IList<VariableSpan> GetOverlapsForModel(IList<VariableSpan> spans, OverlapsType overlapsType)
    {
      return spans;
    }
  }
}
