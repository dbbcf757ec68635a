/*
 * Building groups BG1 to BG6, numbered 0 to 5.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum BuildingGroup
    {
        BG1,
        BG2,
        BG3,
        BG4,
        BG5,
        BG6
    }
}
