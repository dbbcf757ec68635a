/*
 * Builds the member module view. In the talvedex edition it also shows the normal force row and
 * adds two export buttons. Both buttons bind to ExportResultsCommand on the view's data context,
 * and each passes a different bay type.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Pelvilor.Common;
using Pelvilor.DataModel;

namespace Pelvilor.SideRails.Views
{
    /// <summary>
    /// Interaction logic for MemberModuleView.xaml
    /// </summary>
    public partial class MemberModuleView : UserControl, IControl
    {        
        /// <summary>
        /// This throws if DataContext is set but is not an IModuleViewModel.
        /// </summary>
        public IModuleViewModel ViewModel => (IModuleViewModel)DataContext;

        public MemberModuleView()
        {
            InitializeComponent();
            // Only the talvedex edition shows the normal force row and the two fire export buttons.
            if (CommandLineArgs.Contains("talvedex"))
            {
                normalForceRow.IsVisible = true;

                var xlsFireCompanyVpButton = new Button { Content = "XLS KP" };
                // The binding has no source, so it resolves against the DataContext this button
                // inherits once it is placed in the visual tree.
                xlsFireCompanyVpButton.SetBinding(Button.CommandProperty, new Binding("ExportResultsCommand"));
                // The "XLS KP" button exports end bay results, and the "XLS VP" button exports
                // inner bay results.
                xlsFireCompanyVpButton.CommandParameter = BayType.EndBay;

                var xlsFireCompanyKpButton = new Button { Content = "XLS VP" };
                xlsFireCompanyKpButton.SetBinding(Button.CommandProperty, new Binding("ExportResultsCommand"));
                xlsFireCompanyKpButton.CommandParameter = BayType.InnerBay;

                var panelWithINtoPanelBElow = new StackPanel
                {
                    Orientation = System.Windows.Controls.Orientation.Horizontal,
                    Margin = new System.Windows.Thickness(0, 0, 0, 0),
                    VerticalAlignment = System.Windows.VerticalAlignment.Top,
                };
                panelWithINtoPanelBElow.Children.Add(xlsFireCompanyVpButton);
                panelWithINtoPanelBElow.Children.Add(xlsFireCompanyKpButton);

                // panelFireExport comes from the XAML. The new horizontal row is added after any
                // children it already holds.
                panelFireExport.Children.Add(panelWithINtoPanelBElow);
            }
        }        
    }
}
