/*
 * Code-behind for a wind view user control. The constructor only loads the XAML-defined layout
 * through InitializeComponent and adds no further logic.
 */
using System.Windows;
using System.Windows.Controls;
using Pelvilor.ClimaLoads.ViewModels.Wind;
using Pelvilor.DataModel.Wind;
using Pelvilor.Common;


namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for ArchedRoofCpe.xaml
    /// </summary>
    public partial class ArchedRoofCpe : UserControl
    {
        public ArchedRoofCpe()
        {
            InitializeComponent();
        }
    }
}
