using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// A pressure or stress and its units.
  /// </summary>
  public class PressUnit : IUnitsDataItem
  {
    public IList<UnitItem> AvailableUnits { get; } = new List<UnitItem> { new UnitItem("Pa", 1.0), new UnitItem("MPa", 1e6), new UnitItem("psi", 6894.75729316836), new UnitItem("ksi", 6894757.29316836) };
  }
}
