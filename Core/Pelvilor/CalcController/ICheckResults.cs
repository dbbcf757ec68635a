namespace Pelvilor.CalcController
{
    /// <summary>
    /// Results of one calculation. Each module's results class implements it; the project item
    /// keeps them and the module's views and report builders cast them back to the concrete class.
    /// </summary>
    public interface ICheckResults
    {
    }
}
