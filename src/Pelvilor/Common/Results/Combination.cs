/*
 * Holds one combination: its id, coefficient array, load situation and combination type. Coeffs
 * stays null until it is assigned.
 */
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.Common.Results
{
    public class Combination
    {
        public Combination()
        {
        }

        public int Id { get; set; }

        public float[] Coeffs { get; set; }

        public LoadSituationType LoadSituation { get; set; }

        public CombinationType CombinationType { get; set; }
    }
}
