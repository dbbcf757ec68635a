/*
 * Returns a message string each time it is invoked.
 */
namespace Pelvilor.Common.Validation
{
    public delegate string MessageSourceDelegate();
}
