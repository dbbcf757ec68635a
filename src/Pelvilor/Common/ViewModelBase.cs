/*
 * Base for view models that tracks unsaved edits and collects validation errors per property for
 * WPF's IDataErrorInfo binding. Any property notification other than IsChanged marks the model
 * changed, and AcceptChanges clears that mark. The indexer runs the subclass's ValidateProperty
 * and keeps the Errors lists in step. Errors raised elsewhere arrive through the default messenger
 * once RegisterPropertyErrorMessage has been called. The nested Validator maps property names to
 * actions and offers range checks that return a localized message, or an empty string when the
 * value passes.
 */
using MyToolkit.Messaging;
using MyToolkit.Mvvm;
using MyToolkit.Utilities;
using Pelvilor.Resources.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Data;

namespace Pelvilor.Common
{
    public abstract class ViewModelBase : MyToolkit.Mvvm.ViewModelBase, IDataErrorInfo, IChangeTracking
    {
        private bool isChanged;
        private bool disableOnPropertyError;

        /// <summary>
        /// Keyed by property name; lists are created lazily by GetErrorsList, so a key whose list
        /// is empty means the property currently has no errors.
        /// </summary>
        public IDictionary<string, List<PropertyError>> Errors { get; } = new Dictionary<string, List<PropertyError>>();

        public const string ItemResFileName = "project-item.res";

        protected ViewModelBase()
        {
            // Excluding IsChanged is required, because its own setter raises a notification.
            // Without the check, AcceptChanges would set false, raise, and this handler would
            // immediately set it back to true.
            PropertyChanged += (sender, e) =>
                {
                    if (e.PropertyName != nameof(IsChanged))
                        IsChanged = true;
                };
        }

        /// <summary>
        /// No object-level error is ever reported; all errors are per property through the indexer.
        /// </summary>
        public string? Error => null;

        /// <summary>
        /// True when at least one property's list is non-empty.
        /// </summary>
        public bool HasError => Errors.Values.FirstOrDefault(e => e.Any()) != null;

        public bool IsChanged
        {
            get { return isChanged; }
            protected set
            {
                if (isChanged == value)
                    return;
                isChanged = value;
                RaisePropertyChanged(nameof(IsChanged));
            }
        }

        public string this[string columnName]
        {
            get
            {
                // WPF reads this indexer during binding validation. Saving the flag and calling
                // AcceptChanges afterwards ensures that validating alone never leaves a clean
                // model marked dirty. A model that was already changed stays changed.
                bool originalIsChanged = IsChanged;

                PropertyError? err = ValidateProperty(columnName);
                var errorList = GetErrorsList(columnName);

                // A valid result wipes every entry for the property, including ones that arrived
                // through the messenger.
                if (err == null)
                {
                    errorList.Clear();
                }
                else
                {
                    // Only entries identical to the new error are removed before it is appended at
                    // the end, so repeated validation never duplicates it. For example, [A:"x",
                    // A:"y"] validated as A:"x" becomes [A:"y", A:"x"].
                    List<PropertyError> toBeRemoved = new List<PropertyError>();
                    foreach (var error in errorList)
                        if (error.PropertyName == err.PropertyName && error.Error == err.Error)
                            toBeRemoved.Add(error);

                    foreach (var error in toBeRemoved)
                        errorList.Remove(error);
                }

                if (!originalIsChanged)
                    AcceptChanges();

                if (err != null)
                {
                    errorList.Add(err);
                    return err.Error;
                }
                return String.Empty;
            }
        }

        /// <summary>
        /// Implementations return null when the property is valid.
        /// </summary>
        protected abstract PropertyError? ValidateProperty(string propertyName, int index = -1);

        /// <summary>
        /// The flag only mutes messenger-delivered errors; the indexer keeps validating.
        /// </summary>
        protected void DisableErrorsValidation()
        {
            this.disableOnPropertyError = true;
        }

        protected void EnableErrorsValidation()
        {
            this.disableOnPropertyError = false;
        }

        protected void RaisePropertiesChanged(params string[] propertyNames)
        {
            for (int i = 0; i < propertyNames.Length; i++)
                RaisePropertyChanged(propertyNames[i]);
        }

        /// <summary>
        /// Uses this instance as the messenger recipient. An Added message appends its error.
        /// Otherwise the list is searched from the end and only the last entry with the same Error
        /// text is removed. A removal message with no matching text changes nothing and raises
        /// nothing.
        /// </summary>
        protected void RegisterPropertyErrorMessage()
        {
            Messenger.Default.Register<PropertyError>(this, (PropertyError propertyError) =>
                {
                    if (this.disableOnPropertyError)
                        return;

                    var errorList = GetErrorsList(propertyError.PropertyName);

                    if (propertyError.Added)
                    {
                        errorList.Add(propertyError);
                        RaisePropertyChanged(nameof(HasError));
                    }
                    else
                    {
                        for (int i = errorList.Count - 1; i >= 0; i--)
                        {
                            if (errorList[i].Error != propertyError.Error)
                                continue;
                            errorList.RemoveAt(i);
                            RaisePropertyChanged(nameof(HasError));
                            break;
                        }
                    }
                });
        }

        public void AcceptChanges()
        {
            IsChanged = false;
        }

        /// <summary>
        /// Always returns a live list that is stored in Errors, so callers can mutate it directly.
        /// </summary>
        private IList<PropertyError> GetErrorsList(string propertyName)
        {
            if (!Errors.TryGetValue(propertyName, out var list))
            {
                list = new List<PropertyError>();
                Errors.Add(propertyName, list);
            }
            return list;
        }

        /// <summary>
        /// Instances come only from GetEmpty. AddAction returns a new Validator that shares the
        /// same dictionary, so every Validator in a chain sees all added actions. Adding the same
        /// property name twice throws from Dictionary.Add.
        /// </summary>
        protected sealed class Validator
        {
            public static Validator GetEmpty()
            {
                return new Validator();
            }

            private IDictionary<string, Action> propertyActions = new Dictionary<string, Action>();

            private Validator()
            {
            }

            private Validator(IDictionary<string, Action> propertyActions)
            {
                this.propertyActions = propertyActions;
            }

            public Validator AddAction(Expression<Func<object>> property, Action propertyAction)
            {
                // Resolves the lambda to a property name through ExpressionUtilities, then defers
                // to the string overload.
                string propertyName = ExpressionUtilities.GetPropertyName(property);
                return this.AddAction(propertyName, propertyAction);
            }

            public Validator AddAction(string propertyName, Action propertyAction)
            {
                this.propertyActions.Add(propertyName, propertyAction);
                return new Validator(this.propertyActions);
            }

            public void TriggerActionOnProperty(string propertyName)
            {
                // Names without a registered action are ignored.
                if (this.propertyActions.TryGetValue(propertyName, out Action? action))
                {
                    action.Invoke();
                }
            }

            public static string ValidateMinMaxValue(int value, int min, int max)
            {
                // Both bounds are inclusive. With min 1 and max 10, the value 10 passes and 11
                // returns the message filled with 1 and 10.
                if (value < min || value > max)
                    return String.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, min, max);
                return String.Empty;
            }

            public static string ValidateMinMaxValue(double value, double min, double max, double tolerance = 0)
            {
                // The tolerance widens both ends, but the message shows the untolerated bounds.
                // With min 0, max 1 and tolerance 0.01, the value 1.005 passes.
                if (value < min - tolerance || value > max + tolerance)
                    return String.Format(Resources.Properties.Resources.ErrMsgValueOutOfRange, min, max);
                return String.Empty;
            }

            public static string ValidateMinValue(double value, double min, double tolerance = 0)
            {
                // The second format argument is left empty because no unit is shown here.
                if (value < min - tolerance)
                    return String.Format(Resources.Properties.Resources.ErrMsgValueIsLessThan, min, String.Empty);
                return String.Empty;
            }

            public static string ValidateSurfaceLoad(double value, double min = 0, double max = Double.PositiveInfinity)
            {
                // The minimum is checked first. With the default bounds, only values below 0 fail;
                // NaN passes both comparisons.
                if (value < min)
                    return FormatErrMsgValueIsLess(min, UnitConverters.SurfaceLoadConverter);
                if (value > max)
                    return FormatErrMsgValueIsGreater(max, UnitConverters.SurfaceLoadConverter);
                else
                    return string.Empty;
            }

            private static string FormatErrMsgValueIsLess(double min, IValueConverter unitConverter)
            {
                // The same converter is called twice with different parameters to fill the value
                // and unit placeholders of the message separately.
                var minText = unitConverter.Convert(min, typeof(string), "default", CultureInfo.CurrentUICulture);
                var unit = unitConverter.Convert(min, typeof(string), "signOnly", CultureInfo.CurrentUICulture);

                return String.Format(Resources.Properties.Resources.ErrMsgValueIsLessThan, minText, unit);
            }

            private static string FormatErrMsgValueIsGreater(double max, IValueConverter unitConverter)
            {
                var maxText = unitConverter.Convert(max, typeof(string), "default", CultureInfo.CurrentUICulture);
                var unit = unitConverter.Convert(max, typeof(string), "signOnly", CultureInfo.CurrentUICulture);

                return String.Format(Resources.Properties.Resources.ErrMsgValueIsGreaterThan, maxText, unit);
            }
        }
    }
}
