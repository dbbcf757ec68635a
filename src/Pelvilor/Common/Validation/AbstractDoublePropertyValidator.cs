using System;

namespace Pelvilor.Common.Validation
{
    /// <summary>
    /// Base for validators that compare numbers; the incoming object is converted to double before
    /// the check.
    /// </summary>
    public abstract class AbstractDoublePropertyValidator : AbstractPropertyValidator
    {
        /// <summary>
        /// if value wont fit in a double, an exception will be thrown
        /// deliberately not try/catch-ing it, let the handling code decide
        /// </summary>
        protected override bool ValidateValue(object value)
        {
            // A null value converts to 0, so it is checked as zero rather than rejected.
            return ValidateValue(Convert.ToDouble(value));
        }

        protected abstract bool ValidateValue(double value);
    }
}
