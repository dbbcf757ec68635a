/*
 * Drift situation kinds numbered 0 to 2; no DataContract applies here.
 */
namespace Pelvilor.DataModel.Snow
{
    public enum DiftsSituation
    {
        ConnectedBulding,
        Attic,
        MultispanRoofs,
    }
}
