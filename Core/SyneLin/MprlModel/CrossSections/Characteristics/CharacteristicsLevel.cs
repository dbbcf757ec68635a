namespace SyneLin.MprlModel.CrossSections.Characteristics
{
  /// <summary>
  /// How far a cross-section's characteristics go: elastic only, or plastic too.
  /// </summary>
  public enum CharacteristicsLevel
  {
    Elastic = 0,
    Plastic = 1,
  }
}
