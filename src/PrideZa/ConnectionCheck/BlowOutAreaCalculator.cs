/*
 * For one load case, builds blow-out data for each edge of the concrete block outline that has
 * anchors close enough to it. The entries go into BlowOutAreas, keyed by the global segment. Each
 * entry records the nearest anchors, their summed tension, spacing, c1 and c2 distances, the
 * tension eccentricity and a failure area. That area is the clipped edge length times a height
 * above and below the anchor tips. Construct the calculator, call CalculateBlowOutAreas once, then
 * read BlowOutAreas; a second call would throw on the duplicate segment keys.
 */
using CI.Geometry3D;
using SyneLin.ConnectionCalculator;
using System;
using System.Collections.Generic;
using System.Linq;
using SyneLin.Connections.Model;
using PrideZa.ConnectionCheck.GeometryCalculations;
using PrideZa.ConnectionCheck.GeometricCalculations.ConeBreakoutAreas;

namespace PrideZa.ConnectionCheck
{
    public class BlowOutAreaCalculator
    {
        public BlowOutAreaCalculator(IList<AnchorGeometry> anchorGeoms, IConcreteBlock concreteBlock, int loadCaseId)
        {
            this.anchorGeoms = anchorGeoms;
            this.concreteBlock = concreteBlock;
            this.loadCaseId = loadCaseId;
            BlowOutAreas = new Dictionary<ISegment3D, BlowOutAnchorsData>();
        }

        private IList<AnchorGeometry> anchorGeoms { get; set; }
        private IConcreteBlock concreteBlock { get; set; }
        private int loadCaseId { get; set; }
        public IDictionary<ISegment3D, BlowOutAnchorsData> BlowOutAreas { get; set; }

        public void CalculateBlowOutAreas()
        {
            // With no anchors, BlowOutAreas stays empty; this also avoids taking the minimum of an
            // empty sequence below.
            if (anchorGeoms.Count == 0)
            {
                return;
            }

            IList<ISegment3D> segments = concreteBlock.Geometry.Outline.Segments.ToList();
            // The list is copied and each entry replaced by its block-LCS version, while segments
            // keeps the global originals. Indexes stay aligned, so segments.IndexOf later finds
            // the matching flattened segment.
            IList<ISegment3D> segmentsInLCS = new List<ISegment3D>(segments);
            for (var i = 0; i < segmentsInLCS.Count; i++)
            {
                var startPoint = concreteBlock.LCS.TransformToLCS(segmentsInLCS[i].StartPoint);
                var endPoint = concreteBlock.LCS.TransformToLCS(segmentsInLCS[i].EndPoint);
                segmentsInLCS[i] = new LineSegment3D(startPoint, endPoint);
            }

            var flatSegments = AnalyticGeometryCalculator.FlattenSegments(segmentsInLCS);

            foreach (var segment in segments)
            {
                IDictionary<double, double> relativePositions = new Dictionary<double, double>();
                Vector3D segmentVec = AnalyticGeometryCalculator.GetVectorFromSegment(segment);

                // Min over nullable distances ignores missing ones; at least one anchor must have
                // a distance for every outline segment, or .Value throws.
                double minEdgeDistance = anchorGeoms.Select(a => a.GetEdgeDistance(segment)).Min().Value;

                var anchorBatch = new AnchorBatch();
                foreach (var anchorGeom in anchorGeoms)
                {
                    var edgeDistance = anchorGeom.GetEdgeDistance(segment);
                    // An anchor counts only if it is within 0.001 of the nearest distance and its
                    // half length reaches the edge distance. For example, length 200 and distance
                    // 80 gives 100 − 80 = 20 ≥ 0, so it is included; distance 120 gives −20, so it
                    // is excluded.
                    if (edgeDistance.HasValue
                        && edgeDistance.Value.EqualsWithTolerance(minEdgeDistance, 0.001)
                        && anchorGeom.Anchor.Length / 2 - Math.Round(edgeDistance.Value, 3) >= 0)
                    {
                        anchorBatch.AddAnchorGeom(anchorGeom);
                    }
                }

                // Edges with no qualifying anchor get no entry in BlowOutAreas.
                if (anchorBatch.ListOfAnchorGeoms.Count == 0)
                {
                    continue;
                }

                var blowOutData = new BlowOutAnchorsData();
                blowOutData.LoadCaseId = loadCaseId;
                blowOutData.BlowOutCriticalAnchorsCount = anchorBatch.ListOfAnchorGeoms.Count;

                anchorBatch.CalculateIntegralAxialForces(loadCaseId);
                blowOutData.BlowOutForce = anchorBatch.Ft;

                // The blow-out spacing is preferred. Otherwise it falls back to the general anchor
                // spacing, using X unless it is zero, then Y.
                if (anchorBatch.CalculateAnchorsSpacing_BlowOut(out double spacing))
                {
                    blowOutData.BlowOutSpacing = spacing;
                }
                else
                {
                    anchorBatch.CalculateAnchorsSpacing();
                    blowOutData.BlowOutSpacing = anchorBatch.SxAnc != 0 ? anchorBatch.SxAnc : anchorBatch.SyAnc;
                }

                blowOutData.BlowOutC1 = anchorBatch.CalculateBlowOutC1Distance(segment);
                blowOutData.BlowOutC2 = anchorBatch.CalculateBlowOutC2Distance(segment);

                anchorBatch.CalculateTensionForceEccentricity(loadCaseId);
                // Eccentricity is the resultant of both components, e.g. eNx 3 and eNy 4 give 5.
                blowOutData.BlowOutEccN = Math.Sqrt(Math.Pow(anchorBatch.eNx, 2) + Math.Pow(anchorBatch.eNy, 2));

                blowOutData.ListOfBlowOutAnchorIDs = new List<int>();
                foreach (var anchorGeom in anchorBatch.ListOfAnchorGeoms)
                {
                    // Combines the offset from the segment start with the segment's unit direction
                    // into a scalar that serves as the anchor's position along the edge.
                    double position = AnalyticGeometryCalculator.GetVectorFromPoints(segment.StartPoint, anchorGeom.PositionInGCS) | segmentVec.Normalize;
                    // Anchors sharing an exact position are collapsed; only the first one's id is
                    // listed and its clamped edge distance is used.
                    if (!relativePositions.ContainsKey(position))
                    {
                        // Negative edge distances are clamped to 0 before clipping.
                        relativePositions.Add(position, Math.Max(anchorGeom.EdgeDistances[segment], 0));
                        blowOutData.ListOfBlowOutAnchorIDs.Add(anchorGeom.Anchor.UniqueId);
                    }
                }

                double maxAnchorLength = anchorBatch.ListOfAnchorGeoms.Max(a => a.Anchor.Length);
                // Both heights are capped at 2·c1. For example, anchor length 150, c1 50 and block
                // depth 400 give above min(150, 100) = 100 and below min(250, 100) = 100, so the
                // area is clippedLength × 200.
                double heightAbove = Math.Min(maxAnchorLength, 2 * blowOutData.BlowOutC1);
                double heightBelow = Math.Min(concreteBlock.Depth - maxAnchorLength, 2 * blowOutData.BlowOutC1);

                // Uses the flattened local-coordinate version of the same edge, found through the
                // shared index.
                var clipper = new SegmentClipperNonThread(flatSegments[segments.IndexOf(segment)], 2);
                clipper.AddRelativePositions(relativePositions);
                double clippedLength = clipper.GetClippedLength();

                blowOutData.BlowOutArea = clippedLength * (heightAbove + heightBelow);
                BlowOutAreas.Add(segment, blowOutData);
            }
        }
    }
}
