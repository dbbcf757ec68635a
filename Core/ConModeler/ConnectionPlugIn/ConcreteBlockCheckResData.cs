using System.Collections.Generic;
using CI.Geometry2D;
using CI.Geometry3D;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// Check of a concrete block under a base plate in one load case: the bearing areas, the
    /// stress on them and its resistance.
    /// </summary>
    public class ConcreteBlockCheckResData : BaseCheckResData
    {
        public double Aeff { get; set; }

        public double Aeff2 { get; set; }

        public double AverageStress { get; set; }

        public double Nsd { get; set; }

        public double Fck { get; set; }

        public double Fjd { get; set; }

        public string ConcreteGrade { get; set; }

        public double CrtBearingStrength { get; set; }

        public double EffAreaOffset { get; set; }

        /// <summary>
        /// The additional bearing width around the base plate: the effective area's offset.
        /// </summary>
        public double AddBearingWidth { get => EffAreaOffset; set => EffAreaOffset = value; }

        public double UnityCheckStress { get; set; }

        public double AlphaCC { get; set; }

        public double Betaj { get; set; }

        public double GammaC { get; set; }

        public double Kj { get; set; }

        /// <summary>
        /// The centre of the tension anchors' forces, of the compression under the block's base
        /// plates, and of the base plates' effective area.
        /// </summary>
        public IPoint3D CenterTension { get; set; }

        public IPoint3D CenterCompression { get; set; }

        public IPoint3D AeffCenterGravity { get; set; }

        /// <summary>
        /// The effective area of each base plate on the block, in the plate's system, by the plate's id.
        /// </summary>
        public IDictionary<int, IRegion2D> EffAreaOfBasePlates { get; set; } = new Dictionary<int, IRegion2D>();
    }
}
