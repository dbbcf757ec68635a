using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using CI.Common.UnitConverters;
using CI.Units;
using PrideZa.Mvvm.Messenger;

namespace SyneLin.WsBase.Settings
{
  /// <summary>
  /// Shows the units the program gives its quantities in: each quantity of the list (all when none is
  /// given) with the units it can be shown in, the one it is shown in first.
  /// </summary>
  public class WsUnitsDlg : Window
  {
    public WsUnitsDlg(IEventAggregator eventAggregator, IList<UnitsEnum> quantities)
    {
      Title = "Units";
      SizeToContent = SizeToContent.WidthAndHeight;
      var grid = new Grid { Margin = new Thickness(8) };
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
      grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
      foreach (UnitsEnum quantity in quantities ?? Enum.GetValues(typeof(UnitsEnum)).Cast<UnitsEnum>().ToList())
      {
        IUnitsDataItem units = UnitDataControler.Instance.UnitDataObject(quantity);
        grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
        var label = new TextBlock { Text = quantity.ToString(), Margin = new Thickness(4) };
        var list = new ComboBox { ItemsSource = units.AvailableUnits.Select(u => u.Sign).ToList(), SelectedIndex = units.AvailableUnits.IndexOf(units.SelectedUnit), IsEnabled = false, Margin = new Thickness(4) };
        Grid.SetRow(label, grid.RowDefinitions.Count - 1);
        Grid.SetRow(list, grid.RowDefinitions.Count - 1);
        Grid.SetColumn(list, 1);
        grid.Children.Add(label);
        grid.Children.Add(list);
      }
      var close = new Button { Content = "OK", IsCancel = true, IsDefault = true, MinWidth = 75, Margin = new Thickness(4), HorizontalAlignment = HorizontalAlignment.Right };
      var panel = new DockPanel();
      DockPanel.SetDock(close, Dock.Bottom);
      panel.Children.Add(close);
      panel.Children.Add(grid);
      Content = panel;
    }
  }
}
