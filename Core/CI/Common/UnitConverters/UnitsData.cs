using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// The quantities whose units the program knows.
  /// </summary>
  public class UnitsData
  {
    public IList<IUnitsDataItem> Data { get; } = new List<IUnitsDataItem> { new LengthUnit(), new ForceUnit(), new PressUnit(), new TemperatureUnit() };
  }
}
