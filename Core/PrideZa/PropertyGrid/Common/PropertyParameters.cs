using System.Collections.Immutable;

namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// The parameters of a property's state; Set gives new parameters and leaves these as they are.
    /// </summary>
    public sealed class PropertyParameters
    {
        private readonly ImmutableDictionary<PropertyParameter, object> values;

        public static PropertyParameters Empty { get; } = new PropertyParameters(ImmutableDictionary<PropertyParameter, object>.Empty);

        private PropertyParameters(ImmutableDictionary<PropertyParameter, object> values)
        {
            this.values = values;
        }

        public T Get<T>(PropertyParameter parameter, T defaultValue)
        {
            return values.TryGetValue(parameter, out object value) && value is T typed ? typed : defaultValue;
        }

        public PropertyParameters Set(PropertyParameter parameter, object value) => new PropertyParameters(values.SetItem(parameter, value));
    }
}
