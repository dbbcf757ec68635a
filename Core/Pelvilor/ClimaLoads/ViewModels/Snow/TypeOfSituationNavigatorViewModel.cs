namespace Pelvilor.ClimaLoads.ViewModels.Snow
{
    /// <summary>
    /// Page of the snow wizard's second step: the type of situation (parallel or perpendicular drift). SnowViewModel puts it in its
    /// navigator item's Page; the page binds to the SnowViewModel itself, so it holds no state.
    /// </summary>
    public class TypeOfSituationNavigatorViewModel
    {
    }
}
