using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A library name with the prefix it is shown with (such as "M" of "M16").
    /// </summary>
    [Serializable]
    [DataContract]
    public class PrefixedName
    {
        [DataMember]
        public string Prefix { get; set; }

        [DataMember]
        public string Name { get; set; }

        public string GetNameWithPrefix() => (Prefix ?? string.Empty) + Name;
    }
}
