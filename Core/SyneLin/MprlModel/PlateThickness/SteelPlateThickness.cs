namespace SyneLin.MprlModel.PlateThickness
{
  /// <summary>
  /// A plate thickness of the library (m).
  /// </summary>
  public class SteelPlateThickness : MprlElement
  {
    public double Thickness { get; set; }
  }
}
