using System.Windows;
using System.Windows.Controls;

namespace GALVENO.UI.Common
{
  /// <summary>
  /// A dialog editing an object in the control its presenter factory gives for the object's kind,
  /// with OK and Cancel. A control that keeps its edits (IViewModel) commits them on OK (the dialog
  /// stays open while they are not valid) and drops them on Cancel.
  /// </summary>
  public class PropEditDialog2 : Window
  {
    private readonly Control editor;

    /// <param name="owner">The window the dialog belongs to; none for the application's.</param>
    /// <param name="presenterFactory">Gives the editing control.</param>
    /// <param name="title">The dialog's title; the object's kind when null.</param>
    /// <param name="item">The object edited.</param>
    /// <param name="commitOnOk">Whether OK commits a keeping control's edits.</param>
    public PropEditDialog2(Window owner, IPropertyPresenterFactory presenterFactory, string title, object item, bool commitOnOk)
    {
      Owner = owner;
      Title = title ?? item?.GetType().Name;
      SizeToContent = SizeToContent.WidthAndHeight;
      WindowStartupLocation = WindowStartupLocation.CenterOwner;
      editor = presenterFactory?.Resolve(item?.GetType());
      if (editor != null)
      {
        editor.DataContext = item;
        if (editor is IViewModel keeping)
        {
          keeping.Model = item;
        }
      }

      var ok = new Button { Content = "OK", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
      var cancel = new Button { Content = Properties.AppStrings.Cancel, IsCancel = true, MinWidth = 75, Margin = new Thickness(4) };
      ok.Click += (s, e) =>
      {
        if (commitOnOk && editor is IViewModel vm && !vm.Commit())
        {
          return;
        }
        DialogResult = true;
      };
      cancel.Click += (s, e) => (editor as IViewModel)?.Cancel();

      var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
      buttons.Children.Add(ok);
      buttons.Children.Add(cancel);
      var panel = new DockPanel { Margin = new Thickness(8) };
      DockPanel.SetDock(buttons, Dock.Bottom);
      panel.Children.Add(buttons);
      panel.Children.Add((UIElement)editor ?? new TextBlock { Text = item?.ToString() });
      Content = panel;
    }
  }
}
