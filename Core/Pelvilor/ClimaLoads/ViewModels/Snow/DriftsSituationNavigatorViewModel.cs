namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Page of the snow wizard's third step: the drift situation (connected building, attic, multispan roofs). SnowViewModel puts it in its
    /// navigator item's Page; the page binds to the SnowViewModel itself, so it holds no state.
    /// </summary>
    public class DriftsSituationNavigatorViewModel
    {
    }
}
