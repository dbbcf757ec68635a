namespace SyneLin.OpenModel
{
  /// <summary>
  /// How the model's items are named for the program it comes from: its cross-section name table.
  /// </summary>
  public class ConnectivityData
  {
    public CrossSectionConversionTable CrossSectionConversionTable { get; set; }
  }
}
