/*
 * Local effect positions numbered 0 to 2, TopFlange being the default.
 */
namespace Pelvilor.DataModel.MezzanineFloors
{
    public enum LocalEffectPosition
    {
        TopFlange,
        Web,
        Left
    }
}
