/*
 * ZeroValue, Load1 and Load2 are pinned to 0, 1 and 2.
 */
namespace Pelvilor.DataModel.Universal
{
    public enum LoadAreaType
    {
        ZeroValue = 0, Load1 = 1, Load2 = 2
    }
}
