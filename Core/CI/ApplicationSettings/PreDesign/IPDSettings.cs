namespace CI.ApplicationSettings.PreDesign
{
  /// <summary>
  /// The design settings of new connection items: the steps and least sizes (imperial and metric)
  /// and the rounding.
  /// </summary>
  public interface IPDSettings
  {
    double GetStepSize_in();

    double GetMinSize_in();

    double GetStepSize_mm();

    double GetMinSize_mm();

    PreferredRounding GetPreferedRounding();
  }
}
