/*
 * Builds the plate and beam shell meshes of a connection analysis model, plus helpers that tie
 * weld and edge nodes to those meshes through weighted constraints. AddPlateElements and
 * AddBeamElements collect the regions and their element sizes, mesh the boundary lines first,
 * store those line nodes in MapLineNodes, and then mesh each region while holding the shared
 * mesher lock. The weight helpers trim ForceInNode lists by distance and by the node dependency
 * map mpcDepencines, record new dependencies, and turn weights into RBE3 elements numbered from
 * lastElemen1DId. Segment helpers match edges by coincident ends or by overlap, and
 * MakePointsSymmetrical reshapes a weld point list about an edge plane.
 */
using AnalysisModel;
using CI;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Structure;
using WelmeVan;
using SyneLin.Connections.Model;
using MathNet.Numerics.LinearAlgebra.Double;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace AnalysisModelCreator
{
    public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
    {
        /// <summary>
        /// Rewrites weldedPoints in place, so the caller's list changes. Lists with zero or one
        /// point are left as they are; otherwise only the first and last points are used, and the
        /// list ends with one or two points. Both ends go from region-local coordinates to global
        /// and then into the edge system. The edge-system Z decides which side of the edge plane
        /// each end lies on.
        /// </summary>
        private void MakePointsSymmetrical(IList<IPoint3D> weldedPoints, Matrix44 lcsRegion, Matrix44 lcsEdge)
        {
            if (weldedPoints.Count > 1)
            {
                IPoint3D weldStart = weldedPoints[0];
                IPoint3D weldEnd = weldedPoints[weldedPoints.Count - 1];
                // The midpoint is taken in region-local coordinates from the untransformed ends,
                // and only the same-side branch uses it.
                IPoint3D midPoint = GetMidPoint(weldStart, weldEnd);
                IPoint3D gcsStart = lcsRegion.TransformToGCS(weldStart);
                IPoint3D ldcEnd = lcsRegion.TransformToGCS(weldEnd);
                IPoint3D startInEdgeLcs = lcsEdge.TransformToLCS(gcsStart);
                IPoint3D endInEdgelcs = lcsEdge.TransformToLCS(ldcEnd);
                // When both ends are on the same side, the list becomes the end nearer the edge
                // plane (smaller |Z|) followed by the midpoint, so the far half of the weld is
                // dropped.
                if (OneSide(startInEdgeLcs, endInEdgelcs))
                {
                    if (Math.Abs(startInEdgeLcs.Z) < Math.Abs(endInEdgelcs.Z))
                    {
                        weldedPoints.Clear();
                        weldedPoints.Add(weldStart);
                        weldedPoints.Add(midPoint);
                    }
                    else
                    {
                        weldedPoints.Clear();
                        weldedPoints.Add(weldEnd);
                        weldedPoints.Add(midPoint);
                    }
                }
                else
                {
                    // When the ends straddle the plane, the farther end is moved so its edge Z
                    // mirrors the nearer end while keeping its own X and Y. Example: start Z = -2
                    // and end Z = 5 give a new end at Z = 2, so the pair sits symmetrically at ±2
                    // about the plane.
                    if (Math.Abs(startInEdgeLcs.Z) < Math.Abs(endInEdgelcs.Z))
                    {
                        Point3D newEndLcsEdge = new Point3D(endInEdgelcs.X, endInEdgelcs.Y, startInEdgeLcs.Z * -1.0);
                        IPoint3D newEndGcs = lcsEdge.TransformToGCS(newEndLcsEdge);
                        // The mirrored point is converted back through global coordinates into
                        // region-local coordinates, so it matches the frame of the other points in
                        // the list.
                        IPoint3D newEndMyLcs = lcsRegion.TransformToLCS(newEndGcs);
                        weldedPoints.Clear();
                        // If mirroring lands within 0.0001 of the kept end (both ends near Z = 0),
                        // only that single end is stored, which avoids a zero-length pair.
                        if (GeomOperation.Distance(weldStart, newEndMyLcs) > 0.0001)
                        {
                            weldedPoints.Add(weldStart);
                            weldedPoints.Add(newEndMyLcs);
                        }
                        else
                        {
                            weldedPoints.Add(weldStart);
                        }
                    }
                    else
                    {
                        // This mirrors the other branch: the start is moved to the mirror of the
                        // end's Z distance, and the list is stored starting from the original end.
                        Point3D newStartMyLcs = new Point3D(startInEdgeLcs.X, startInEdgeLcs.Y, endInEdgelcs.Z * -1.0);
                        IPoint3D newStartGcs = lcsEdge.TransformToGCS(newStartMyLcs);
                        IPoint3D newStartMyGcs = lcsRegion.TransformToLCS(newStartGcs);
                        weldedPoints.Clear();
                        if (GeomOperation.Distance(weldEnd, newStartMyGcs) > 0.0001)
                        {
                            weldedPoints.Add(weldEnd);
                            weldedPoints.Add(newStartMyGcs);
                        }
                        else
                        {
                            weldedPoints.Add(weldEnd);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Because both tests are inclusive, a point lying exactly on the plane (Z = 0) counts as
        /// being on either side. Any pair containing such a point therefore returns true.
        /// </summary>
        private bool OneSide(IPoint3D pt0, IPoint3D pt1)
        {
            if (pt0.Z <= 0.0 && pt1.Z <= 0.0)
            {
                return true;
            }

            if (0.0 <= pt0.Z && 0.0 <= pt1.Z)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Copies the outline segments into a new list, so callers can add or remove entries
        /// without changing the plate outline's own collection.
        /// </summary>
        private IList<ISegment3D> GetPlateSegments(IPlate plateEdge)
        {
            IList<ISegment3D> ret = new List<ISegment3D>();
            foreach (ISegment3D segment in plateEdge.Geometry.Outline.Segments)
            {
                ret.Add(segment);
            }

            return ret;
        }

        /// <summary>
        /// Checks one level of mpcDepencines: the result is false only if nodeId is listed directly
        /// among the dependencies of linkId. A linkId with no entry counts as available.
        /// </summary>
        private bool AvailableLinks(int nodeId, int linkId)
        {
            if (mpcDepencines.TryGetValue(linkId, out var dependency))
            {
                foreach (int dependencyId in dependency)
                {
                    if (nodeId == dependencyId)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks two levels: it fails if nodeId is a direct dependency of linkId, or a direct
        /// dependency of any of those dependencies (through AvailableLinks).
        /// </summary>
        private bool AvailableLinkd(int nodeId, int linkId)
        {
            if (mpcDepencines.TryGetValue(linkId, out var dependency))
            {
                foreach (int dependencyId in dependency)
                {
                    if (nodeId == dependencyId)
                    {
                        return false;
                    }
                }

                foreach (int dependencyId in dependency)
                {
                    if (!AvailableLinks(nodeId, dependencyId))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Checks three levels of the dependency chain. Example: with {5:[7], 7:[9], 9:[3]},
        /// AvailableLink(3, 5) looks at 5 → 7, then AvailableLinkd(3, 7) looks at 7 → 9, and
        /// AvailableLinks(3, 9) finds 3 in 9's list, so the result is false. Chains deeper than
        /// three levels are not examined.
        /// </summary>
        private bool AvailableLink(int nodeId, int linkId)
        {
            if (mpcDepencines.TryGetValue(linkId, out var dependency))
            {
                foreach (int dependencyId in dependency)
                {
                    if (nodeId == dependencyId)
                    {
                        return false;
                    }
                }

                foreach (int dependencyId in dependency)
                {
                    if (!AvailableLinkd(nodeId, dependencyId))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Drops every weight whose node lies farther than distanceLimit from node nodeId. If
        /// nodeId has no mapped point, nothing is removed. Weights whose own node is unmapped are
        /// always kept.
        /// </summary>
        private void FixDistance(int nodeId, IList<ForceInNode> stiffWeights, IAnalysisModel analysisModel, double distanceLimit)
        {
            IPoint3D pt = null;
            IPoint3D ptLink = null;
            IList<ForceInNode> removedNode = new List<ForceInNode>();
            if (analysisModel.MapedNodes.TryGetValue(nodeId, out pt))
            {
                foreach (ForceInNode stiff in stiffWeights)
                {
                    if (analysisModel.MapedNodes.TryGetValue(stiff.IdNode, out ptLink) && GeomOperation.Distance(pt, ptLink) > distanceLimit)
                    {
                        removedNode.Add(stiff);
                    }
                }
            }

            // Removal happens after the scan, because removing from stiffWeights while enumerating
            // it with foreach would throw.
            foreach (ForceInNode node in removedNode)
            {
                stiffWeights.Remove(node);
            }
        }

        /// <summary>
        /// Removes the weights whose node reaches back to nodeId within three levels of
        /// mpcDepencines (see AvailableLink). It uses the same collect-then-remove pattern as
        /// FixDistance.
        /// </summary>
        private void FixTree(int nodeId, IList<ForceInNode> stiffWeights)
        {
            IList<ForceInNode> removedNode = new List<ForceInNode>();
            foreach (ForceInNode stiff in stiffWeights)
            {
                if (!AvailableLink(nodeId, stiff.IdNode))
                {
                    removedNode.Add(stiff);
                }
            }

            foreach (ForceInNode node in removedNode)
            {
                stiffWeights.Remove(node);
            }
        }

        /// <summary>
        /// Adds a weight only when ratio exceeds 1E-05, so negative, zero and negligible ratios
        /// never enter the list. The ratio is stored in ForceZ, which the other helpers read as the
        /// weight.
        /// </summary>
        private void AddStiffForceImpouls(double ratio, int IdNode, IList<ForceInNode> stiffWeights)
        {
            if (ratio > 1E-05)
            {
                ForceInNode stiffForce = new ForceInNode();
                stiffForce.ForceZ = ratio;
                stiffForce.IdNode = IdNode;
                stiffWeights.Add(stiffForce);
            }
        }

        /// <summary>
        /// This is the one-level form of FixTree: it removes the weights whose node already lists
        /// nodeId directly among its own dependencies.
        /// </summary>
        private void FixDependencies(int nodeId, IList<ForceInNode> stiffWeights)
        {
            IList<ForceInNode> removedNode = new List<ForceInNode>();
            foreach (ForceInNode stiff in stiffWeights)
            {
                if (mpcDepencines.TryGetValue(stiff.IdNode, out var dependency) && dependency.Contains(nodeId))
                {
                    removedNode.Add(stiff);
                }
            }

            foreach (ForceInNode node in removedNode)
            {
                stiffWeights.Remove(node);
            }
        }

        /// <summary>
        /// Records nodeId as depending on every node currently in stiffWeights. If nodeId already
        /// has an entry, the call does nothing, so the first recorded list is kept and later calls
        /// cannot replace it.
        /// </summary>
        private void SetDependencies(int nodeId, IList<ForceInNode> stiffWeights)
        {
            if (!mpcDepencines.ContainsKey(nodeId))
            {
                IList<int> dependency = new List<int>(stiffWeights.Count);
                foreach (ForceInNode stiff in stiffWeights)
                {
                    dependency.Add(stiff.IdNode);
                }

                mpcDepencines.Add(nodeId, dependency);
            }
        }

        /// <summary>
        /// Returns the first reference segment longer than 0.001 that is not segmentEdge (by
        /// Equals) and overlaps segment according to MyIsEqualOn. If none is found, it returns the
        /// input segment itself, so the result is never null when segment is not null.
        /// </summary>
        private ISegment3D TryGetSegmentOn(ISegment3D segment, ISegment3D segmentEdge, ICollection<ISegment3D> collectionSegmets)
        {
            foreach (ISegment3D segmentRef in collectionSegmets)
            {
                if (GeomOperation.GetLength(segmentRef) > 0.001 && !segmentEdge.Equals(segmentRef) && MyIsEqualOn(segment, segmentRef, 0.001))
                {
                    return segmentRef;
                }
            }

            return segment;
        }

        /// <summary>
        /// The overlap tests use a fixed 0.0001 point tolerance, and param and param1 only receive
        /// discarded positions. The result is true when either segment contains the other, or when
        /// one end of each lies on the other and those two ends are distinct points. The
        /// distinct-point check keeps segments that only touch at a shared end from counting as
        /// overlapping.
        /// </summary>
        private bool MyIsEqualOn(ISegment3D segment1, ISegment3D segment2, double tolerance)
        {
            double param = 0.0;
            double param1 = 0.0;
            if (GeomOperation.IsPointOnSegment(segment1, segment2.StartPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment1, segment2.EndPoint, ref param1, 0.0001))
            {
                return true;
            }

            if (GeomOperation.IsPointOnSegment(segment2, segment1.StartPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment2, segment1.EndPoint, ref param1, 0.0001))
            {
                return true;
            }

            if (GeomOperation.IsPointOnSegment(segment1, segment2.StartPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment2, segment1.EndPoint, ref param1, 0.0001) && !segment2.StartPoint.IsEqual(segment1.EndPoint, 0.0001))
            {

                return true;
            }

            if (GeomOperation.IsPointOnSegment(segment2, segment1.StartPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment1, segment2.EndPoint, ref param1, 0.0001) && !segment1.StartPoint.IsEqual(segment2.EndPoint, 0.0001))
            {

                return true;
            }

            if (GeomOperation.IsPointOnSegment(segment1, segment2.EndPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment2, segment1.EndPoint, ref param1, 0.0001) && !segment1.EndPoint.IsEqual(segment2.EndPoint, 0.0001))
            {
                return true;
            }

            if (GeomOperation.IsPointOnSegment(segment2, segment1.StartPoint, ref param, 0.0001) && GeomOperation.IsPointOnSegment(segment1, segment2.StartPoint, ref param1, 0.0001) && !segment2.StartPoint.IsEqual(segment1.StartPoint, 0.0001))
            {

                return true;
            }

            return false;
        }

        /// <summary>
        /// Unlike TryGetSegmentOn, this needs coincident end points (in either direction) and
        /// returns null when nothing matches.
        /// </summary>
        private ISegment3D TryGetSegment(ISegment3D segment, ICollection<ISegment3D> collectionSegmets)
        {
            foreach (ISegment3D segmentRef in collectionSegmets)
            {
                if (MyIsEqual(segment, segmentRef, 0.001))
                {
                    return segmentRef;
                }
            }

            return null;
        }

        /// <summary>
        /// Both orientations are accepted, so a segment and its reverse compare equal within the
        /// tolerance.
        /// </summary>
        private bool MyIsEqual(ISegment3D segment1, ISegment3D segment2, double tolerance)
        {
            if (GeomOperation.IsEqual(segment1.StartPoint, segment2.StartPoint, tolerance) && GeomOperation.IsEqual(segment1.EndPoint, segment2.EndPoint, tolerance))
            {
                return true;
            }

            if (GeomOperation.IsEqual(segment1.StartPoint, segment2.EndPoint, tolerance) && GeomOperation.IsEqual(segment1.EndPoint, segment2.StartPoint, tolerance))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Creates one RBE3 that makes depNode dependent in all six components on the listed nodes,
        /// with each ForceZ used as the weight. It is skipped, returning false, when the list is
        /// empty, when depNode already drives an RBE3 (drivedPointsRbe3), or when depNode itself is
        /// among the weighted nodes. With several nodes each contributes translations only ("123");
        /// with exactly one node that node contributes all six components.
        /// </summary>
        private bool CreateRbe3Refg123456_Refc123_1nodeRefc123456(IPoint3D depNode, IList<ForceInNode> stiffWeightsNodes, IAnalysisModel analysisModel)
        {
            if (stiffWeightsNodes.Count > 1)
            {
                if (!drivedPointsRbe3.Contains(depNode.Id))
                {
                    int gridNode = depNode.Id;
                    // Select followed by Contains(true) is true when any weight already belongs to
                    // depNode; such an element would constrain the node to itself.
                    if (!stiffWeightsNodes.Select((ForceInNode b) => b.IdNode == gridNode).Contains(value: true))
                    {
                        IRbe3Advanced newRbe = new Rbe3Advanced();
                        analysisModel.Rbes3.Add(newRbe);
                        newRbe.ID = lastElemen1DId++;
                        newRbe.GridNode = gridNode;
                        newRbe.ComponentNumbers = "123456";
                        foreach (ForceInNode stiff2 in stiffWeightsNodes)
                        {
                            newRbe.AddGridNode(stiff2.IdNode, stiff2.ForceZ, "123");
                        }

                        drivedPointsRbe3.Add(depNode.Id);
                        return true;
                    }
                }
            }
            else if (stiffWeightsNodes.Count == 1 && !drivedPointsRbe3.Contains(depNode.Id))
            {
                int gridNode = depNode.Id;
                if (!stiffWeightsNodes.Select((ForceInNode b) => b.IdNode == gridNode).Contains(value: true))
                {
                    IRbe3Advanced newRbe = new Rbe3Advanced();
                    analysisModel.Rbes3.Add(newRbe);
                    newRbe.ID = lastElemen1DId++;
                    newRbe.GridNode = gridNode;
                    newRbe.ComponentNumbers = "123456";
                    foreach (ForceInNode stiff in stiffWeightsNodes)
                    {
                        newRbe.AddGridNode(stiff.IdNode, stiff.ForceZ, "123456");
                    }

                    drivedPointsRbe3.Add(depNode.Id);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Builds explicit MPC equations, one per DOF of depNode. The 6×6 base matrix has identity
        /// translation and rotation blocks, plus a skew-symmetric block from the offset diff that
        /// links the node rotations to translations. Each weighted node gets its own copy, whose
        /// diagonal blocks are replaced by the node's LCS axes and then scaled by ForceZ.
        /// </summary>
        [Obsolete]
        private bool CreateMpc_Obsolete(IPoint3D depNode, IPoint3D transformedNoden, IList<ForceInNode> stiffWeightsNodes, IAnalysisModel analysisModel)
        {
            Point3D nodeGlobalPos = new Point3D(transformedNoden);
            bool changed = false;
            Vector3D diff = depNode.Subtract(nodeGlobalPos);
            GenMatrix skewSymetric = new GenMatrix(3, 3);
            skewSymetric.Matrix[0][0] = 0.0;
            skewSymetric.Matrix[0][1] = diff.DirectionZ;
            skewSymetric.Matrix[0][2] = -1.0 * diff.DirectionY;
            skewSymetric.Matrix[1][0] = -1.0 * diff.DirectionZ;
            skewSymetric.Matrix[1][1] = 0.0;
            skewSymetric.Matrix[1][2] = diff.DirectionX;
            skewSymetric.Matrix[2][0] = diff.DirectionY;
            skewSymetric.Matrix[2][1] = -1.0 * diff.DirectionX;
            skewSymetric.Matrix[2][2] = 0.0;
            GenMatrix weightMatrix = new GenMatrix(6, 6);
            weightMatrix.Matrix[0][0] = 1.0;
            weightMatrix.Matrix[1][1] = 1.0;
            weightMatrix.Matrix[2][2] = 1.0;
            for (int i = 0; i < 3; i++)
            {
                for (int j = 0; j < 3; j++)
                {
                    weightMatrix.Matrix[i][j + 3] = skewSymetric.Matrix[i][j];
                }
            }

            weightMatrix.Matrix[3][3] = 1.0;
            weightMatrix.Matrix[4][4] = 1.0;
            weightMatrix.Matrix[5][5] = 1.0;
            IDictionary<int, GenMatrix> localizeWeightMatices = new Dictionary<int, GenMatrix>(stiffWeightsNodes.Count);
            foreach (ForceInNode stiff in stiffWeightsNodes)
            {
                GenMatrix localizeWeightMatix = new GenMatrix(weightMatrix);
                UpdateToLocal(localizeWeightMatix, stiff.IdNode);
                localizeWeightMatix.Multiply(stiff.ForceZ);
                localizeWeightMatices.Add(stiff.IdNode, localizeWeightMatix);
            }

            // Each equation is −1 × dependent DOF plus every nonzero (above 1E-08) term of that
            // matrix row. An equation in which depNode also appears as an independent term is not
            // added to the model.
            for (int dofIdx = 0; dofIdx < 6; dofIdx++)
            {
                int gridNredId = depNode.Id;
                IMpc newMcp = new Mpc();
                newMcp.ID = 1;
                newMcp.AddPointConstrain(depNode.Id, dofIdx + 1, -1.0);
                bool isstifNode = true;
                foreach (KeyValuePair<int, GenMatrix> pair in localizeWeightMatices)
                {
                    for (int j2 = 0; j2 < 6; j2++)
                    {
                        double weight2 = pair.Value.Matrix[dofIdx][j2];
                        if (!Extension.IsEqual(weight2, 0.0, 1E-08))
                        {
                            newMcp.AddPointConstrain(pair.Key, j2 + 1, weight2);
                            if (gridNredId == pair.Key)
                            {
                                isstifNode = false;
                            }
                        }
                    }
                }

                if (isstifNode)
                {
                    analysisModel.Mpcs.Add(newMcp);
                    changed = true;
                }
            }

            return changed;
        }

        /// <summary>
        /// Computes the ForceZ-weighted average of the mapped node positions and writes it into
        /// centerPoint, which the caller supplies and this method changes. Weights that
        /// Extension.IsEqual judges zero at 0.0001, and unmapped nodes, are skipped. It succeeds
        /// only when the used weights sum to 1 within 0.0001. Example: weights 0.25 and 0.75 at X =
        /// 0 and X = 4 give X = 3.
        /// </summary>
        private bool GetCenterPoint(IList<ForceInNode> stiffWeightsNodes, IAnalysisModel analysisModel, IPoint3D centerPoint)
        {
            Vector3D center = default(Vector3D);
            double sumWeight = 0.0;
            for (int i = 0; i < stiffWeightsNodes.Count; i++)
            {
                double weight = stiffWeightsNodes[i].ForceZ;
                IPoint3D pt;
                if (!Extension.IsEqual(weight, 0.0, 0.0001) && analysisModel.MapedNodes.TryGetValue(stiffWeightsNodes[i].IdNode, out pt))
                {
                    sumWeight += weight;
                    Vector3D vect = new Vector3D(pt.X, pt.Y, pt.Z);
                    vect *= stiffWeightsNodes[i].ForceZ;
                    center += vect;
                }
            }

            if (Extension.IsEqual(sumWeight, 1.0, 0.0001))
            {
                double sumInv = 1.0 / sumWeight;
                center *= sumInv;
                centerPoint.X = center.DirectionX;
                centerPoint.Y = center.DirectionY;
                centerPoint.Z = center.DirectionZ;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Writes the node's LCS axes as columns into the translational block (rows and columns
        /// 0–2) and the rotational block (3–5) of aa. Off-diagonal blocks are untouched, and
        /// nothing changes when the node has no stored LCS.
        /// </summary>
        public void UpdateToLocal(GenMatrix aa, int idnode)
		{
			if (nodeLcss.TryGetValue(idnode, out var lcs))
			{
				aa.Matrix[0][0] = lcs.AxisX.DirectionX;
				aa.Matrix[1][0] = lcs.AxisX.DirectionY;
				aa.Matrix[2][0] = lcs.AxisX.DirectionZ;
				aa.Matrix[0][1] = lcs.AxisY.DirectionX;
				aa.Matrix[1][1] = lcs.AxisY.DirectionY;
				aa.Matrix[2][1] = lcs.AxisY.DirectionZ;
				aa.Matrix[0][2] = lcs.AxisZ.DirectionX;
				aa.Matrix[1][2] = lcs.AxisZ.DirectionY;
				aa.Matrix[2][2] = lcs.AxisZ.DirectionZ;
				aa.Matrix[3][3] = lcs.AxisX.DirectionX;
				aa.Matrix[4][3] = lcs.AxisX.DirectionY;
				aa.Matrix[5][3] = lcs.AxisX.DirectionZ;
				aa.Matrix[3][4] = lcs.AxisY.DirectionX;
				aa.Matrix[4][4] = lcs.AxisY.DirectionY;
				aa.Matrix[5][4] = lcs.AxisY.DirectionZ;
				aa.Matrix[3][5] = lcs.AxisZ.DirectionX;
				aa.Matrix[4][5] = lcs.AxisZ.DirectionY;
				aa.Matrix[5][5] = lcs.AxisZ.DirectionZ;
			}
		}

		/// <summary>
		/// For each weld, unit point loads are distributed over the mesh of the first connected
		/// part, and the resulting nodal shares become RBE3 weights. These tie each weld-line node
		/// (Line2) to that plate in translations only.
		/// </summary>
		[Obsolete]
        private void AddWeldElementsRBE3(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            double forceWeight = 1.0;
            IList<int> nodes = new List<int>();
            foreach (KeyValuePair<int, IWeld> weldIt in connectionModel.Welds)
            {
                if (weldIt.Value == null)
                {
                    continue;
                }

                IWeld weld = weldIt.Value;
                IPolyLine3D plateFirstEdges = weld.Geometry.Line2;
                _ = weld.Geometry.Line1;
                IPlate plateRegion = weld.ConnectedParts[0] as IPlate;
                _ = weld.ConnectedParts[1];
                IList<IFemElement2D> elemes = null;
                if (analysisModel.MapStructuralElem2D.TryGetValue(plateRegion.UniqueId, out elemes))
                {
                    IList<IPoint3D> regionNodes = GetRegionNodes(analysisModel, elemes);
                    IList<IPoint3D> gridPoints = base.CreateTransformedNodesForRegion(regionNodes, plateRegion.Geometry);
                    // A nonzero error number from the load analysis skips all weld points of this
                    // weld, but ReleaseMem is still called afterwards.
                    AnalysisFreeLoad analysisFreeLoad = new AnalysisFreeLoad(gridPoints, elemes, 2);
                    if (analysisFreeLoad.GetErrNum() == 0)
                    {
                        Matrix44 matRegion = GeomOperation.MatrixRegion(plateRegion.Geometry);
                        foreach (ISegment3D segment in plateFirstEdges.Segments)
                        {
                            IList<IPoint3D> segmentNodes2 = null;
                            if (!analysisModel.MapLineNodes.TryGetValue(segment, out segmentNodes2))
                            {
                                continue;
                            }

                            foreach (IPoint3D weldPoint in segmentNodes2)
                            {
                                if (!nodes.Contains(weldPoint.Id))
                                {
                                    // The weld node is moved into the region's local system before
                                    // loading, because the analysis grid was built from
                                    // region-transformed nodes.
                                    IPoint3D weldPointInRegion = matRegion.TransformToLCS(weldPoint);
                                    analysisFreeLoad.AddPointLoad(weldPointInRegion, forceWeight, 2);
                                    IList<ForceInNode> stiffWeightsNodes = analysisFreeLoad.GetAnalysedLoad(2, 1E-05);
                                    if (stiffWeightsNodes.Count > 0)
                                    {
                                        IRbe3 newRbe = new Rbe3();
                                        analysisModel.Rbes3.Add(newRbe);
                                        newRbe.ID = lastElemen1DId++;
                                        newRbe.GridNode = weldPoint.Id;
                                        newRbe.ComponentNumbers = "123";
                                        foreach (ForceInNode newStiff in stiffWeightsNodes)
                                        {
                                            newRbe.AddWeight(newStiff.IdNode, newStiff.ForceZ);
                                        }

                                        // A node is marked as done only when an RBE3 was created,
                                        // so a node with no weights above 1E-05 is tried again if
                                        // it appears on another segment.
                                        nodes.Add(weldPoint.Id);
                                    }
                                }

                                // Loads are cleared after every point, including skipped ones, so
                                // each point's weights come from its own unit load alone.
                                analysisFreeLoad.ResetAll(2);
                            }
                        }
                    }

                    analysisFreeLoad.ReleaseMem();
                }
            }
        }

        /// <summary>
        /// Collects the distinct mapped corner nodes of the elements in order of first appearance:
        /// three per element, plus the fourth for quads. Duplicates are found with a linear list
        /// search.
        /// </summary>
        private IList<IPoint3D> GetRegionNodes(IAnalysisModel analysisModel, IList<IFemElement2D> elements)
        {
            IList<IPoint3D> ret = new List<IPoint3D>();
            foreach (IFemElement2D element in elements)
            {
                IPoint3D pt = null;
                if (analysisModel.MapedNodes.TryGetValue(element.IdNode0, out pt) && !ret.Contains(pt))
                {
                    ret.Add(pt);
                }

                if (analysisModel.MapedNodes.TryGetValue(element.IdNode1, out pt) && !ret.Contains(pt))
                {
                    ret.Add(pt);
                }

                if (analysisModel.MapedNodes.TryGetValue(element.IdNode2, out pt) && !ret.Contains(pt))
                {
                    ret.Add(pt);
                }

                if (element.IsQuad4 && analysisModel.MapedNodes.TryGetValue(element.IdNode3, out pt) && !ret.Contains(pt))
                {
                    ret.Add(pt);
                }
            }

            return ret;
        }

        /// <summary>
        /// Only the element sizes of the plate regions are gathered here; passing null as the group
        /// map means no segment groups are built. The sizes are appended to
        /// plateRegionElementSizes.
        /// </summary>
        private void AddPlateElementsSize(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IDictionary<IMember2D, double> plateRegions = GetPlateRegions(connectionModel, connectionModel.Welds, null);
            AddElementSizes(plateRegions, plateRegionElementSizes);
        }

        /// <summary>
        /// Steps run in a fixed order: find the regions and segment groups, add subsoil regions,
        /// choose mesh sizes, mesh the boundary lines, store the line nodes, and then mesh each
        /// region using those line nodes.
        /// </summary>
        private void AddPlateElements(IAnalysisModel analysisModel, IConnectionModel connectionModel, CancellationToken cancellationToken = default)
        {
            IDictionary<int, IList<IMember2D>> groupSegments = new Dictionary<int, IList<IMember2D>>();
            IDictionary<IMember2D, double> plateRegions = GetPlateRegions(connectionModel, connectionModel.Welds, groupSegments);
            AddSubsoilRegions(analysisModel, connectionModel, plateRegions, groupSegments);
            IDictionary<IRegion3D, IList<IPolyLine3D>> lineGroups = new Dictionary<IRegion3D, IList<IPolyLine3D>>();
            IList<double> regionElementSizes = new List<double>();
            SetMeshSizes(plateRegions, groupSegments, lineGroups, regionElementSizes);
            IList<IRegion3D> regions = lineGroups.Keys.ToList();
            // Plates start with an empty LCS map, whereas the beam path fills it from
            // GetBeamLcsPlate.
            IDictionary<int, IMatrix44> lcsPlates = new Dictionary<int, IMatrix44>();
            IDictionary<ISegment3D, IList<IPoint3D>> lineNodes = CreateMeshOnLinesGroups(groupSegments, lcsPlates, analysisModel, lineGroups, regionElementSizes, analysisModel.Nodes, cancellationToken);
            AddSegments(analysisModel, lineNodes);
            int regionIdx = 0;
            if (Monitor.TryEnter(mesherLock, lockTimeSpan))
            {
                try
                {
                    // The i-th size in regionElementSizes is used for the i-th key of
                    // plateRegions, so SetMeshSizes must fill the list in the same order and count
                    // as the keys.
                    foreach (IMember2D plateRegion in plateRegions.Keys)
                    {
                        MeshMember2D(plateRegion, analysisModel as AnalysisModelK2, lineNodes, regionElementSizes[regionIdx++], plateHoleShearElements);
                        // Cancellation is checked after each region. If it throws, the finally
                        // block still releases mesherLock.
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }
                finally
                {
                    Monitor.Exit(mesherLock);
                }
            }
            else
            {
                // If the lock cannot be taken within lockTimeSpan, no region is meshed and the
                // call fails. The line nodes are already in MapLineNodes at that point.
                throw new InvalidOperationException("Mesher lock timeout");
            }
        }

        /// <summary>
        /// Copies each line-to-nodes pair into the model's MapLineNodes, so later steps such as
        /// AddWeldElementsRBE3 can find the nodes created on a segment.
        /// </summary>
        private void AddSegments(IAnalysisModel analysisModel, IDictionary<ISegment3D, IList<IPoint3D>> lineNodes)
        {
            foreach (KeyValuePair<ISegment3D, IList<IPoint3D>> a in lineNodes)
            {
                analysisModel.MapLineNodes.Add(a);
            }
        }

        /// <summary>
        /// Beam region sizes are appended to the same plateRegionElementSizes list used by
        /// AddPlateElementsSize.
        /// </summary>
        private void AddBeamElementsSize(IAnalysisModel analysisModel, IConnectionModel connectionModel)
        {
            IDictionary<IMember2D, double> beamRegions = GetBeamRegions(connectionModel.Beams, connectionModel.Welds, null);
            AddElementSizes(beamRegions, plateRegionElementSizes);
        }

        /// <summary>
        /// Meshes every beam of the connection by passing connectionModel.Beams to the overload
        /// below.
        /// </summary>
        public void AddBeamElements(IAnalysisModel analysisModel, IConnectionModel connectionModel, CancellationToken cancellationToken = default)
        {
            AddBeamElements(analysisModel, connectionModel.Beams, connectionModel, cancellationToken);
        }

        /// <summary>
        /// Follows the same steps as AddPlateElements, except that the plate LCS map comes from the
        /// connection's beams and tubeFlags are passed to each region mesh. No subsoil regions are
        /// added on this path.
        /// </summary>
        public void AddBeamElements(IAnalysisModel analysisModel, IDictionary<int, IConnectedBeam> beams, IConnectionModel connectionModel, CancellationToken cancellationToken = default)
        {
            IDictionary<int, IList<IMember2D>> groupGroups = new Dictionary<int, IList<IMember2D>>();
            IDictionary<IMember2D, double> beamRegions = GetBeamRegions(beams, connectionModel.Welds, groupGroups);
            IDictionary<IRegion3D, IList<IPolyLine3D>> lineGroups = new Dictionary<IRegion3D, IList<IPolyLine3D>>();
            IList<double> regionElementSizes = new List<double>();
            IDictionary<int, double> tubeFlags = GetTubeFlags(beams);
            SetMeshSizes(beamRegions, groupGroups, lineGroups, regionElementSizes);
            IDictionary<int, IMatrix44> lcsPlates = GetBeamLcsPlate(connectionModel);
            IDictionary<ISegment3D, IList<IPoint3D>> lineNodes = CreateMeshOnLinesGroups(groupGroups, lcsPlates, analysisModel, lineGroups, regionElementSizes, analysisModel.Nodes, cancellationToken);
            AddSegments(analysisModel, lineNodes);
            int regionIdx = 0;
            if (Monitor.TryEnter(mesherLock, lockTimeSpan))
            {
                try
                {
                    foreach (IMember2D beamRegion in beamRegions.Keys)
                    {
                        // As in the plate path, the sizes are matched to beamRegions.Keys by
                        // position.
                        MeshMember2D(beamRegion, analysisModel as AnalysisModelK2, lineNodes, regionElementSizes[regionIdx++], plateHoleShearElements, tubeFlags);
                        cancellationToken.ThrowIfCancellationRequested();
                    }
                }
                finally
                {
                    Monitor.Exit(mesherLock);
                }
            }
            else
            {
                throw new InvalidOperationException("Mesher lock time ouy");
            }
        }
    }
}
