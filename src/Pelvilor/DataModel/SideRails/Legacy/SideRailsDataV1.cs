/*
 * Data contract types for an older serialized layout of side rail geometry, in which a geometry
 * holds rows and each row holds cells. The explicit contract names and namespace make the
 * serializer read and write these types under those names instead of the V1 class names.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Pelvilor.DataModel.Purlins;

namespace Pelvilor.DataModel.SideRails.Legacy
{
    [DataContract(Name = "SideRailsGeometry",
        Namespace = "http://schemas.datacontract.org/2004/07/Pelvilor.DataModel.SideRails")]
    public class SideRailsGeometryV1
    {
        [DataMember]
        public double WallHeight { get; set; }
        [DataMember]
        public int Colums { get; set; }
        [DataMember]
        public int Rows { get; set; }
        [DataMember]
        public double YYYLength { get; set; }
        [DataMember]
        public List<double> XXXLengths { get; set; }
        [DataMember]
        public List<SideRailsRowV1> RowList { get; set; }

    }

    [DataContract(Name = "SideRailsCell",
        Namespace = "http://schemas.datacontract.org/2004/07/Pelvilor.DataModel.SideRails")]
    public class SideRailsCellV1
    {
        [DataMember]
        public bool IsStiffened { get; set; }

        /// <summary>
        /// Not a data member, so it is null after deserialization unless code sets it.
        /// </summary>
        public SideRailsRowV1 Parent { get; set; }
    }

    [DataContract(Name = "SideRailsRow", Namespace = "http://schemas.datacontract.org/2004/07/Pelvilor.DataModel.SideRails")]
    public class SideRailsRowV1
    {
        [DataMember] public List<SideRailsCellV1> Cells { get; set; }

        /// <summary>
        /// Like Parent, the neighbour links are not serialized.
        /// </summary>
        public SideRailsRowV1 UpperRow { get; set; }
        public SideRailsRowV1 LowerRow { get; set; }

        [DataMember]
        public double Height { get; set; }

    }
}
