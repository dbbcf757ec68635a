/*
 * Checks a double against a range whose bounds are fetched from a delegate on every validation,
 * widened by epsilon on both sides.
 */
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Validation
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class DelegateMinMaxValidator : AbstractDoublePropertyValidator
    {
        private double _min;
        private double _max;

        private readonly MinMaxValidatorDelegate _delegate;
        private readonly double _epsilon;

        public override string Message
        {
            get
            {
                return string.Format(Resources.ErrMsgValueOutOfRange, _min, _max);
            }
        }

        public DelegateMinMaxValidator(MinMaxValidatorDelegate @delegate, double epsilon)
        {
            _delegate = @delegate;
            _epsilon = epsilon;
        }

        protected override bool ValidateValue(double value)
        {
            _delegate(out _min, out _max);
            // The bounds are saved in fields, so Message reports those of the last check (both are
            // 0 before any check). For example, with min 0, max 10 and epsilon 0.01, 10.005 passes
            // and 10.02 fails.
            return (!(value < _min - _epsilon) && !(value > _max + _epsilon));
        }
    }
}
