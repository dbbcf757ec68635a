namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// What a design strategy proposes.
  /// </summary>
  public interface IPDDesignData
  {
  }
}
