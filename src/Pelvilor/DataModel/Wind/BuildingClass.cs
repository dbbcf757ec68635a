/*
 * Building classes A to C, numbered 0 to 2.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum BuildingClass
    {
        A,
        B,
        C
    }
}
