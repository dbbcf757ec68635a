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

    PreferredRounding PreferredRounding => GetPreferedRounding();

    /// <summary>The step a weld's size is rounded to: the imperial step with imperial rounding, else the metric one.</summary>
    double PrecisionRoundingWeld => PreferredRounding == PreferredRounding.Imperial ? GetStepSize_in() : GetStepSize_mm();

    /// <summary>The share of a member's yield resistance (area times yield strength) that its gusset's welds carry.</summary>
    double GetGussetIws();
  }
}
