namespace Pelvilor.Purlins.Views
{
    /// <summary>
    /// The markup of ModuleSelection in code (the first commit holds no ModuleSelection.xaml).
    /// </summary>
    public partial class ModuleSelection
    {
        private void InitializeComponent()
        {
        }
    }
}
