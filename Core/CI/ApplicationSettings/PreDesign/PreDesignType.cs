namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// What a design strategy does: propose the item (Predesign) or check the working point first.
  /// </summary>
  public enum PreDesignType
  {
    Predesign,
    WorkingPointCheck
  }
}
