using Pelvilor.Purlins.ViewModels;

namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of CantileverImageView in code (the first commit holds no
    /// CantileverImageView.xaml): the picture's view model as the resource its code-behind reads.
    /// </summary>
    public partial class CantileverImageView
    {
        private void InitializeComponent()
        {
            Resources["CantileverImageViewModel"] = new CantileverImageViewModel();
        }
    }
}
