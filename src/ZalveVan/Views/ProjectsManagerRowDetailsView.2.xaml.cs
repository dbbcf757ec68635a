/*
 * User control for a projects manager row's details. Its constructor only loads the XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace ZalveVan.Views
{
    public partial class ProjectsManagerRowDetailsView : UserControl
    {
        public ProjectsManagerRowDetailsView()
        {
            InitializeComponent();
        }
    }
}
