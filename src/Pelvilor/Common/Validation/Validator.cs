/*
 * Watches an INotifyPropertyChanged object and runs the validators attached to its properties
 * whenever those properties change. The constructor subscribes to PropertyChanged, then creates
 * one validator per ValidationAttribute found on the object's public properties; Add can attach
 * more afterwards. Each property change revalidates the new value, and ErrorsChanged fires with
 * the property name only when a validator switches between passing and failing. GetErrors and
 * HasErrors read the validators' current HasError flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace Pelvilor.Common.Validation
{
    public class Validator
    {
        private class Item
        {
            public IPropertyValidator Validator { get; set; }
            /// <summary>
            /// Holds the last Validate result, where true means the value passed.
            /// </summary>
            public bool PrevError { get; set; }
            public PropertyInfo Property { get; set; }
        }

        public EventHandler<string> ErrorsChanged;
        private readonly Type _type;
        private readonly INotifyPropertyChanged _target;
        private readonly List<Item> _validators = new List<Item>();

        public Validator(INotifyPropertyChanged target)
        {
            _type = target.GetType();
            _target = target;
            target.PropertyChanged += OnTargetPropertyChanged;
            BuildValidatorFromAttributes();
        }

        public Validator Add(string propertyName, IPropertyValidator validator)
        {
            _validators.Add(new Item
            {
                Validator = validator,
                PrevError = true, // no error state at start, therefore != false (to properly set to false)
                Property = _type.GetProperty(propertyName)
            });
            return this;
        }

        public void Validate(Object value, string propertyName)
        {
            // find validator
            foreach (var validator in _validators.Where(x => x.Property.Name == propertyName).ToList())
            {
                // validate value
                var errorState = validator.Validator.Validate(value);
                // check action (error x no error)
                if (errorState != validator.PrevError)
                {
                    // For example, a first check that fails gives false against the initial true
                    // and raises the event. A second failure raises nothing, and the next pass
                    // raises it again.
                    ErrorsChanged?.Invoke(this, validator.Property.Name);
                }
                // remember state
                validator.PrevError = errorState;
            }
        }

        public IEnumerable<string> GetErrors(string propertyName)
        {
            // Messages are read at call time, so delegate-based validators report the bounds from
            // their latest check.
            return _validators
                .Where(x => x.Property.Name == propertyName)
                .Where(x => x.Validator.HasError)
                .Select(x => x.Validator.Message).ToList();
        }

        /// <summary>
        /// A validator that has never run has HasError false, so properties not yet changed or
        /// validated count as valid.
        /// </summary>
        public bool HasErrors()
        {
            // collect validators with error state
            return _validators
                .Where(x => x.Validator.HasError).Any();
        }

        private void OnTargetPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // search validators for this property
            var validator = _validators.Where(x => x.Property.Name == e.PropertyName).FirstOrDefault();
            if (validator == null)
            {
                return;
            }
            // property value
            var value = validator.Property.GetValue(sender);
            Validate(value, e.PropertyName);
        }

        private void BuildValidatorFromAttributes()
        {
            // iterate type property attributes
            foreach (var prop in _type.GetProperties())
            {
                foreach (var attr in prop.GetCustomAttributes<ValidationAttribute>())
                {
                    Add(prop.Name, attr.CreatePropertyValidator(_target, prop));
                }
            }
        }
    }
}
