using System;

namespace PrideZa.SharedSettings.Attributes
{
    /// <summary>
    /// The version of a setting's key; a stored value of another version is not read for it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CurrentVersionAttribute : Attribute
    {
        public CurrentVersionAttribute(int version)
        {
            Version = version;
        }

        public int Version { get; }
    }
}
