/*
 * Serves as the base class for the side rail result views. Setting the Results dependency property
 * hands the new value to the subclass's OnResultsChanged, and setting SelectedResults passes it to
 * the DataContext when that is a ResultsViewModel. StackPanel_DataContextChanged fills a panel
 * with one button per profile type, bound to the ProfileType property of the control's own
 * DataContext.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;
using Pelvilor.Common.Converters;
using Pelvilor.DataModel.Profiles;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
  public abstract class ResultsControl : UserControl
  {
    public static readonly DependencyProperty ResultsProperty =
        DependencyProperty.Register(nameof(Results), typeof(ICheckResults),
        typeof(ResultsControl), new PropertyMetadata(OnResultsChanged));

    public ICheckResults Results
    {
      get => (ICheckResults)GetValue(ResultsProperty);
      set => SetValue(ResultsProperty, value);
    }

    public static readonly DependencyProperty SelectedResultsProperty =
        DependencyProperty.Register(nameof(SelectedResults), typeof(ISelectedResultsProvider),
        typeof(ResultsControl), new PropertyMetadata(OnSelectedResultsChanged));

    public ISelectedResultsProvider SelectedResults
    {
      get => (ISelectedResultsProvider)GetValue(SelectedResultsProperty);
      set => SetValue(SelectedResultsProperty, value);
    }

    /// <summary>
    /// Null keeps independent toggle buttons that use the flags converter; a name turns them into
    /// radio buttons in that group, each matching one enum value.
    /// </summary>
    internal virtual string ProfileTypeGroupName => null;

    protected void StackPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
      var profileTypes = e.NewValue as IEnumerable<ProfileType>;
      if (profileTypes != null)
      {
        var sp = sender as Panel;
        if (sp != null)
        {
          // Clearing first stops repeated DataContext changes from stacking duplicate buttons; a
          // new value that is not a ProfileType sequence leaves the old buttons in place.
          sp.Children.Clear();
          var grouping = ProfileTypeGroupName != null;
          foreach (var type in profileTypes)
          {
            // The source is the control's DataContext, not the panel's, because the panel's
            // DataContext is the profile type list itself.
            var profileTypeBinding = new Binding("ProfileType")
            {
              Source = DataContext,
              Converter = grouping ? new EnumToBooleanConverter() : new FlagsEnumToBooleanValueConverter(),
              ConverterParameter = type
            };
            var toggleButton = grouping ? new RadioButton { GroupName = ProfileTypeGroupName } : new ToggleButton();
            toggleButton.Content = GetProfileTypeName(type);
            toggleButton.SetBinding(ToggleButton.IsCheckedProperty, profileTypeBinding);
            sp.Children.Add(toggleButton);
          }
        }
      }
    }

    /// <summary>
    /// Cp gives "C+" and FU gives "F-U"; every other value shows its enum name.
    /// </summary>
    private static string GetProfileTypeName(ProfileType type)
    {
      switch (type)
      {
        case ProfileType.Cp: return "C+";
        case ProfileType.FU: return "F-U";
      }
      return type.ToString();
    }

    private static void OnResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      ((ResultsControl)d).OnResultsChanged((ICheckResults)e.NewValue);
    }

    protected abstract void OnResultsChanged(ICheckResults newResults);

    private static void OnSelectedResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      if (((ResultsControl)d).DataContext is ResultsViewModel viewModel)
      {
        viewModel.SelectedResults = (ISelectedResultsProvider)e.NewValue;
      }
    }
  }
}
