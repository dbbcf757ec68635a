namespace CI.Graph2D
{
    /// <summary>
    /// Graph of regularly stationed functions.
    /// </summary>
    public class MultipleDataGraph2DRegular : GraphPresenter10000.MultipleDataGraph2D
    {
    }
}
