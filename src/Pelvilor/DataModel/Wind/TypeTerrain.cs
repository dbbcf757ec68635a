/*
 * Terrain categories T0 to T4, backed by int and numbered 0 to 4.
 */
namespace Pelvilor.DataModel.Wind
{
    public enum TypeTerrain : int
    {
        T0,
        T1,
        T2,
        T3,
        T4
    }
}
