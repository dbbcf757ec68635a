using System;
using System.Runtime.Serialization;

namespace CI.StructModel.CodeEditions
{
    /// <summary>
    /// The editions of the steel and concrete codes a connection is designed to.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CodeEditionData : ICodeEditionData, IDeepCloneable<CodeEditionData>
    {
        [DataMember]
        public SteelCodeEdition SteelEdition { get; set; }

        [DataMember]
        public ConcreteCodeEdition ConcreteEdition { get; set; }

        public CodeEditionData DeepClone()
        {
            return (CodeEditionData)MemberwiseClone();
        }
    }
}
