/*
 * Header table for plate thicknesses that records the unit system of its headers, metric unless it
 * is set otherwise.
 */
using CI.Units;

namespace SyneLin.MprlModel.Tables.Xml
{
  public class MprlPlateThicknessHeaderTable : MprlElementHeaderTableBase
  {
    EUnitSystem unitSystem;

    public MprlPlateThicknessHeaderTable()
    {
      unitSystem = EUnitSystem.Metric;
    }

    public EUnitSystem UnitSystem
    {
      get
      {
        return unitSystem;
      }
      set
      {
        unitSystem = value;
      }
    }
  }
}
