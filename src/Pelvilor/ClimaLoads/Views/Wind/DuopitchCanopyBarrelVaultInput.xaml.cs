using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// Interaction logic for DuopitchCanopyCpeBR.xaml
    /// </summary>
    public partial class  DuopitchCanopyCpeBR : UserControl
    {
        /// <summary>
        /// The class name differs from the file name, and the XAML x:Class must match the class
        /// name.
        /// </summary>
        public DuopitchCanopyCpeBR()
        {
            InitializeComponent();
        }
    }
}
