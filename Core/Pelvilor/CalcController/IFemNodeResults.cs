namespace Pelvilor.CalcController
{
    /// <summary>
    /// Reaction components of one node, keyed by Id.
    /// </summary>
    public interface IFemNodeResults
    {
        int Id { get; }

        float[] Reactions { get; }
    }
}
