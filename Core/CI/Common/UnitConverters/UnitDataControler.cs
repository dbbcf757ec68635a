namespace CI.Common.UnitConverters
{
  /// <summary>
  /// The program's one set of unit data.
  /// </summary>
  public class UnitDataControler
  {
    public static UnitDataControler Instance { get; } = new UnitDataControler();

    public UnitsData UnitsData { get; } = new UnitsData();
  }
}
