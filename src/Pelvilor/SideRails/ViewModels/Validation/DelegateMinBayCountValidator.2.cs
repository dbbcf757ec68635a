/*
 * Minimum-value validator for the number of bays that only changes the error message.
 */
using Pelvilor.Common.Validation;
using Pelvilor.Resources.Properties;

namespace Pelvilor.SideRails.ViewModels.Validation {
    internal class DelegateMinBayCountValidator : DelegateMinValidator {
        #region Constructors

        public DelegateMinBayCountValidator(MinValidatorDelegate @delegate, double epsilon)
            : base(@delegate, epsilon) {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// The resource's placeholder is filled with _min from DelegateMinValidator.
        /// </summary>
        public override string Message => string.Format(Resources.SS_ValidErr_NumberOfBays, _min);

        #endregion Properties
    }
}
