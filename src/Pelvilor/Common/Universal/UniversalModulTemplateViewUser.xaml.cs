using System.Windows.Controls;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for UniversalModulTemplateViewUser.xaml
    /// </summary>
    public partial class UniversalModulTemplateViewUser : UserControl
    {
        public UniversalModulTemplateViewUser()
        {
            InitializeComponent();
        }
    }
}
