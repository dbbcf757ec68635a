/*
 * User control code-behind whose constructor only loads its XAML markup.
 */
namespace Pelvilor.ClimaLoads.Views.Wind
{
    using System.Windows.Controls;

    public partial class SaddleRoofCpe : UserControl
    {
        public SaddleRoofCpe() : base()
        {
            this.InitializeComponent();
        }
    }
}
