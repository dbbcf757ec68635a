using System.Windows.Controls;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for UniversalModulTemplateView.xaml
    /// </summary>
    public partial class UniversalModulTemplateView : UserControl
    {
        public UniversalModulTemplateView()
        {
            InitializeComponent();
        }
    }
}
