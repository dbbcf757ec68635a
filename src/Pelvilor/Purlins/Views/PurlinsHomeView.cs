using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Prism.Mvvm;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of PurlinsHomeView in code (there is no PurlinsHomeView.xaml): its
    /// view model by the locator's convention, and a button per module that runs its ActionCommand.
    /// </summary>
    public partial class PurlinsHomeView
    {
        private void InitializeComponent()
        {
            var button = new FrameworkElementFactory(typeof(Button));
            button.SetBinding(ContentControl.ContentProperty, new Binding("DisplayValue"));
            button.SetBinding(ButtonBase.CommandProperty, new Binding("DataContext.ActionCommand") { RelativeSource = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(UserControl), 1) });
            button.SetBinding(ButtonBase.CommandParameterProperty, new Binding("Value"));
            var modules = new ItemsControl { ItemTemplate = new DataTemplate { VisualTree = button } };
            modules.SetBinding(ItemsControl.ItemsSourceProperty, new Binding("Modules"));
            var header = new TextBlock();
            header.SetBinding(TextBlock.TextProperty, new Binding("Header"));
            Content = new StackPanel { Children = { header, modules } };
            ViewModelLocator.SetAutoWireViewModel(this, true);
        }
    }
}
