/*
 * Stores Dx with a list of float arrays; the list starts null.
 */
namespace Pelvilor.CalcController
{
    using System.Collections.Generic;

    public class FemSectionResults : IFemSectionResults
    {
        public double Dx { get; set; }

        public IList<float[]> Values { get; set; }
    }
}
