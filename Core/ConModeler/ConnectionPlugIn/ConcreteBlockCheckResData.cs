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

        public double UnityCheckStress { get; set; }

        public double AlphaCC { get; set; }

        public double Betaj { get; set; }

        public double GammaC { get; set; }

        public double Kj { get; set; }

        /// <summary>The centre of the anchors' tension on the block's top (global coordinates); null where no anchor pulls.</summary>
        public IPoint3D CenterTension { get; set; }

        /// <summary>The centre of the compression on the block's top (global coordinates); null where nothing presses.</summary>
        public IPoint3D CenterCompression { get; set; }

        /// <summary>The centre of gravity of the base plates' effective areas (global coordinates).</summary>
        public IPoint3D AeffCenterGravity { get; set; }

        /// <summary>The effective bearing areas under the block's base plates by the plate's id, in the plane of the block's base plate.</summary>
        public IDictionary<int, IList<IRegion2D>> EffAreaOfBasePlates { get; set; } = new Dictionary<int, IList<IRegion2D>>();
    }
}
