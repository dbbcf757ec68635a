/*
 * Checks a double against a fixed minimum, allowing values up to epsilon below it.
 */
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Validation
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class MinValidator : AbstractDoublePropertyValidator
    {
        private readonly double _min;
        private readonly double _epsilon;

        public override string Message
        {
            get
            {
                return string.Format(Resources.ErrMsgValueIsLessThan, _min, string.Empty);
            }
        }

        public MinValidator(double min, double epsilon)
        {
            _min = min;
            _epsilon = epsilon;
        }

        protected override bool ValidateValue(double value)
        {
            // For example, with minimum 0 and epsilon 0.001, -0.0005 passes and -0.002 fails.
            return !(value < _min - _epsilon);
        }
    }
}
