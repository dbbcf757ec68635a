/*
 * Checks that a double is not below a minimum supplied by a delegate on each validation, allowing
 * values up to epsilon below it.
 */
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Validation
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class DelegateMinValidator : AbstractDoublePropertyValidator
    {
        protected double _min;

        private readonly MinValidatorDelegate _delegate;
        private readonly double _epsilon;

        public override string Message
        {
            get
            {
                return string.Format(Resources.ErrMsgValueIsLessThan, _min, string.Empty);
            }
        }

        public DelegateMinValidator(MinValidatorDelegate @delegate, double epsilon)
        {
            _delegate = @delegate;
            _epsilon = epsilon;
        }

        protected override bool ValidateValue(double value)
        {
            _min = _delegate();
            // Message shows the minimum fetched by the last check. For example, with minimum 5 and
            // epsilon 0.1, 4.95 passes and 4.85 fails.
            return !(value < _min - _epsilon);
        }
    }
}
