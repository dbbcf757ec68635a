using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// Temperatures (in degrees Celsius).
  /// </summary>
  public class TemperatureUnit : IUnitsDataItem
  {
    public IList<UnitItem> AvailableUnits { get; } = new List<UnitItem> { new UnitItem("°C", 1.0) };
  }
}
