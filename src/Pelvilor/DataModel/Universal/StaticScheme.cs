/*
 * Static scheme choices numbered 0 to 2, with OneBeam as the default.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum StaticScheme
    {
        OneBeam, TwoBeams, Free
    }
}
