namespace PrideZa.PropertyGrid.Common
{
    /// <summary>
    /// A property's value, parameters and validation in the grid's state.
    /// </summary>
    public sealed class PropertyState
    {
        public PropertyState(PropertyValue value, PropertyParameters parameters, PropertyValidation validation)
        {
            Value = value;
            Parameters = parameters ?? PropertyParameters.Empty;
            Validation = validation;
        }

        public PropertyValue Value { get; }

        public PropertyParameters Parameters { get; }

        public PropertyValidation Validation { get; }

        public PropertyState WithValue(PropertyValue value) => new PropertyState(value, Parameters, Validation);

        public PropertyState WithParameters(PropertyParameters parameters) => new PropertyState(Value, parameters, Validation);

        public PropertyState WithValidation(PropertyValidation validation) => new PropertyState(Value, Parameters, validation);
    }
}
