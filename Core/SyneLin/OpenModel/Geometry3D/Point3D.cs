using System;
using System.Runtime.Serialization;

namespace SyneLin.OpenModel.Geometry3D
{
    /// <summary>
    /// A point of the open model in global coordinates.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Point3D : OpenElementId
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public double X { get; set; }

        [DataMember]
        public double Y { get; set; }

        [DataMember]
        public double Z { get; set; }
    }
}
