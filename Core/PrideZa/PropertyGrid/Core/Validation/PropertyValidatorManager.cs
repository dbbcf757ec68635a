using System;
using System.Collections.Generic;
using System.Linq;
using PrideZa.PropertyGrid.Common;
using PrideZa.PropertyGrid.Core.DataAccess;

namespace PrideZa.PropertyGrid.Core.Validation
{
    /// <summary>
    /// The checks of the properties' values, and the global checks that look at the whole state.
    /// </summary>
    internal class PropertyValidatorManager
    {
        private readonly Dictionary<Property, Func<IPropertyServiceContext, object, PropertyValidation>> validators = new();
        private readonly List<Func<IPropertyServiceContext, IEnumerable<(Property, PropertyValidation)>>> globalValidators = new();
        private readonly HashSet<Property> enabled = new();

        internal void Register(Property property, Func<IPropertyServiceContext, object, PropertyValidation> validator) => validators[property] = validator;

        internal void RegisterGlobal(Func<IPropertyServiceContext, IEnumerable<(Property, PropertyValidation)>> validator) => globalValidators.Add(validator);

        /// <summary>
        /// Only the checks of the properties in the state run.
        /// </summary>
        internal void EnsureEnabled(DataAccessContext context)
        {
            enabled.Clear();
            enabled.UnionWith(validators.Keys.Where(context.State.Properties.ContainsKey));
        }

        /// <summary>
        /// A value to be set, or a property's value read from its objects.
        /// </summary>
        internal PropertyValidation ValidateValue(IPropertyServiceContext context, Property property, object value)
        {
            if (value is PropertyValue propertyValue)
                value = propertyValue.Value;
            return enabled.Contains(property) ? validators[property](context, value) : PropertyValidation.Empty;
        }

        internal State ValidateGlobal(IPropertyServiceContext context)
        {
            var state = context.State;
            foreach (var validator in globalValidators)
            {
                foreach (var (property, validation) in validator(context))
                {
                    if (state.Properties.TryGetValue(property, out var propertyState))
                        state = state.WithProperties(state.Properties.SetItem(property, propertyState.WithValidation(validation)));
                }
            }

            return state;
        }
    }
}
