/*
 * Describes one entry of the wind navigator: its page, header, tooltip, id, tab group and a set of
 * state flags, all plain settable properties. Only IsVisible is computed, from the roof and wall
 * flags and the module the navigator was opened from.
 */
namespace Pelvilor.ClimaLoads.ViewModels.Wind
{
    public partial class NavigatorItemViewModel
    {
        public object Page { get; set; }
        public bool IsEnabled { get; set; }
        public object Header { get; set; }
        public int Id { get; set; }

        public System.Windows.Visibility IsVisible
        {
            get
            {
                // An entry collapses in two cases: it is roof-related and opened from the
                // monopitch or gabled roof view, or it is wall-related and opened from the
                // sidewalls or endwalls view. A roof entry opened from SidewallsView stays Visible
                // unless RelatedToWall is also set.
                if (RelatedToRoof)
                    if (OpenFromModule == Pelvilor.DataModel.ViewState.MonopitchRoofView || OpenFromModule == Pelvilor.DataModel.ViewState.GabledRoofView)
                        return System.Windows.Visibility.Collapsed;
                if (RelatedToWall)
                    if (OpenFromModule == Pelvilor.DataModel.ViewState.SidewallsView || OpenFromModule == Pelvilor.DataModel.ViewState.EndwallsView)
                        return System.Windows.Visibility.Collapsed;
                return System.Windows.Visibility.Visible;
            }
        }

        public bool RelatedToRoof { get; set; }
        public bool RelatedToWall { get; set; }
        public Pelvilor.DataModel.ViewState OpenFromModule { get; set; }
        public bool IsActive { get; set; }
        public bool HasResult { get; set; }
        public bool IsOptional { get; set; }
        public bool IsAdvanced { get; set; }
        public bool IsExtraAdvanced { get; set; }
        public object ToolTip { get; set; }
        public bool IsSelected { get; set; }
        public int GroupTab { get; set; }
    }
}
