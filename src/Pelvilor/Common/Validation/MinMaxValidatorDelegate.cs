/*
 * Supplies both bounds at once through out parameters.
 */
namespace Pelvilor.Common.Validation
{
    public delegate void MinMaxValidatorDelegate(out double min, out double max);
}
