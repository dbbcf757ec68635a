/*
 * Signals a failed dictionary lookup, carrying the wanted key, the dictionary name and the
 * available key names as text. It builds Message on each read from a localized format string.
 */
using PrideZa.Translation;
using System;

namespace PrideZa.ConnectionCheck
{
    public class DictionaryKeyNotFoundException : Exception
    {
        /// <summary>
        /// The base constructor gets no message, so the text comes only from the Message override.
        /// </summary>
        public DictionaryKeyNotFoundException(string wantedKey, string dictionaryName, string keyNames) : base()
        {
            WantedKey = wantedKey;
            DictionaryName = dictionaryName;
            KeyNames = keyNames;
        }
        public string WantedKey { get; }
        public string DictionaryName { get; }
        public string KeyNames { get; }

        override public string Message
        {
            get
            {
                // The resource format receives the key, dictionary name and key names as arguments
                // 0, 1 and 2.
                return string.Format(Resources.DictionaryKeyNotFoundExceptionMessage, WantedKey, DictionaryName, KeyNames);
            }
        }
    }
}
