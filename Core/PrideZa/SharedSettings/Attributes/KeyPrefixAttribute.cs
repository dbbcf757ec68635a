using System;

namespace PrideZa.SharedSettings.Attributes
{
    /// <summary>
    /// A key part put before the name of each property of the class.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class KeyPrefixAttribute : Attribute
    {
        public KeyPrefixAttribute(string prefix)
        {
            Prefix = prefix;
        }

        public string Prefix { get; }
    }
}
