/*
 * Code-behind for a WPF view whose markup builds on the WallCladdingImage base; constructing it
 * loads that markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.CodeDom.Compiler;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;


namespace Pelvilor.Purlins.Views.Eaves.Image
{
    /// <summary>
    /// Interaction logic for SuspendedWallCladdingImage.xaml
    /// </summary>
    public partial class SuspendedWallCladdingImage : WallCladdingImage
    {

        public SuspendedWallCladdingImage()
        {
            // Loads and connects the XAML-defined elements, which stay unavailable to code until
            // this call runs.
            InitializeComponent();
        }
    }
}
