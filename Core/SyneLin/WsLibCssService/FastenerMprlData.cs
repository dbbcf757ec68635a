using System;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A fastener's identity in the material and product library: the table it stands in, its name,
    /// its kind and the code of that table. Two are one fastener when all four match.
    /// </summary>
    [Serializable]
    public class FastenerMprlData : IEquatable<FastenerMprlData>
    {
        public Guid TableId { get; set; }

        public string Name { get; set; }

        public SyneLin.MprlModel.FastenerType Type { get; set; }

        public CodeType CountryCode { get; set; }

        public bool Equals(FastenerMprlData other)
        {
            return other != null && TableId == other.TableId && Name == other.Name && Type == other.Type && CountryCode == other.CountryCode;
        }

        public override bool Equals(object obj) => Equals(obj as FastenerMprlData);

        public override int GetHashCode() => HashCode.Combine(TableId, Name, Type, CountryCode);
    }
}
