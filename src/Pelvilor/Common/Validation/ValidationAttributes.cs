/*
 * Defines property attributes that each turn into a validator. The Validator class finds them by
 * reflection and calls CreatePropertyValidator with the target object and the decorated property.
 * The fixed-bound attributes simply pass their constructor arguments on. The delegate-based ones
 * look up a member by name on the property's declaring type and bind it to the target, so bounds
 * or messages are read from that object at validation or display time. Epsilon defaults to
 * double.Epsilon, the smallest positive double, so the default tolerance is effectively none.
 */
using System;
using System.Reflection;

namespace Pelvilor.Common.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateDelegateMinMaxAttribute : ValidationAttribute
    {
        /// <summary>
        /// Name of a method on the declaring type that matches MinMaxValidatorDelegate; the method
        /// may be public or non-public, static or instance.
        /// </summary>
        public string Delegate { get; }

        public double Epsilon { get; }

        public ValidateDelegateMinMaxAttribute(string @delegate, double epsilon = double.Epsilon)
        {
            Delegate = @delegate;
            Epsilon = epsilon;
        }

        /// <summary>
        /// The method is resolved and bound to instance once, when the validator is built. A name
        /// that matches no method, or a signature that differs from the delegate, makes this call
        /// throw.
        /// </summary>
        public override IPropertyValidator CreatePropertyValidator(Object instance, PropertyInfo propertyInfo)
        {
            return new DelegateMinMaxValidator((MinMaxValidatorDelegate)
                propertyInfo.DeclaringType.GetMethod(Delegate, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic)
                .CreateDelegate(typeof(MinMaxValidatorDelegate), instance), Epsilon);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateMinAttribute : ValidationAttribute
    {
        public double Minimum { get; }

        public double Epsilon { get; }

        public ValidateMinAttribute(double minimum, double epsilon = double.Epsilon)
        {
            Minimum = minimum;
            Epsilon = epsilon;
        }

        public override IPropertyValidator CreatePropertyValidator(Object instance, PropertyInfo propertyInfo)
        {
            return new MinValidator(Minimum, Epsilon);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateMinMaxAttribute : ValidationAttribute
    {
        public double Minimum { get; }

        public double Maximum { get; }

        public double Epsilon { get; }

        public ValidateMinMaxAttribute(double minimum, double maximum, double epsilon = double.Epsilon)
        {
            Minimum = minimum;
            Maximum = maximum;
            Epsilon = epsilon;
        }

        public override IPropertyValidator CreatePropertyValidator(Object instance, PropertyInfo propertyInfo)
        {
            return new MinMaxValidator(Minimum, Maximum, Epsilon);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateNotEmptyAttribute : ValidationAttribute
    {
        public string MessageSource { get; }

        public ValidateNotEmptyAttribute(string messageSource)
        {
            MessageSource = messageSource;
        }

        public override IPropertyValidator CreatePropertyValidator(Object instance, PropertyInfo propertyInfo)
        {
            // find method or property
            Type type = propertyInfo.DeclaringType;
            // Methods of any visibility are searched first. Only when none matches is a property
            // tried, and GetProperty(string) finds public properties only; that property's getter
            // then serves as the message source.
            MethodInfo info = type.GetMethod(MessageSource, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
            if (info == null)
            {
                // try is property
                PropertyInfo prop = type.GetProperty(MessageSource);
                if (prop != null)
                {
                    info = prop.GetGetMethod();
                }
            }
            // no property or method found
            if (info == null)
            {
                // Thrown while validators are being built, so a misspelt MessageSource surfaces
                // when the Validator for that type is constructed.
                throw new ArgumentException("MessageSource");
            }
            // create and return delegate
            return new NotEmptyValidator((MessageSourceDelegate)info.CreateDelegate(typeof(MessageSourceDelegate), instance));
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateSurfaceLoadAttribute : ValidationAttribute
    {
        public double Minimum { get; }
        public double Maximum { get; }

        /// <summary>
        /// With the default maximum of positive infinity, only the lower bound can fail.
        /// </summary>
        public ValidateSurfaceLoadAttribute(double minimum, double maximum = Double.PositiveInfinity)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        public override IPropertyValidator CreatePropertyValidator(object instance, PropertyInfo propertyInfo)
        {
            return new SurfaceLoadValidator(Minimum, Maximum);
        }
    }

    /// <summary>
    /// Base of every attribute that Validator looks for; each subclass decides which
    /// IPropertyValidator to build.
    /// </summary>
    public abstract class ValidationAttribute : Attribute
    {
        public abstract IPropertyValidator CreatePropertyValidator(Object instance, PropertyInfo propertyInfo);
    }
}
