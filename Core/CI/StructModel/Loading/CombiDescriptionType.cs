namespace CI.StructModel.Loading
{
  /// <summary>
  /// Whether a description's results are its combination rule's, or the envelope of all load cases.
  /// </summary>
  public enum CombiDescriptionType
  {
    Combination,
    Envelope
  }
}
