/*
 * A property attribute that names a method returning the minimum bay count and builds a
 * DelegateMinBayCountValidator bound to the validated object.
 */
using Pelvilor.Common.Validation;
using System;

namespace Pelvilor.SideRails.ViewModels.Validation
{
    [AttributeUsage(AttributeTargets.Property)]
    public class ValidateDelegateMinBayCountAttribute : ValidationAttribute
    {
        public string Delegate { get; }

        public double Epsilon { get; }

        public ValidateDelegateMinBayCountAttribute(string @delegate, double epsilon = double.Epsilon)
        {
            Delegate = @delegate;
            Epsilon = epsilon;
        }

        public override Common.Validation.IPropertyValidator CreatePropertyValidator(object instance, System.Reflection.PropertyInfo propertyInfo)
        {
            // Delegate must name a method on the property's declaring type, public or not,
            // instance or static, whose signature matches MinValidatorDelegate.
            return new DelegateMinBayCountValidator((Common.Validation.MinValidatorDelegate)propertyInfo.DeclaringType
                .GetMethod(Delegate, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic)
                .CreateDelegate(typeof(Common.Validation.MinValidatorDelegate), instance), Epsilon);
        }
    }
}
