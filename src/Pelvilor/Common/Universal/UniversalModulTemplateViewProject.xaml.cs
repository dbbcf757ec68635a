using System.Windows.Controls;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for UniversalModulTemplateViewProject.xaml
    /// </summary>
    public partial class UniversalModulTemplateViewProject : UserControl
    {
        public UniversalModulTemplateViewProject()
        {
            InitializeComponent();
        }
    }
}
