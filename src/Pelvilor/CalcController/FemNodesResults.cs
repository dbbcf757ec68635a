/*
 * Wraps a settable list of node results, null until assigned.
 */
namespace Pelvilor.CalcController
{
    using System.Collections.Generic;

    public class FemNodesResults: IFemNodesResults
    {
        public IList<IFemNodeResults> Nodes { get; set; }
    }
}
