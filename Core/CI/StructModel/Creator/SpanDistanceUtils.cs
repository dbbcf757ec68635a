using System;
using System.Collections.Generic;
using System.Linq;
using CI.StructModel.Structure;

namespace CI.StructModel.Creator
{
  public static class SpanDistanceUtils
  {
    /// <summary>
    /// The spans in their order along the member: by the nearer of their two ends to its start
    /// (a span may be given from its end).
    /// </summary>
    public static IList<ISpan> OrderSpans(IList<ISpan> spans)
    {
      return spans.OrderBy(s => Math.Min(s.AbsoluteStart, s.AbsoluteEnd)).ToList();
    }
  }
}
