/*
 * A minimum validator that reports breaches with the bay-count resource message, formatted with
 * the minimum.
 */
namespace Pelvilor.SideRails.ViewModels.Validation
{
    class DelegateMinBayCountValidator : Common.Validation.DelegateMinValidator
    {
        public DelegateMinBayCountValidator(Common.Validation.MinValidatorDelegate @delegate, double epsilon) : base(@delegate, epsilon)
        {
        }

        public override string Message => string.Format(Pelvilor.Resources.Properties.Resources.SS_ValidErr_NumberOfBays, _min);
    }
}
