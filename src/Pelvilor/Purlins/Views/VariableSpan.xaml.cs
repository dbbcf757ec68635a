/*
 * Code-behind for a WPF input view for variable spans. The constructor sets up the view model
 * stored in the "ViewModel" resource. When the DataContext becomes a VariableSpanDataViewModel,
 * the control gives it a completeness check as a delegate. That check looks for validation errors
 * in the control trees of the view. The control also listens for a new CalculationResult so it can
 * switch back to the first tab. Tab heights are made equal when the tabs load, and enabling or
 * disabling the extended tab changes which tab is selected.
 */
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Pelvilor.Common;
using Pelvilor.Common.Views;
using System.Windows.Controls;
using Pelvilor.Purlins.ViewModels;
using CommonServiceLocator;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for VariableSpan.xaml
    /// </summary>
    public partial class VariableSpan : UserControl, IControl
    {
        /// <summary>
        /// Set from the DataContext and separate from the ViewModel resource below; it is null
        /// until a VariableSpanDataViewModel is assigned.
        /// </summary>
        private VariableSpanDataViewModel ViewModelMain = null;
        public IModuleViewModel ViewModel => Resources["ViewModel"] as IModuleViewModel;


        public VariableSpan(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            // Has to run after InitializeComponent, because the "ViewModel" resource only exists
            // once the XAML has loaded.
            this.ViewModel.Initialize(serviceLocator);
            DataContextChanged += OnDataContextChanged;
        }
        private void Hyperlink_RequestNavigate(object sender, System.Windows.Navigation.RequestNavigateEventArgs e)
        {
            // UseShellExecute opens the link's local path with the operating system's default
            // handler.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo((sender as System.Windows.Documents.Hyperlink).NavigateUri.LocalPath) { UseShellExecute = true });
        }

        /// <summary>
        /// Depth-first check of the logical tree: a control passes only if it has no validation
        /// error and every logical child passes. All() stops at the first failing child, and
        /// children that are not DependencyObjects are skipped.
        /// </summary>
        private bool AreAllControlsValid(DependencyObject control)
        {
            if (!Validation.GetHasError(control))
            {
                var children = LogicalTreeHelper.GetChildren(control).OfType<DependencyObject>();
                return children.All(AreAllControlsValid);
            }
            return false;
        }

        private bool AreAllAllowedControlsInValidState()
        {
            // Check the general input data
            if (!AreAllControlsValid(MainGrid))
                return false;

            // Check the tabs one by one

            // Check bay input
            if (!AreAllControlsValid(BaysView))
                return false;

            // Extended input
             if (ViewModelMain.IsExtendedInputEnabled)
             {
                // InputPanel is checked only when extended input is enabled, so errors in unused
                // extended fields do not block completion.
                if (!AreAllControlsValid(InputPanel))
                    return false;

            }

            return true;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Subscribe to PropertyChanged on viewmodel
            if (e.NewValue is VariableSpanDataViewModel viewModel)
            {
                // Unsubscribes from the previous view model, so a replaced view model no longer
                // changes tabs.
                if (this.ViewModelMain != null)
                    this.ViewModelMain.PropertyChanged -= this.OnViewModelPropertyChanged;
                // The view model can call this delegate later to ask the view whether the input is
                // valid; the delegate reads ViewModelMain, which is assigned on the next line.
                viewModel.IsComplete = AreAllAllowedControlsInValidState;
                this.ViewModelMain = viewModel;
                this.ViewModelMain.PropertyChanged += this.OnViewModelPropertyChanged;
            }
        }

        private void OnViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Monitor the CalculationResult property to switch tab view when a new result has been 
            // generated.
            if (e.PropertyName == "CalculationResult" && ViewModelMain.CalculationResult != null)
            {
                // Switch to the first tab
                if (this.ContentTabs.SelectedIndex != 0)
                    this.ContentTabs.SelectedIndex = 0;
            }
        }
        private void TabControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Items are cast to ContentControl in the loops below, so an item of another type
            // throws InvalidCastException.
            var tabItems = (sender as ItemsControl).Items;

            // find biggest height of controls
            double biggestHeight = 0;

            foreach (ContentControl tabItem in tabItems)
            {
                if (tabItem.Content is FrameworkElement element)
                {
                    // Measuring with unbounded space gives each content its natural height. For
                    // example, heights of 200 and 350 give every tab a MinHeight of 350, so the
                    // control keeps the same size when switching tabs.
                    if (!element.IsMeasureValid)
                        element.Measure(new Size(int.MaxValue, int.MaxValue));

                    double height = element.DesiredSize.Height;

                    if (biggestHeight < height)
                        biggestHeight = height;
                }
            }

            // apply the biggest height to every control
            foreach (ContentControl tabItem in tabItems)
            {
                if (tabItem.Content is FrameworkElement element)
                {
                    element.MinHeight = biggestHeight;
                }
            }
        }

        private void ExtendedTabItem_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            TabItem thisItem = (sender as TabItem);

            // Disabling the extended tab selects the first tab; enabling it selects the second tab
            // (index 1).
            if ((sender as TabItem).IsEnabled == false)
            {
                {
                    this.ContentTabs.SelectedIndex = 0;
                }
            }
            if (thisItem.IsEnabled)
            {
                this.ContentTabs.SelectedIndex = 1;
            }
        }
    }
}
