/*
 * Marks data as User, which is 0 and the default, or Reference, which is 1.
 */
namespace Pelvilor.DataModel
{
    public enum DataType
    {
        User = 0,
        Reference = 1,

    }
}
