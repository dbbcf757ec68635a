/*
 * Code-behind for a WPF user control; its content and layout come entirely from the paired XAML.
 */
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Markup;

namespace Pelvilor.Common.Universal
{
    /// <summary>
    /// Interaction logic for MemberEditView.xaml
    /// </summary>
    public partial class MemberEditView : UserControl
    {
        public MemberEditView()
        {
            // Builds the element tree declared in the XAML.
            InitializeComponent();
        }
    }
}
