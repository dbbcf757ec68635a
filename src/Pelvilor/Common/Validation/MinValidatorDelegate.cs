/*
 * Supplies only a lower bound, as a double.
 */
namespace Pelvilor.Common.Validation
{
    public delegate double MinValidatorDelegate();
}
