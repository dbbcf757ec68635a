/*
 * A module view that sets itself up through its base class with a service locator. When the
 * command-line arguments contain "testernew", it also adds a Tester button to the action panel.
 */
using System.Windows.Controls;
using System.Windows.Data;
using Prism.Commands;
using Prism.Events;
using CommonServiceLocator;
using Pelvilor.Common;
using Pelvilor.Purlins.ViewModels;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// Interaction logic for EavesView.xaml
    /// </summary>
    public partial class EavesView : ModuleViewBase
    {
        public EavesView(IServiceLocator serviceLocator)
        {
            InitializeComponent();
            Initialize(serviceLocator);

            // actionPanel is created by InitializeComponent, so this step must come after it.
            if (CommandLineArgs.Contains(@"testernew"))
            {
                var button = new Button {Content = "Tester"};
                // The binding path resolves against the DataContext that the button inherits from
                // this view.
                button.SetBinding(Button.CommandProperty, new Binding("ModelEvents.UpdateSourceCommand"));
                actionPanel.Children.Add(button);
            }    
        }
    }
}
