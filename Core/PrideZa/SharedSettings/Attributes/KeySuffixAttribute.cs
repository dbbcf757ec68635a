using System;

namespace PrideZa.SharedSettings.Attributes
{
    /// <summary>
    /// A key part put after the property's name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class KeySuffixAttribute : Attribute
    {
        public KeySuffixAttribute(string suffix)
        {
            Suffix = suffix;
        }

        public string Suffix { get; }
    }
}
