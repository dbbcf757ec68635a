/*
 * Code-behind for the FR variant of the facade results view, which passes its Results and
 * SelectedResults dependency properties to a FacadeResultsViewModel held under the "ViewModel"
 * resource key. When a panel's DataContext changes to a sequence of ProfileType values, it
 * rebuilds that panel with one button per type. Each button's checked state is bound to the
 * ProfileType property of the view's DataContext, and a converter receives the button's type as
 * its parameter. The resource must exist before any property callback runs, because each callback
 * writes straight into it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Pelvilor.Common.Converters;
using Pelvilor.CalcController.Results;
using Pelvilor.CalcController.Universal;
using Pelvilor.Universal.ViewModels.Results.Facade;

namespace Pelvilor.Universal.Views.Results.Facade
{
    /// <summary>
    /// Interaction logic for FacadeResultsViewFR.xaml
    /// </summary>
    public partial class FacadeResultsViewFR
    {
        /// <summary>
        /// Registered as LoadingMargin, with a zero Thickness default.
        /// </summary>
        public static readonly DependencyProperty loadingMargin = DependencyProperty.Register(nameof(LoadingMargin), typeof(Thickness), typeof(FacadeResultsViewFR), new PropertyMetadata(new Thickness(0)));

        /// <summary>
        /// Starts as null, and every change is copied to Model.Results by OnResultsChanged.
        /// </summary>
        public static readonly DependencyProperty ResultsProperty =
            DependencyProperty.Register(nameof(Results), typeof(FacadeResults), typeof(FacadeResultsViewFR), new PropertyMetadata(null, OnResultsChanged));

        /// <summary>
        /// With no default given, the value starts as null, and OnSelectedResultsChanged hands each
        /// new provider to the view model.
        /// </summary>
        public static readonly DependencyProperty SelectedResultsProperty =
            DependencyProperty.Register(nameof(SelectedResults), typeof(ISelectedResultsProvider), typeof(FacadeResultsViewFR), new PropertyMetadata(OnSelectedResultsChanged));


       public FacadeResultsViewFR()
        {
            InitializeComponent();
        }

        public Thickness LoadingMargin
        {
            get { return (Thickness)GetValue(loadingMargin); }
            set { SetValue(loadingMargin, value); }
        }

        /// <summary>
        /// Read from the resource dictionary on each access, so it is usable only after
        /// InitializeComponent has run.
        /// </summary>
        public FacadeResultsViewModel Model
        {
            get { return (FacadeResultsViewModel)Resources["ViewModel"]; }
        }

        public FacadeResults Results
        {
            get { return (FacadeResults)GetValue(ResultsProperty); }
            set { SetValue(ResultsProperty, value); }
        }

        public ISelectedResultsProvider SelectedResults
        {
            get { return (ISelectedResultsProvider)GetValue(SelectedResultsProperty); }
            set { SetValue(SelectedResultsProperty, value); }
        }

        /// <summary>
        /// Passes the new value through unchanged, including null when Results is cleared.
        /// </summary>
        static void OnResultsChanged(DependencyObject obj, DependencyPropertyChangedEventArgs e)
        {
            var control = (FacadeResultsViewFR)obj;
            control.Model.Results = (FacadeResults)(e.NewValue);
        }

        static void OnSelectedResultsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (FacadeResultsViewFR)d;
            control.Model.SelectedResults = (ISelectedResultsProvider)e.NewValue;
        }

        /// <summary>
        /// A null group name yields independent ToggleButtons that may be checked together. A
        /// non-null name would yield RadioButtons in that group, so that checking one unchecks the
        /// rest.
        /// </summary>
        internal string ProfileTypeGroupName { get; } = null;

        protected void StackPanel_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A DataContext that is null or not a ProfileType sequence exits here without touching
            // the panel's current children.
            var newPT = e.NewValue as IEnumerable<DataModel.Profiles.ProfileType>;
            if (newPT == null)
            {
                return;
            }

            var panel = sender as Panel;
            if (panel == null)
            {
                return;
            }

            // Removes the buttons from the previous sequence so that they are not duplicated.
            panel.Children.Clear();
            var isExclusive = ProfileTypeGroupName != null;

            foreach (var type in newPT)
            {
                var toggleButton = !isExclusive
                    ? new ToggleButton()
                    : new RadioButton()
                    {
                        GroupName = ProfileTypeGroupName,
                    };

                // GetProfileTypeName supplies the label, giving "C+" for C, "F-U" for FU and the
                // enum name for the rest.
                toggleButton.Content = GetProfileTypeName(type);
                // Binds against the view's DataContext, because the panel's own DataContext is
                // just the type list. For example, the FU button reads ProfileType from the view's
                // data, and the converter tests it against FU.
                var binding = new Binding("ProfileType")
                {
                    Source = DataContext,
                    Converter = !isExclusive ? new FlagsEnumToBooleanValueConverter() : new EnumToBooleanConverter(),
                    ConverterParameter = type,
                };

                // Each button gets its own converter instance and its own type parameter.
                toggleButton.SetBinding(ToggleButton.IsCheckedProperty, binding);
                panel.Children.Add(toggleButton);
            }
        }

        /// <summary>
        /// C and FU get their own labels. Every other profile type shows its enum name.
        /// </summary>
        static string GetProfileTypeName(DataModel.Profiles.ProfileType type)
        {
            if (type == DataModel.Profiles.ProfileType.C)
            {
                return "C+";
            }

            if (type == DataModel.Profiles.ProfileType.FU)
            {
                return "F-U";
            }
            return type.ToString();
        }
    }
}
