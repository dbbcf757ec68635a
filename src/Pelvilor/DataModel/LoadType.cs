/*
 * Kinds of load, numbered explicitly from SelfWeight = 0 to NormalLoading = 6.
 */
namespace Pelvilor.DataModel
{
    public enum LoadType
    {
        SelfWeight = 0,
        Dead = 1,
        Supplementary = 2,
        Imposed = 3,
        Force = 4,
        Moment = 5,
        NormalLoading = 6
    }
}
