using System;
using Newtonsoft.Json;

namespace PrideZa.SharedSettings.Services;

public interface IConvertersProvider
{
    /// <summary>
    /// Newtonsoft.Json converters handed to serialization of settings values.
    /// </summary>
    JsonConverter[] Converters { get; }

    /// <summary>
    /// Determines whether the specified type represents a final type.
    /// </summary>
    /// <param name="type">The type to check.</param>
    /// <returns>True if the type is a final type; otherwise, false.</returns>
    bool IsFinalType(Type type);
}
