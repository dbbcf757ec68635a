using System;
using System.Collections.Generic;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Services
{
    /// <summary>
    /// Settings as a JSON object of key and value: "Customization/Localization/Language@04": "en".
    /// </summary>
    public interface ISerializerService
    {
        /// <summary>
        /// The values of the keys, in their order, as their types (null for a key the text lacks).
        /// </summary>
        IEnumerable<T> Deserialize<T>(string json, SortedSet<KeyWithType> keys, Func<Key, object, T> select);

        /// <summary>
        /// Every key of the text with its value as the JSON gives it.
        /// </summary>
        IEnumerable<T> Deserialize<T>(string json, Func<Key, object, T> select);

        string Serialize(SortedDictionary<Key, object> items);

        /// <summary>
        /// The text with the items set in it; its other keys stay.
        /// </summary>
        string Serialize(string json, SortedDictionary<Key, object> items);
    }
}
