/*
 * Checks a surface load against fixed inclusive bounds with no tolerance. On failure it builds its
 * message from the violated bound, rendered through the surface load unit converter.
 */
using System.Globalization;
using Pelvilor.Resources.Properties;

namespace Pelvilor.Common.Validation
{
    using Resources = Pelvilor.Resources.Properties.Resources;

    public class SurfaceLoadValidator : AbstractDoublePropertyValidator
    {
        private string _message;
        private readonly double _min;
        private readonly double _max;

        /// <summary>
        /// Set only when a check fails and left unchanged by a pass; Validator reads Message only
        /// from validators that are in error.
        /// </summary>
        public override string Message => _message;

        public SurfaceLoadValidator(double min, double max)
        {
            _min = min;
            _max = max;
        }

        protected override bool ValidateValue(double value)
        {
            // For example, with bounds 0.5 to 10, both 0.5 and 10 pass, while 0.49 fails here.
            if (value < _min)
            {
                _message = FormatErrorMessage(Resources.ErrMsgValueIsLessThan, _min);
                return false;
            }
            else if (value > _max)
            {
                _message = FormatErrorMessage(Resources.ErrMsgValueIsLessThan, _max);
                return false;
            }
            else
            {
                return true;
            }
        }

        private string FormatErrorMessage(string message, double value)
        {
            // The bound is rendered twice, with converter parameters "default" and "signOnly", and
            // the two texts fill format slots {0} and {1}.
            var valWithUnit = UnitConverters.SurfaceLoadConverter.Convert(value, typeof(string), "default", CultureInfo.CurrentUICulture);
            var valWithoutUnit = UnitConverters.SurfaceLoadConverter.Convert(value, typeof(string), "signOnly", CultureInfo.CurrentUICulture);
            return string.Format(message, valWithUnit, valWithoutUnit);
        }
    }
}
