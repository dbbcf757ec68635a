using System;
using System.ComponentModel;

namespace SyneLin.Controls
{
  /// <summary>
  /// A modal dialog that tells its result (its DialogResult) to OnResult when it closes.
  /// </summary>
  public class ModalDialogWindow : ModalDialogBase
  {
    public event EventHandler<bool?> OnResult;

    protected override void OnClosing(CancelEventArgs e)
    {
      base.OnClosing(e);
      if (!e.Cancel)
      {
        OnResult?.Invoke(this, DialogResult);
      }
    }
  }
}
