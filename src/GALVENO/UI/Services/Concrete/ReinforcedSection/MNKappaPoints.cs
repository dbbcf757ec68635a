/*
 * Four named points, Mr to Mu, with the values 0 to 3.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum MNKappaPoints
    {
        Mr,
        Mc,
        Ms,
        Mu
    }
}
