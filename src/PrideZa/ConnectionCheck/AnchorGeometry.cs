/*
 * Holds one anchor's global position, flattened position and per-load-case shear and tension
 * forces, plus per-segment edge distances and critical flags that other checks query. The
 * constructor resolves the anchor's grid position into global coordinates and then projects it
 * onto the concrete block plane. SetInternalForces fills the force dictionaries keyed by load case
 * id. The getters return null, false or a zero vector when a key is absent. No method in this
 * class adds to EdgeDistances or ShearForceVectors; they start empty.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;
using System;
using System.Collections.Generic;
using SyneLin.ConnectionCalculator;
using CI.Common;
using System.Linq;
using PrideZa.ConnectionBasicTypes;

namespace PrideZa.ConnectionCheck
{
    public class AnchorGeometry
    {
        public AnchorGeometry(IConnector anchor, IOpenAnchorGrid anchorGrid, IOpenAnchorGrid initAnchorGrid = null)
        {
            Anchor = anchor;
            AnchorGrid = anchorGrid;
            InitialAnchorGrid = initAnchorGrid;
            // Order matters: FlattenAnchorPoint reads PositionInGCS, so the transform must run
            // first.
            TransformToGCS();
            FlattenAnchorPoint();
            EdgeDistances = new Dictionary<ISegment3D, double>();
            CriticalPositions = new Dictionary<ISegment3D, bool>();
            InternalForces = new Dictionary<int, InternalForce>();
            InternalForcesGCS = new Dictionary<int, Vector3D>();
            ShearForceVectors = new Dictionary<int, IDictionary<ISegment3D, Vector3D>>();
        }

        public IConnector Anchor { get; set; }
        public IOpenAnchorGrid AnchorGrid { get; set; }
        public IOpenAnchorGrid InitialAnchorGrid { get; set; }
        public IConcreteBlock ConcreteBlock { get; set; }
        public IPoint3D PositionInGCS { get; set; }
        public IPoint3D FlattenPositionInGCS { get; set; }
        public IDictionary<ISegment3D, double> EdgeDistances { get; set; }
        public IDictionary<ISegment3D, bool> CriticalPositions { get; set; }
        public IDictionary<int, InternalForce> InternalForces { get; set; }
        public IDictionary<int, Vector3D> InternalForcesGCS { get; set; }
        public IDictionary<int, IDictionary<ISegment3D, Vector3D>> ShearForceVectors { get; set; }

        private void TransformToGCS()
        {
            var posInGrid = AnalyticGeometryCalculator.ConvertPointToIPoint3D(Anchor.PositionInGrid);
            // When an initial grid is supplied, its coordinate system wins over the current
            // grid's, so the position is expressed relative to the initial grid.
            PositionInGCS = InitialAnchorGrid != null ? InitialAnchorGrid.LCS.TransformToGCS(posInGrid) : AnchorGrid.LCS.TransformToGCS(posInGrid);
        }

        private void FlattenAnchorPoint()
        {
            Vector3D blockNormVec = AnchorGrid.ConcreteBlock.GetCrtBlockNormVec();

            // Projects the global position onto the plane defined by the block's normal vector and
            // its LCS, giving the point on the block face.
            FlattenPositionInGCS = AnalyticGeometryCalculator.FlattenPointToPlane(PositionInGCS, blockNormVec, AnchorGrid.ConcreteBlock.LCS);
        }

        /// <summary>
        /// For each load case whose forces contain this anchor's UniqueId, only the first shear
        /// plane's Qy and Qz are used. They form the local vector (0, Qy, Qz), which anchorLCS
        /// turns into global axes and which is stored with its sign reversed. Load cases without
        /// this anchor are skipped. With the dictionaries the constructor creates, a second call
        /// for the same load case throws, because Add rejects duplicate keys.
        /// </summary>
        public void SetInternalForces(IDictionary<int, BoltInternalForces> anchorInternalForcesLoadCases, IMatrix44 anchorLCS)
        {
            foreach (var ailc in anchorInternalForcesLoadCases)
            {
                if (ailc.Value.BoltsForces.TryGetValue(Anchor.UniqueId, out BoltInternalForcesShearPlanes anchorInternalForcesLC))
                {
                    double qyLC = 0;
                    double qzLC = 0;
                    qyLC += anchorInternalForcesLC.FirstOrDefault().Qy;
                    qzLC += anchorInternalForcesLC.FirstOrDefault().Qz;

                    // Get internal forces in GCS
                    var internalForceInLCS = new Vector3D(0, qyLC, qzLC);
                    var internalForceInGCS = anchorLCS.TransformToGCS(internalForceInLCS);
                    InternalForcesGCS.Add(ailc.Key, -internalForceInGCS);
                    // Tension comes from the shear planes' tension force, and the shear components
                    // are the reversed global Y and Z; the global X component is not kept here and
                    // all moments are zero.
                    InternalForces.Add(ailc.Key, new InternalForce(anchorInternalForcesLC.GetTensionForce(),
                                                                    -internalForceInGCS.DirectionY,
                                                                    -internalForceInGCS.DirectionZ,
                                                                    0, 0, 0));
                }
            }
        }

        /// <summary>
        /// Inserts or overwrites, so repeated calls for one segment keep only the last flag.
        /// </summary>
        public void SetCriticalPositions(ISegment3D segment, bool isCritical)
        {
            if (CriticalPositions.TryGetValue(segment, out _))
            {
                CriticalPositions[segment] = isCritical;
            }
            else
            {
                CriticalPositions.Add(segment, isCritical);
            }
        }

        public bool IsSegmentCritical(ISegment3D segment)
        {
            // An unknown segment leaves isCritical at its default, so it reads as not critical.
            CriticalPositions.TryGetValue(segment, out var isCritical);
            return isCritical;
        }

        /// <summary>
        /// Null means no distance has been recorded for this segment, which is distinct from a
        /// distance of 0.
        /// </summary>
        public double? GetEdgeDistance(ISegment3D segment)
        {
            if (EdgeDistances.TryGetValue(segment, out var res))
            {
                return res;
            }
            return null;
        }

        public InternalForce GetInternalForce(int loadCase)
        {
            if (InternalForces.TryGetValue(loadCase, out var res))
            {
                return res;
            }
            return null;
        }

        /// <summary>
        /// On a miss, forceVec is a default-constructed vector and the result is false, so callers
        /// should check the return before using the vector.
        /// </summary>
        public bool GetInternalShearForceVec(int loadCase, out Vector3D forceVec)
        {
            forceVec = new Vector3D();
            if (InternalForcesGCS.TryGetValue(loadCase, out Vector3D res))
            {
                forceVec = res;
                return true;
            }
            return false;
        }

        public override string ToString()
        {
            // Coordinates are rounded to two decimals for display only.
            return $"Id:{Anchor.UniqueId} x:{Math.Round(PositionInGCS.X, 2)} y:{Math.Round(PositionInGCS.Y, 2)} z:{Math.Round(PositionInGCS.Z, 2)}";
        }
    }
}
