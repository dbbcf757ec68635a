/*
 * Plain user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveVan.Views
{
    public partial class MenuBarWindView : UserControl
    {
        public MenuBarWindView()
        {
            InitializeComponent();
        }
    }
}
