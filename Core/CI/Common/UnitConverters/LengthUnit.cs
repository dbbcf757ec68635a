using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// A length and its units.
  /// </summary>
  public class LengthUnit : IUnitsDataItem
  {
    public IList<UnitItem> AvailableUnits { get; } = new List<UnitItem> { new UnitItem("m", 1.0), new UnitItem("mm", 1e-3), new UnitItem("in", 0.0254), new UnitItem("ft", 0.3048) };
  }
}
