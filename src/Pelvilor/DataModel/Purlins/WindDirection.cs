/*
 * Wind directions: Longitudinal is 0 and the default, Tranverse is 1.
 */
namespace Pelvilor.DataModel.Purlins
{
    public enum WindDirection
    {
        Longitudinal,
        Tranverse
    }
}
