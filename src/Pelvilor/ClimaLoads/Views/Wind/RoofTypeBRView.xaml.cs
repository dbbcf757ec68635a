using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Логика взаимодействия для RoofTypeBRView.xaml
    /// </summary>
    public partial class RoofTypeBRView : UserControl
    {
	    /// <summary>
	    /// InitializeComponent loads the markup; this view declares no named elements.
	    /// </summary>
	    public RoofTypeBRView()
	    {
		    InitializeComponent();
	    }
	}
}
