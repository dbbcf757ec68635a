/*
 * Code-behind for a WPF user control whose visual content is declared in the paired XAML markup.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace Pelvilor.Common.Views
{
    /// <summary>
    /// Interaction logic for SaveTemplateFile.xaml
    /// </summary>
    public partial class SaveTemplateFile : UserControl
    {
        public SaveTemplateFile()
        {
            // Named XAML elements stay unset until this call returns.
            InitializeComponent();
        }
    }
}
