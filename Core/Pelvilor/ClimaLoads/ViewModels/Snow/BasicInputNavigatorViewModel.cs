namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Page of the snow wizard's first step: the basic input (region, altitude, Ce, Ct). SnowViewModel puts it in its
    /// navigator item's Page; the page binds to the SnowViewModel itself, so it holds no state.
    /// </summary>
    public class BasicInputNavigatorViewModel
    {
    }
}
