namespace CI.StructModel.Libraries.CrossSection
{
  /// <summary>
  /// The centre line of a section: where its centre lies in the section plane.
  /// </summary>
  public interface ICssCenterLine
  {
    double CenterY { get; }

    double CenterZ { get; }
  }
}
