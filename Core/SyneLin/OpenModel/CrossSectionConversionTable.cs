namespace SyneLin.OpenModel
{
  /// <summary>
  /// The library name table that the model's cross-section names are written in.
  /// </summary>
  public enum CrossSectionConversionTable
  {
    NoUsed,
    EC1993,
    CISC,
    SCI,
    Netherland,
  }
}
