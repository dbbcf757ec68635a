/*
 * Code-behind for a user control that only loads its XAML layout and adds no behavior.
 */
using System.Windows;
using System.Windows.Controls;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace Pelvilor.Common.CombinationViews
{
    public partial class SaveTemplateFile : UserControl
    {
        public SaveTemplateFile()
        {
            InitializeComponent();
        }
    }
}
