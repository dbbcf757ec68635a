namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// A tab of the cross-section picker: which it is, its caption and its key.
  /// </summary>
  public sealed record CssDialogTab(CssDialogTabs Tab, string Caption, string Key);
}
