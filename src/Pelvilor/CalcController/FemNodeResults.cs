/*
 * Pairs an Id with a float array of reactions, null until set.
 */
namespace Pelvilor.CalcController
{
    public class FemNodeResults: IFemNodeResults
    {
       public int Id { get; set; }

        public float[] Reactions { get; set; }
    }
}
