namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    using Pelvilor.DataModel.Snow;

    using System.Windows;

    /// <summary>
    /// Item view model.
    /// </summary>
    public class NavigatorItemViewModel
    {
        /// <summary>Gets or sets page control.</summary>
        public object Page { get; set; }
        /// <summary>Gets or sets item enabled.</summary>
        public bool IsEnabled { get; set; }
        /// <summary>Gets or sets header.</summary>
        public object Header { get; set; }
        /// <summary>Gets or sets Id.</summary>
        public int Id { get; set; }
        /// <summary>Gets visibility.</summary>
        public Visibility IsVisible
        {
            get
            {
                // Always Visible, so every navigator item is shown, and IsEnabled is the only flag
                // here that can set one apart.
                return Visibility.Visible;
            }
        }

        /// <summary>Gets or sets snow type loading.</summary>
        public SnowTypeLoading SnowTypeLoading { get; set; }
    }
}
