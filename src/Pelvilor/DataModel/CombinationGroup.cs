/*
 * Sorts combinations into ULS, SLS and Accidental, numbered 0 to 2.
 */
namespace Pelvilor.DataModel
{
    public enum CombinationGroup
    {
        ULS = 0,
        SLS = 1,
        Accidental = 2
    }
}
