namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// One row of a relaxation table.
  /// </summary>
  public class MprlRatioDeltaTable : IMprlRatioDeltaTable
  {
    public double DeltaT { get; set; }
    public double RelativeRelaxation { get; set; }
  }
}
