/*
 * Code-behind for a user control that only loads its XAML-defined layout and has no logic of its
 * own.
 */
using System.Windows;
using System.Windows.Controls;


namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для RackRoofCpeBR.xaml
    /// </summary>
    public partial class RackRoofCpeBR : UserControl
    {
        public RackRoofCpeBR()
        {
            InitializeComponent();
        }
    }
}
