/*
 * Strut options numbered 0 to 2, with Standard as the default.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum TypeOfStruts
    {
        Standard, Profile, TypeOfStruts3corners
    }
}
