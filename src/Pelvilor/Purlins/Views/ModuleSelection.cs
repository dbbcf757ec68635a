namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of ModuleSelection in code (there is no ModuleSelection.xaml).
    /// </summary>
    public partial class ModuleSelection
    {
        private void InitializeComponent()
        {
        }
    }
}
