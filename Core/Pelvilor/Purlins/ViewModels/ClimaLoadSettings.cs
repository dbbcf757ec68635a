using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// The climate loads that the same-span screen hands to the eaves screen: its snow and wind data.
    /// </summary>
    public class ClimaLoadSettings
    {
        public SnowLoad SnowData { get; set; }

        public WindLoad WindData { get; set; }
    }
}
