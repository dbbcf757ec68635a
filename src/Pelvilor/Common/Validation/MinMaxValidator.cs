/*
 * Checks a double against fixed bounds set at construction; both ends are inclusive and widened by
 * epsilon.
 */
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Validation
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class MinMaxValidator : AbstractDoublePropertyValidator
    {
        private readonly double _min;
        private readonly double _max;
        private readonly double _epsilon;

        public override string Message
        {
            get
            {
                return string.Format(Resources.ErrMsgValueOutOfRange, _min, _max);
            }
        }

        public MinMaxValidator(double min, double max, double epsilon)
        {
            _min = min;
            _max = max;
            _epsilon = epsilon;
        }

        protected override bool ValidateValue(double value)
        {
            // For example, with min 1, max 100 and epsilon 0.5, 0.6 and 100.4 pass, while 0.4 and
            // 100.6 fail.
            return (!(value < _min - _epsilon) && !(value > _max + _epsilon));
        }
    }
}
