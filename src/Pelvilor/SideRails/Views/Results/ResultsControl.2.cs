/*
 * Base class for the results views. When the Results dependency property changes, it calls the
 * subclass's OnResultsChanged. A SelectedResults value is copied into the DataContext when that is
 * a ResultsViewModel. A panel in the XAML can hook up StackPanel_DataContextChanged to get one
 * button per profile type. Each button is bound to the control view model's ProfileType. If a
 * subclass gives a group name, the buttons are grouped radio buttons, so only one can be chosen.
 * Otherwise they are toggle buttons using the flags converter, so several can be on at once.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Pelvilor.CalcController;
using Pelvilor.CalcController.Results;
using Pelvilor.Common.Converters;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Profiles;
using Pelvilor.SideRails.ViewModels.Results;

namespace Pelvilor.SideRails.Views.Results
{
    public abstract class ResultsControl : UserControl
    {
        public static readonly DependencyProperty ResultsProperty = DependencyProperty.Register(
            nameof(Results),
            typeof(ICheckResults),
            typeof(ResultsControl),
            new PropertyMetadata(OnResultsChanged)
        );

        public static readonly DependencyProperty SelectedResultsProperty = DependencyProperty.Register(
           nameof(SelectedResults),
           typeof(ISelectedResultsProvider),
           typeof(ResultsControl),
           new PropertyMetadata(OnSelectedResultsChanged)
       );

        protected abstract void OnResultsChanged(ICheckResults newResults);

        /// <summary>
        /// Null means toggle buttons. Any other value becomes the radio button group name.
        /// </summary>
        internal virtual string ProfileTypeGroupName => null;

        public ICheckResults Results
        {
            get { return (ICheckResults)GetValue(ResultsProperty); }
            set { SetValue(ResultsProperty, value); }
        }

        public ISelectedResultsProvider SelectedResults
        {
            get { return (ISelectedResultsProvider)GetValue(SelectedResultsProperty); }
            set { SetValue(SelectedResultsProperty, value); }
        }

        /// <summary>
        /// Only a new context that is a sequence of ProfileType rebuilds the buttons. Any other
        /// value leaves the current buttons in place.
        /// </summary>
        protected void StackPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var newValue = e.NewValue as IEnumerable<ProfileType>;
            if (newValue != null)
            {
                var stackPanel = sender as Panel;
                if (stackPanel != null)
                {
                    // Clearing first stops buttons from piling up when the context changes more
                    // than once.
                    stackPanel.Children.Clear();
                    var useRadioButtons = ProfileTypeGroupName != null;
                    foreach (var type in newValue)
                    {
                        var binding = new Binding(nameof(StandardResultsViewModel.ProfileType));
                        // The source is the control's own view model, not the panel's DataContext,
                        // which holds the profile type list.
                        binding.Source = this.DataContext;
                        binding.Converter = useRadioButtons
                            ? new EnumToBooleanConverter()
                            : (IValueConverter)new FlagsEnumToBooleanValueConverter();
                        // Each button compares ProfileType with its own type through the converter
                        // parameter.
                        binding.ConverterParameter = type;

                        var button = useRadioButtons
                            ? new RadioButton() { GroupName = ProfileTypeGroupName }
                            : new ToggleButton();
                        button.Content = GetProfileTypeName(type);
                        button.SetBinding(ToggleButton.IsCheckedProperty, binding);
                        stackPanel.Children.Add(button);
                    }
                }
            }
        }

        /// <summary>
        /// PlusProfile is shown as "C+". Every other type shows its enum name.
        /// </summary>
        static string GetProfileTypeName(ProfileType type)
        {
            if (type == ProfileType.PlusProfile)
                return "C+";
            return type.ToString();
        }

        static void OnResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ResultsControl)d;
            control.OnResultsChanged((ICheckResults)e.NewValue);
        }

        private static void OnSelectedResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ResultsControl)d;
            // A value set while DataContext is not a ResultsViewModel is not passed on to any view
            // model.
            var dataContext = control.DataContext as ResultsViewModel;
            if (dataContext != null)
            {
                dataContext.SelectedResults = (ISelectedResultsProvider)e.NewValue;
            }
        }
    }
}
