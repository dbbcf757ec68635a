/*
 * Fails null values and empty strings and passes everything else. Its message text comes from a
 * delegate that is called on each read of Message.
 */
using System;

namespace Pelvilor.Common.Validation
{
    public class NotEmptyValidator : AbstractPropertyValidator
    {
        private readonly MessageSourceDelegate _messageDelegate;

        public override string Message
        {
            get
            {
                return _messageDelegate();
            }
        }

        public NotEmptyValidator(MessageSourceDelegate messageDelegate)
        {
            _messageDelegate = messageDelegate;
        }

        protected override bool ValidateValue(Object value)
        {
            if (value == null)
            {
                return false;
            }
            else if (value.GetType() == typeof(string))
            {
                // Only emptiness is checked, so a string of spaces passes.
                return (!string.IsNullOrEmpty((string)value));
            }
            else
            {
                return true;
            }
        }
    }
}
