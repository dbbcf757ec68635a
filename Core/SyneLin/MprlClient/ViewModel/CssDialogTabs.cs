namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// The tabs of the cross-section picker (its values are those the picker's
  /// catalogue names).
  /// </summary>
  public enum CssDialogTabs
  {
    ConcreteBasic,
    ConcreteAdvanced,
    SteelRolled,
    SteelWeldedComposed,
    ColdFormed,
    Composite,
    DRD,
    Timber,
  }
}
