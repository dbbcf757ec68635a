/*
 * Builds JSON property contracts that make every property required unless it is marked optional,
 * and that attach a converter to each double marked with UnitAttribute when a unit system is
 * supplied. ImportFileConverter creates it with the unit system read from the input; the
 * parameterless constructor gives only the required rules.
 */
using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Reflection;

namespace PrideZa.MprlModelManufacturers
{
    public class ImportFileContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Null when built by the parameterless constructor, which turns unit conversion off.
        /// </summary>
        private readonly UnitSystem? unitSystem;

        public ImportFileContractResolver() { }

        public ImportFileContractResolver(UnitSystem unitSystem) => this.unitSystem = unitSystem;

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty prop = base.CreateProperty(member, memberSerialization);

            // Replaces whatever Required value base.CreateProperty took from the attribute; this
            // runs for every property, nested classes included.
            SetRequiredProperty(member, prop);

            if (unitSystem != null)
            {
                SetUnitSystemConverter(member, prop);
            }

            return prop;
        }

        private static void SetRequiredProperty(MemberInfo member, JsonProperty prop)
        {
            var attribute = member.GetCustomAttributes(typeof(JsonPropertyAttribute), true).Cast<JsonPropertyAttribute>().FirstOrDefault();

            // Only an explicit Required.Default keeps a property optional; no attribute, or any
            // other Required value such as AllowNull, becomes Always, so a missing or null value
            // throws while reading.
            prop.Required = attribute != null && attribute.Required == Required.Default ? Required.Default : Required.Always;
        }

        private void SetUnitSystemConverter(MemberInfo member, JsonProperty prop)
        {
            var unitAttribute = member.GetCustomAttribute<UnitAttribute>();

            if (unitAttribute == null)
                return;

            // A misplaced attribute fails when the contract is built, before any value is read.
            if (prop.PropertyType != typeof(double))
                throw new Exception("The UnitAttribute can only be used with properties of double type");

            // The cast relies on CreateProperty calling this only when unitSystem has a value; the
            // lambda captures this property's attribute, so each property converts with its own
            // factor or unit pair.
            prop.Converter = new UnitSystemConverter(value => unitAttribute.ConvertFunction(value, (UnitSystem)unitSystem));
        }
    }
}
