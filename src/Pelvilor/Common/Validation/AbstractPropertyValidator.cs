/*
 * Base for property validators: Validate runs the subclass check, stores its inverse in HasError
 * and returns true when the value passes.
 */
using System;

namespace Pelvilor.Common.Validation
{
    public abstract class AbstractPropertyValidator : IPropertyValidator
    {
        public bool HasError { get; protected set; }

        public abstract string Message { get; }

        public bool Validate(Object value)
        {
            var errorState = ValidateValue(value);
            HasError = !errorState;
            return errorState;
        }

        protected abstract bool ValidateValue(Object value);
    }
}
