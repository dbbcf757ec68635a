using CI.StructModel.Libraries.CrossSection;

namespace CI.StructModel.Structure
{
  /// <summary>
  /// A span of a tapered member: a part of it between two positions, with a cross-section at each end.
  /// </summary>
  public interface ISpan
  {
    string Name { get; }

    /// <summary>Where the span starts, relative to the member's length (0 its start, 1 its end).</summary>
    double AbsoluteStart { get; }

    /// <summary>Where the span ends; below AbsoluteStart for a span given from its end.</summary>
    double AbsoluteEnd { get; }

    /// <summary>The cross-section at the span's start.</summary>
    ICrossSection CrossSection { get; }

    /// <summary>The cross-section at the span's end; null where the span keeps its start's.</summary>
    ICrossSection CrossSectionEnd { get; }
  }
}
