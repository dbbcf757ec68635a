/*
 * Picks one of two calculation directions for a section: Y or Z.
 */
namespace GALVENO.UI.Services.Concrete.ReinforcedSection
{
    public enum CalculateDirection
    {
        DirectionY,
        DirectionZ
    }
}
