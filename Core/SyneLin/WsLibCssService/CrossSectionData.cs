using System;
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService
{
    /// <summary>
    /// A cross-section record of a connection's data contract, kept under its id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CrossSectionData
    {
        /// <summary>The divisions of the section's depth that a version-1 record searches its critical z in (chosen here: no file gives it).</summary>
        public const int DefaultZCrSearchResolution = 100;

        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>The divisions of the section's depth the critical z is searched in; 0 in a record of version 0, which kept none.</summary>
        [DataMember]
        public int ZCrSearchResolution { get; set; } = DefaultZCrSearchResolution;

        /// <summary>
        /// Gives a record that kept no search resolution the default one.
        /// </summary>
        public void FixZCrSearchResolution()
        {
            if (ZCrSearchResolution <= 0)
            {
                ZCrSearchResolution = DefaultZCrSearchResolution;
            }
        }

        /// <summary>
        /// The section's library item: its type and values, and its short name.
        /// </summary>
        [DataMember]
        public SyneLin.WsLib.WsLibData Data { get; set; }

        /// <summary>
        /// The section's full name; its name where none is kept.
        /// </summary>
        [DataMember]
        public string FullName { get; set; }

        public string ReadName()
        {
            return Name;
        }

        /// <summary>
        /// A rolled section of a library table: the table's id and the section's name, which is also its
        /// short name when no values are given.
        /// </summary>
        public static CrossSectionData SimpleRolled(Guid tableId, string name, string cssType, MaterialMprlData material, SyneLin.WsLib.LibItemData values)
        {
            return new CrossSectionData
            {
                Name = name,
                Data = new SyneLin.WsLib.WsLibData { TypeId = tableId, LibData = values ?? new SyneLin.WsLib.LibItemData { ShortName = name } },
            };
        }

        public string ReadFullName()
        {
            return FullName ?? Name;
        }

        /// <summary>The values of the section's library item.</summary>
        public SyneLin.WsLib.LibItemData LibData => Data?.LibData;

        public string ReadLibDataShortName()
        {
            return Data?.LibData?.ShortName;
        }

        /// <summary>A copy whose library item is its own.</summary>
        public CrossSectionData Clone()
        {
            var clone = (CrossSectionData)MemberwiseClone();
            clone.Data = Data?.Clone();
            return clone;
        }
    }
}
