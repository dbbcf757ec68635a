using System.Collections.Generic;
using System.Linq;
using PrideZa.SharedSettings.Models;

namespace PrideZa.SharedSettings.Extensions
{
    public static class SortedDictionaryExtensions
    {
        public static SortedDictionary<TKey, TValue> ToSortedDictionary<TKey, TValue>(this IEnumerable<KeyValuePair<TKey, TValue>> items)
        {
            var result = new SortedDictionary<TKey, TValue>();
            foreach (var item in items)
                result[item.Key] = item.Value;
            return result;
        }

        /// <summary>
        /// Every key with no value yet.
        /// </summary>
        public static SortedDictionary<KeyWithType, object> CreateSortedDictionaryGivenKeys(this SortedSet<KeyWithType> keys)
            => keys.Select(key => new KeyValuePair<KeyWithType, object>(key, null)).ToSortedDictionary();

        public static SortedSet<KeyWithType> GetKeysWithNoValues(this SortedDictionary<KeyWithType, object> keysWithValues)
            => new SortedSet<KeyWithType>(keysWithValues.Where(pair => pair.Value is null).Select(pair => pair.Key));

        /// <summary>
        /// Takes the values given for keys that have none yet; the values already there stay.
        /// </summary>
        public static void AddMissingValuesFrom(this SortedDictionary<KeyWithType, object> keysWithValues, IEnumerable<KeyValuePair<KeyWithType, object>> values)
        {
            foreach (var (key, value) in values.ToList())
            {
                if (value is not null && keysWithValues.TryGetValue(key, out object current) && current is null)
                    keysWithValues[key] = value;
            }
        }
    }
}
