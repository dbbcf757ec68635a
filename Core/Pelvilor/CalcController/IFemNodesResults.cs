namespace Pelvilor.CalcController
{
    using System.Collections.Generic;

    /// <summary>
    /// Reactions of the supported nodes.
    /// </summary>
    public interface IFemNodesResults
    {
        IList<IFemNodeResults> Nodes { get; }
    }
}
