/*
 * Overhang options numbered from 0 in order, with Top as the default.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum RadioButtonsOverhang 
    {
        Top,
        Left,
        Gutter, Overhang, OverhangDisplayY, Longitudinal, CalculateWith, OverhangWithOutputOfFlatSandLoad
    }
}
