using System;
using CI.DataModel;

namespace CI.GADrawingEntities
{
  /// <summary>
  /// A dimension line: how it is drawn, its text height and its offsets from what it measures.
  /// </summary>
  public abstract class DimensionLineBase : ModelItem
  {
    public Enum TypeStrategy { get; set; }

    public double TextHeight { get; set; }

    public double DimensionPosition { get; set; }

    public double ExtensionLineOffset { get; set; }
  }
}
