using System.Windows.Controls;

namespace Pelvilor.ClimaLoads.Views.Wind
{
    /// <summary>
    /// A page of the wind (EN) screen (its markup in ShelterSettings.xaml); its data context is
    /// the shelter settings (ShelterSettingsContext).
    /// </summary>
    public partial class ShelterSettings : UserControl
    {
        public ShelterSettings()
        {
            InitializeComponent();
        }
    }
}
