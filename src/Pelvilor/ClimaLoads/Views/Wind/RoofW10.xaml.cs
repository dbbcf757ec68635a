/*
 * User control code-behind whose constructor only loads its XAML markup.
 */
namespace Pelvilor.ClimaLoads.Views.Wind
{
    using System.Windows.Controls;

    public partial class RoofW10 : UserControl
    {
        public RoofW10() : base()
        {
            this.InitializeComponent();
        }
    }
}
