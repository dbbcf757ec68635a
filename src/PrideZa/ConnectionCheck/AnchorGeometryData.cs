/*
 * Collects, in one object, the geometric inputs of four concrete failure checks: pryout shear,
 * cone tension, edge shear and blow-out tension. It does this by implementing all four geometry
 * interfaces. Scalar values default to 0.0, so anything not copied reads as zero. The CopyFrom
 * overloads pull one interface's members from another object. Dictionaries are keyed by outline
 * segment, and where nested, by load case id first.
 */
using CI.Geometry3D;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;
using System.Collections.Generic;

namespace PrideZa.ConnectionCheck
{
    public class AnchorGeometryData : IPryoutShearFailureGeometry, IConeTensionFailureGeometry, IEdgeShearFailureGeometry, IBlowoutTensionFailureGeometry
    {
        /// <summary>
        /// Default values, copied only by the pryout overload of CopyFrom.
        /// </summary>
        public double DefaultCaMin { get; set; }
        public double DefaultAnc { get; set; }
        public double DefaultHeff { get; set; }

        public double Anc { get; set; } = 0.0;
        public double Ft { get; set; } = 0.0;
        public double Heff { get; set; } = 0.0;
        public double HeffReduction { get; set; } = 0.0;
        public double CaMax { get; set; } = 0.0;
        public double CaMin { get; set; } = 0.0;
        public double eNx { get; set; } = 0.0;
        public double eNy { get; set; } = 0.0;
        public double cX { get; set; } = 0.0;
        public double cY { get; set; } = 0.0;
        public double SxAnc { get; set; } = 0.0;
        public double SyAnc { get; set; } = 0.0;
        /// <summary>
        /// Outer key is the load case id, inner key the block edge segment, each holding the list
        /// of shear breakout area groups for that edge.
        /// </summary>
        public IDictionary<int, IDictionary<ISegment3D, IList<ShearBreakoutAreaSegmentAnchorGroup>>> AvcAreas { get; set; }
        public IDictionary<ISegment3D, double> CaNorm { get; set; }
        public IDictionary<ISegment3D, double> CaPerp { get; set; }
        public IDictionary<ISegment3D, double> CaPerpMax { get; set; }
        public IDictionary<ISegment3D, double> Spacings { get; set; }
        /// <summary>
        /// These per-load-case maps share the layout load case id, then segment, then value, so a
        /// lookup needs both keys present.
        /// </summary>
        public IDictionary<int, IDictionary<ISegment3D, double>> CaReductionsPerLoadCase { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseIntegralForces { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> CriticalSegmentsLoadCaseForceAngles { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, double>> GridLoadCaseIntegralForceEccentricities { get; set; }
        /// <summary>
        /// For each load case, lists the segments judged too distant from the grid rather than
        /// mapping every segment to a flag.
        /// </summary>
        public IDictionary<int, IList<ISegment3D>> IsLoadCaseGridTooDistantFromSegment { get; set; }
        public IDictionary<ISegment3D, bool> IsCa1Reduced { get; set; }
        public IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAnchorsData { get; set; }
        public IList<int> ListOfAncAnchorIDs { get; set; }
        /// <summary>
        /// Per segment, a list of anchor id lists, so one edge can carry several anchor groups.
        /// </summary>
        public IDictionary<ISegment3D, IList<IList<int>>> ListOfAvcAnchorIDs { get; set; }
        public IList<int> ListOfBlowOutAnchorIDs { get; set; }

        /// <summary>
        /// Copies only the three default values; all other members stay as they were.
        /// </summary>
        public void CopyFrom(IPryoutShearFailureGeometry geometryData)
        {
            DefaultCaMin = geometryData.DefaultCaMin;
            DefaultAnc = geometryData.DefaultAnc;
            DefaultHeff = geometryData.DefaultHeff;
        }

        /// <summary>
        /// Assigns dictionary references rather than cloning, so later changes to the source's
        /// dictionaries show through here.
        /// </summary>
        public void CopyFrom(IEdgeShearFailureGeometry geometryData)
        {
            AvcAreas = geometryData.AvcAreas;
            CaNorm = geometryData.CaNorm;
            CaPerp = geometryData.CaPerp;
            CaPerpMax = geometryData.CaPerpMax;
            Spacings = geometryData.Spacings;
            CaReductionsPerLoadCase = geometryData.CaReductionsPerLoadCase;
            CriticalSegmentsLoadCaseIntegralForces = geometryData.CriticalSegmentsLoadCaseIntegralForces;
            CriticalSegmentsLoadCaseForceAngles = geometryData.CriticalSegmentsLoadCaseForceAngles;
            GridLoadCaseIntegralForceEccentricities = geometryData.GridLoadCaseIntegralForceEccentricities;
            IsLoadCaseGridTooDistantFromSegment = geometryData.IsLoadCaseGridTooDistantFromSegment;
            IsCa1Reduced = geometryData.IsCa1Reduced;
        }

        /// <summary>
        /// Copies the cone tension scalars by value; the edge-shear dictionaries are left
        /// untouched.
        /// </summary>
        public void CopyFrom(IConeTensionFailureGeometry geometryData)
        {
            Anc = geometryData.Anc;
            Ft = geometryData.Ft;
            Heff = geometryData.Heff;
            HeffReduction = geometryData.HeffReduction;
            CaMax = geometryData.CaMax;
            CaMin = geometryData.CaMin;
            eNx = geometryData.eNx;
            eNy = geometryData.eNy;
            cX = geometryData.cX;
            cY = geometryData.cY;
            SxAnc = geometryData.SxAnc;
            SyAnc = geometryData.SyAnc;
        }
    }
}
