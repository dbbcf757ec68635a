/*
 * Attribute that names a method supplying the minimum for a bay-count check.
 * CreatePropertyValidator looks that method up on the property's declaring type, binds it to the
 * object being validated and wraps it in a DelegateMinBayCountValidator with the given epsilon.
 */
using Pelvilor.Common.Validation;
using System;
using System.Reflection;

namespace Pelvilor.SideRails.ViewModels.Validation
{
  [AttributeUsage(AttributeTargets.Property)]
  public class ValidateDelegateMinBayCountAttribute : ValidationAttribute
  {

    #region Constructors

    /// <summary>
    /// Epsilon defaults to double.Epsilon, the smallest positive double.
    /// </summary>
    public ValidateDelegateMinBayCountAttribute(string @delegate, double epsilon = double.Epsilon)
    {
      Delegate = @delegate;
      Epsilon = epsilon;
    }

    #endregion Constructors

    #region Properties

    public string Delegate { get; }
    public double Epsilon { get; }

    #endregion Properties

    #region Methods

    public override IPropertyValidator CreatePropertyValidator(object instance, PropertyInfo propertyInfo)
    {
      const BindingFlags bindingFlags = BindingFlags.Instance |
                                        BindingFlags.Static |
                                        BindingFlags.Public |
                                        BindingFlags.NonPublic;
      // The lookup covers public and non-public, instance and static methods; an unknown name
      // yields null, which makes the next line throw NullReferenceException, and same-named
      // overloads throw AmbiguousMatchException.
      var methodInfo = propertyInfo.DeclaringType.GetMethod(Delegate, bindingFlags);
      // The method's signature must match MinValidatorDelegate, or CreateDelegate throws
      // ArgumentException.
      var @delegate = methodInfo.CreateDelegate(typeof(MinValidatorDelegate), instance);
      return new DelegateMinBayCountValidator((MinValidatorDelegate)@delegate, Epsilon);
    }
    #endregion Methods
  }
}
