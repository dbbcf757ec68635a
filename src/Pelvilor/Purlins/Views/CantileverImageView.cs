using System.Windows.Controls;
using Pelvilor.Purlins.ViewModels;
using Pelvilor.Purlins.Views.Cantilever.Image;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of CantileverImageView in code (there is no
    /// CantileverImageView.xaml): the picture's view model as the resource its code-behind reads,
    /// and the snow, wind pressure and wind uplift load images drawn from it.
    /// </summary>
    public partial class CantileverImageView
    {
        private void InitializeComponent()
        {
            var viewModel = new CantileverImageViewModel();
            Resources["CantileverImageViewModel"] = viewModel;
            Content = new StackPanel { DataContext = viewModel, Children = { new SnowLoadImage(), new WindDownLoadImage(), new WindUpliftImage() } };
        }
    }
}
