/*
 * Explicit values keep 0 to 2 fixed even if members are reordered.
 */
namespace Pelvilor.Purlins.ViewModels
{
    public enum SnowCombiDrawing
    {
        Permanent = 0,
        Accidental_1 = 1,
        Accidental_2 = 2
    }
}
