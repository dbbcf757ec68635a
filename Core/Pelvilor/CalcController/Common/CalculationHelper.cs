using System.Collections.Generic;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.CalcController.Common
{
  /// <summary>
  /// Spans of the cantilever model, read by the same index as the spans they come from.
  /// </summary>
  public static class CalculationHelper
  {
    /// <summary>
    /// With the overlaps ignored, each span keeps the overlaps it was built with.
    /// </summary>
    public static IList<VariableSpan> GetCantileverSpans(IList<VariableSpan> spans, OverlapsType overlapsType)
    {
      return spans;
    }
  }
}
