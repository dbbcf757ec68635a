using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for MultiSpanRoofBRType.xaml
    /// </summary>
    public partial class MultiSpanRoofBRType : UserControl
    {
        /// <summary>
        /// The class name differs from the file name, and the XAML x:Class must match the class
        /// name.
        /// </summary>
        public MultiSpanRoofBRType()
        {
            InitializeComponent();
        }
    }
}
