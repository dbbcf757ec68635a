using System;
using System.Collections.Generic;
using System.Linq;

namespace ConModeler.SetupItems
{
    /// <summary>A choice a code setup offers: its value and the name it is shown (and reported) by.</summary>
    public class SetupItemValue<T> where T : struct, Enum
    {
        public SetupItemValue(T value, string description)
        {
            Value = value;
            Description = description;
        }

        public T Value { get; }

        public string Description { get; }

        /// <summary>Each of the enum's values, named by its name.</summary>
        public static IReadOnlyList<SetupItemValue<T>> All() => Enum.GetValues<T>().Select(v => new SetupItemValue<T>(v, v.ToString())).ToList();
    }
}
