using System.Linq;
using CI.Units;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// The program's one set of unit data.
  /// </summary>
  public class UnitDataControler
  {
    public static UnitDataControler Instance { get; } = new UnitDataControler();

    public UnitsData UnitsData { get; } = new UnitsData();

    /// <summary>The units of a quantity.</summary>
    public IUnitsDataItem UnitDataObject(UnitsEnum quantity)
    {
      switch (quantity)
      {
        case UnitsEnum.Temperature:
          return UnitsData.Data.OfType<TemperatureUnit>().First();
        default:
          throw new System.ArgumentOutOfRangeException(nameof(quantity));
      }
    }
  }
}
