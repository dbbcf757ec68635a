using System.Windows;
using System.Windows.Controls;
using Pelvilor.DataModel;
using Pelvilor.Common;

namespace ZalveVan.Views
{
    /// <summary>
    /// Interaction logic for MenuBarSnowView.xaml
    /// </summary>
    public partial class MenuBarSnowView : UserControl
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the MenuBarSnowView.
        /// </summary>
        public MenuBarSnowView()
        {
            // Builds the XAML tree. Named elements and bindings exist only after this call.
            this.InitializeComponent();
            this.DataContext = CommonServiceLocator.ServiceLocator.Current.GetInstance<ZalveVan.ViewModels.MenuBarSnowViewModel>();
        }

        #endregion
    }
}
