/*
 * Hosts the snow load image and hands each DataContext change to a CantileverImageLayout, which
 * repositions LoadRectangle within its Grid.
 */
using Instances;
using Pelvilor.Purlins.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Pelvilor.Purlins.Views.Cantilever.Image
{
    /// <summary>
    /// Interaction logic for SnowLoadImage.xaml
    /// </summary>
    public partial class SnowLoadImage : UserControl
    {
        private readonly CantileverImageLayout layout = new CantileverImageLayout();

        public SnowLoadImage()
        {
            InitializeComponent();
        }

        private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The event args let the layout detach from the old model and attach to the new one.
            layout.ApplyColumnLayout(e, LoadRectangle);
        }
    }
}
