using System.Collections.Generic;

namespace CI.Common.UnitConverters
{
  /// <summary>
  /// A quantity and the units it may be given in.
  /// </summary>
  public interface IUnitsDataItem
  {
    IList<UnitItem> AvailableUnits { get; }

    /// <summary>The unit values are shown in (the first one).</summary>
    UnitItem SelectedUnit => AvailableUnits[0];
  }
}
