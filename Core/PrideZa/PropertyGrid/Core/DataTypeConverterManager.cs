using System;
using System.Collections.Generic;
using PrideZa.PropertyGrid.Common;

namespace PrideZa.PropertyGrid.Core
{
    /// <summary>
    /// The data type of a selected object: its own type unless a converter registered for it says
    /// otherwise.
    /// </summary>
    internal class DataTypeConverterManager
    {
        private readonly List<Func<object, DataType>> converters = new();

        internal void Register(Func<object, DataType> converter) => converters.Add(converter);

        internal DataType Convert(object instance)
        {
            foreach (var converter in converters)
            {
                if (converter(instance) is DataType type)
                    return type;
            }

            return new DataType(instance?.GetType());
        }
    }
}
