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

    /// <summary>The share of a member's yield resistance (area times yield strength) that its gusset's welds carry.</summary>
    double GetGussetIws();
  }
}
