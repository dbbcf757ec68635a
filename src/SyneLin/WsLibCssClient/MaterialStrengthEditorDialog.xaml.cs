/*
 * Code-behind for a simple window whose constructor only loads its XAML markup.
 */
using SyneLin.Controls;
using System.Windows;

namespace SyneLin.WsLibCssClient
{
    public partial class MaterialStrengthEditorDialog : SimpleWindow
    {
        public MaterialStrengthEditorDialog()
        {
            InitializeComponent();
        }
    }
}
