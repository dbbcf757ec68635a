namespace SyneLin.Common
{
  /// <summary>
  /// The program's units (SI).
  /// </summary>
  public class UnitsProvider : IUnitsProvider
  {
  }
}
