/*
 * Supplies the Newtonsoft.Json converter set and decides which types count as leaf values, so that
 * ValuesToObjectTreeConverter reads or writes one value for them instead of recursing into their
 * public properties.
 */
using PrideZa.SharedSettings.Converters;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SharedSettings.Services
{
    public class ConvertersProvider : IConvertersProvider
    {
        private readonly JsonConverter[] converters;

        public ConvertersProvider(IEnumerable<JsonConverter> converters)
        {
            // The injected sequence is materialized once here, with StringEnumConverter added
            // last, so enums are written by name.
            this.converters = converters.Append(new StringEnumConverter()).ToArray();
        }

        public JsonConverter[] Converters => converters;

        public bool IsFinalType(Type type)
        {
            // A type is a leaf if it is one of the listed scalars, an enum, a type any converter
            // accepts, or a type implementing ICollection<T>; a List<int> property, for example,
            // stays one value.
            return type == typeof(double) ||
                   type == typeof(bool) ||
                   type == typeof(string) ||
                   type == typeof(int) ||
                   type == typeof(byte[]) ||
                   type.IsEnum ||
                   this.converters.Any(converter => converter.CanConvert(type)) ||
                   typeof(ICollection<>).IsAssignableFrom(type) ||
                   type.GetInterfaces().Any(inter => inter.IsGenericType &&
                                                     inter.GetGenericTypeDefinition() == typeof(ICollection<>)) ||
                   type == typeof(DateTime) ||
                   type == typeof(Guid) ||
                   type == typeof(float) ||
                   type == typeof(UInt16) ||
                   type == typeof(UInt32) ||
                   type == typeof(UInt64) ||
                   type == typeof(Int16) ||
                   type == typeof(decimal) ||
                   type == typeof(long);
        }
    }
}
