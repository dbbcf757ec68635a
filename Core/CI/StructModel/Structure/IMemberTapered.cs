using System.Collections.Generic;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A member whose cross-section changes along it, span by span.
  /// </summary>
  public interface IMemberTapered
  {
    bool IsTapered { get; set; }

    IList<ISpan> TaperedSpans { get; }
  }
}
