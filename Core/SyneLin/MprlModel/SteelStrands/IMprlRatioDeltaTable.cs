namespace SyneLin.MprlModel.SteelStrands
{
  /// <summary>
  /// One row of a relaxation table: the relaxation after a time, relative to the final one.
  /// </summary>
  public interface IMprlRatioDeltaTable
  {
    double DeltaT { get; set; }
    double RelativeRelaxation { get; set; }
  }
}
