using CI.DataModel;
using System;
using System.Runtime.Serialization;

namespace SyneLin.MprlModel.CrossSections.Characteristics
{
    /// <summary>
    /// Default implementation of elastic and plastic characteristics
    /// </summary>
    [DataContract]
    public class MprlCssCharacteristics : IMprlCssCharacteristics
    {

        /// <summary>
        /// Level is read and written through a backing field with no other logic.
        /// </summary>
        private CharacteristicsLevel level;

        [DataMember]
        public CharacteristicsLevel Level
        {
            get { return level; }
            set { level = value; }
        }

        /// <summary>
        /// Area
        /// </summary>
        [DataMember]
        public double A { get; set; }

        /// <summary>
        /// Reduced area for y
        /// </summary>
        [DataMember]
        public double Av1 { get; set; }

        /// <summary>
        /// Reduced area for z
        /// </summary>
        [DataMember]
        public double Av2 { get; set; }

        /// <summary>
        /// Inertia y
        /// </summary>
        [DataMember]
        public double Iy { get; set; }

        /// <summary>
        /// Inertia z
        /// </summary>
        [DataMember]
        public double Iz { get; set; }

        /// <summary>
        /// Centrifugal process
        /// </summary>
        [DataMember]
        public double Iyz { get; set; }

        /// <summary>
        /// radius of gyration y
        /// </summary>
        public double ry { get { return Math.Sqrt(Iy / A); } }

        /// <summary>
        /// Radius of gyration z
        /// </summary>
        [DataMember]
        public double rz { get { return Math.Sqrt(Iz / A); } private set { } }

        /// <summary>
        /// Radius of gyration for maximum inertia Imax
        /// </summary>
        public double r1 { get { return Math.Sqrt(I1 / A); } }

        /// <summary>
        /// Radius of gyration for minimum inertia Imin
        /// </summary>
        [DataMember]
        public double r2 { get { return Math.Sqrt(I2 / A); } private set { } }

        /// <summary>
        /// Elastic modulus 1
        /// </summary>
        [DataMember]
        public double Wel1 { get; set; }

        /// <summary>
        /// Elastic modulus  2
        /// </summary>
        [DataMember]
        public double Wel2 { get; set; }

        /// <summary>
        /// Principal inertias Imax
        /// </summary>
        public double I1
        {
            get
            {
                // The root of (Iy-Iz)^2 + 4*Iyz^2 is never negative, so I1 >= I2. Example: Iy = 5,
                // Iz = 3, Iyz = 0 gives I1 = 5 and I2 = 3.
                double dIy_Iz = Iy - Iz;
                return 0.5 * (Iy + Iz) + 0.5 * Math.Sqrt(dIy_Iz * dIy_Iz + 4 * Iyz * Iyz);
            }
        }

        /// <summary>
        ///  Principal inertias Imin
        /// </summary>
        public double I2
        {
            get
            {
                double dIy_Iz = Iy - Iz;
                return 0.5 * (Iy + Iz) - 0.5 * Math.Sqrt(dIy_Iz * dIy_Iz + 4 * Iyz * Iyz);
            }
        }

        /// <summary>
        /// Angle of principal inertia
        /// </summary>
        public double Alpha
        {
            get
            {

                // With no product of inertia and equal inertias every axis is principal, so 0 is
                // returned in place of an arbitrary angle. The 1e-9 tolerance is absolute, not
                // relative to the inertias.
                if (Math.Abs(Iyz) < 1e-9 && Math.Abs(Math.Abs(Iy) - Math.Abs(Iz)) < 1e-9) return 0;
                // The result is in radians in (-pi/2, pi/2]. Example: Iy = Iz with Iyz = 1 gives
                // atan2(-2, 0)/2 = -pi/4.
                return Math.Atan2(-2 * Iyz, Iy - Iz) / 2;
            }
        }



        /// <summary>
        /// Torsional moment of inertia
        /// </summary>
        [DataMember]
        public double It { get; set; }


        /// <summary>
        /// Warping constant
        /// </summary>
        [DataMember]
        public double Iw { get; set; }


        /// <summary>
        /// Coordinate of shear center
        /// </summary>
        [DataMember]
        public double y0 { get; set; }

        /// <summary>
        /// Coordinate of shear center
        /// </summary>
        [DataMember]
        public double z0 { get; set; }

        /// <summary>
        /// Plastic Modulus 1
        /// </summary>
        [DataMember]
        public double Wpl1 { get; set; }

        /// <summary>
        /// Plastic Modulus 2
        /// </summary>
        [DataMember]
        public double Wpl2 { get; set; }



        /// <summary>
        /// Shallow copy used in WPF
        /// </summary>
        /// <returns></returns>
        public object GetShallowCopy()
        {
            // Every member is a value type, so the copy shares no state with this object.
            return MemberwiseClone();
        }





    }
}
