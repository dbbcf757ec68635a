using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// A force and its units.
  /// </summary>
  public class ForceUnit : IUnitsDataItem
  {
    public IList<UnitItem> AvailableUnits { get; } = new List<UnitItem> { new UnitItem("N", 1.0), new UnitItem("kN", 1e3), new UnitItem("lbf", 4.4482216152605), new UnitItem("kip", 4448.2216152605) };
  }
}
