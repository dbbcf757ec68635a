using System;

namespace SyneLin.MprlClient.ViewModel
{
  /// <summary>
  /// A button of the cross-section picker: its tab, the kind of section it picks (the shape's id),
  /// its caption and its picture.
  /// </summary>
  public sealed record CssDialogButton(CssDialogTabs Tab, Guid Id, string Caption, string Image);
}
