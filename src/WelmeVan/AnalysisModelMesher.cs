/*
 * Builds a triangular finite-element mesh for a planar region. The caller first gives the outline,
 * the target element size, a local coordinate system and the shared node and element lists, then
 * adds holes, inner lines and refinement points before calling GenerateMesh. GenerateMesh puts all
 * loop and line points into one ArrayPoints list, turns the loops into closed index segments and
 * the inner lines into constraint segments, and passes the X/Y coordinates to Triangulator. The
 * returned vertices are moved back to global coordinates, matched against or appended to
 * analysisNodes, and each triangle becomes a FemElement2D appended to analysisFemElement2D.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using Triangle;
using System.Diagnostics;
using CI.DataModel;


namespace WelmeVan
{
    public class AnalysisModelMesher
    {
        private CI.Geometry3D.Matrix44 lcsRegion;
        RefinePoints RefinementPoints;

        private double elementSize;
        public IList<CI.Geometry3D.IPoint3D> nodeOutline;
        public IList<IList<CI.Geometry3D.IPoint3D>> holesLines;
        public IList<IList<CI.Geometry3D.IPoint3D>> innerLines;
        public IList<CI.Geometry3D.IPoint3D> innerPoints;
        public IList<IFemElement2D> analysisFemElement2D;
        public IList<CI.Geometry3D.IPoint3D> analysisNodes;

      

        /// <summary>
        /// Appends each hole loop in list order, so hole points follow the outline points in the
        /// same order that GenerateMesh assumes when it builds segment indices.
        /// </summary>
        private void WritePoints(IList<CI.Geometry3D.IPoint3D> genPoints, IList<IList<CI.Geometry3D.IPoint3D>> holes)
        {
            int i;
            for (i = 0; i < holes.Count; i++)
            {
                WritePoints(genPoints, holes[i]);
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Wraps every point in a new Node with no duplicate check; each point must be a Point3D
        /// instance, or the cast throws.
        /// </summary>
        private void WritePoints(IList<CI.Geometry3D.IPoint3D> genPoints, IList<CI.Geometry3D.IPoint3D> points)
        {
            int i;
            for (i = 0; i < points.Count; i++)
            {
                Node nd = new Node((CI.Geometry3D.Point3D)points[i]);
                genPoints.Add(nd);
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Appends each inner point and records its 1-based position (Count right after the add) in
        /// InnerPointsInx.
        /// </summary>
        private void WritePointsChecked(ArrayPoints pointBoundary, IList<CI.Geometry3D.IPoint3D> innerPoints)
        {
            foreach(CI.Geometry3D.IPoint3D p3D in innerPoints)
            {
                Node nd = new Node((CI.Geometry3D.Point3D) p3D);
                pointBoundary.Points.Add(nd);
                int ndInx = pointBoundary.Points.Count; 
                pointBoundary.InnerPointsInx.Add(ndInx);
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Turns each polyline into ZeinerLine pairs between consecutive points: a line of n points
        /// gives n-1 pairs, and a single-point line gives none.
        /// </summary>
        private void WritePointsChecked(ArrayPoints pointBoundary, IList<IList<CI.Geometry3D.IPoint3D>> lines)
        {
            IPoint3D pt3DFrom;
            IPoint3D pt3DTo;
            foreach (IList<CI.Geometry3D.IPoint3D> pointsLine in lines)
            {
                for (int i = 0; i < pointsLine.Count-1; i++)
                {
                    pt3DFrom = pointsLine[i];
                    pt3DTo = pointsLine[i+1];

                    // A point that FindBoundaryPointInx reports is reused. Otherwise the point is
                    // appended and takes Count after the add, a 1-based position; GenerateMesh
                    // subtracts 1 from every stored index.
                    int findFrom = pointBoundary.FindBoundaryPointInx(pt3DFrom.X, pt3DFrom.Y, pt3DFrom.Z);
                    if (findFrom == -1)
                    {
                        Node nd = new Node((CI.Geometry3D.Point3D) pt3DFrom);
                        pointBoundary.Points.Add(nd);
                        findFrom = pointBoundary.Points.Count;
                    }

                    int findTo = pointBoundary.FindBoundaryPointInx(pt3DTo.X, pt3DTo.Y, pt3DTo.Z);
                    if (findTo == -1)
                    {
                        Node nd = new Node((CI.Geometry3D.Point3D) pt3DTo);
                        pointBoundary.Points.Add(nd);
                        findTo = pointBoundary.Points.Count;
                    }

                    ZeinerLine zeiner = new ZeinerLine();
                    zeiner.From = findFrom;
                    zeiner.To = findTo;
                    pointBoundary.InnerLinesInx.Add(zeiner);

                }
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }


        /// <summary>
        /// Prints each point's X and Y at width 15 with four decimals, and writes an extra line for
        /// any point whose Z lies outside ±1e-6, since meshing uses only X and Y.
        /// </summary>
        private void DebugWritePoints(IList<CI.Geometry3D.IPoint3D> genPoints)
        {
            int i;
            for (i = 0; i < genPoints.Count; i++)
            {
                Debug.WriteLine(string.Format("{0,15:0.0000}   {1,15:0.0000}", genPoints[i].X, genPoints[i].Y));
                if ((genPoints[i].Z < -1e-6) || (1e-6 < genPoints[i].Z))
                {
                    Debug.WriteLine("A sakra");
                }
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }



        /// <summary>
        /// The node and element lists are kept by reference, and GenerateMesh appends to them, so
        /// the caller sees the results in its own lists. Holes, inner lines, inner points and
        /// refinement points start empty.
        /// </summary>
        public AnalysisModelMesher(double elementSize, IList<CI.Geometry3D.IPoint3D> nodeOutline, IList<IFemElement2D> analysisFemElement2D, 
            IList<IPoint3D> analysisNodes, Matrix44 lcsRegion)
        {
            this.elementSize = elementSize;
            this.nodeOutline = nodeOutline;
            this.analysisFemElement2D = analysisFemElement2D;
            this.analysisNodes = analysisNodes;
            this.holesLines = new List<IList<CI.Geometry3D.IPoint3D>>();
            this.innerLines = new List<IList<CI.Geometry3D.IPoint3D>>();
            this.innerPoints = new List<CI.Geometry3D.IPoint3D>();
            this.lcsRegion = lcsRegion;
            this.RefinementPoints = new RefinePoints();
        }



        /// <summary>
        /// Refinement points stay in global coordinates and are moved into the region's LCS only
        /// when GenerateMesh runs.
        /// </summary>
        public void AddRefinementPoint(RefinePoint pt)
        {
            RefinementPoints.Points.Add(pt);

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Stores the list by reference, so changes made to it before GenerateMesh are meshed; each
        /// hole is treated as a closed loop.
        /// </summary>
        public void AddHole(IList<CI.Geometry3D.IPoint3D> holePoints)
        {
            holesLines.Add(holePoints);

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Inner lines are open polylines: consecutive points become constraint segments, but the
        /// last point is not joined back to the first.
        /// </summary>
        public void AddInnerLine(IList<CI.Geometry3D.IPoint3D> linePoints)
        {
            innerLines.Add( linePoints);

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Meshes the region (outline, holes, inner lines and points, given in its LCS) into
        /// triangles about elementSize long, finer within the refinement points: the new nodes,
        /// in global coordinates, go to analysisNodes (a node already there at the same place is
        /// shared) and the triangles to analysisFemElement2D.
        /// </summary>
        public void GenerateMesh()
        {
            // Order matters here: outline points come first, then hole points, then inner-line and
            // inner points. The segment indices below assume the first two groups start at index 0
            // with no gaps.
            ArrayPoints pointBoundary = new ArrayPoints();
            WritePoints(pointBoundary.Points, nodeOutline);
            WritePoints(pointBoundary.Points, holesLines);
            WritePointsChecked(pointBoundary, innerLines);
            WritePointsChecked(pointBoundary, innerPoints);

            // Each loop is closed by wrapping its last point to its first. For example, an outline
            // of 4 points and one hole of 3 give the pairs 0-1, 1-2, 2-3, 3-0, 4-5, 5-6, 6-4.
            List<int> boundarySegments = new List<int>();
            int start = 0;
            List<IList<CI.Geometry3D.IPoint3D>> loops = new List<IList<CI.Geometry3D.IPoint3D>> { nodeOutline };
            loops.AddRange(holesLines);
            foreach (IList<CI.Geometry3D.IPoint3D> loop in loops)
            {
                for (int i = 0; i < loop.Count; i++)
                {
                    boundarySegments.Add(start + i);
                    boundarySegments.Add(start + ((i + 1) % loop.Count));
                }
                start += loop.Count;
            }

            List<int> innerSegments = new List<int>();
            foreach (ZeinerLine line in pointBoundary.InnerLinesInx)
            {
                // ZeinerLine indices are stored 1-based, so 1 is subtracted to address the
                // zero-based x and y lists.
                innerSegments.Add(line.From - 1);
                innerSegments.Add(line.To - 1);
            }

            List<double[]> refinements = new List<double[]>();
            foreach (RefinePoint pt in RefinementPoints.Points)
            {
                // Each refinement is passed as {local X, local Y, r, din}; its local Z is dropped.
                CI.Geometry3D.IPoint3D local = lcsRegion.TransformToLCS(pt.Point);
                refinements.Add(new[] { local.X, local.Y, pt.r, pt.din });
            }

            // Only X and Y go to the triangulator, so the points are taken to lie in the LCS
            // plane.
            List<double> x = new List<double>();
            List<double> y = new List<double>();
            foreach (CI.Geometry3D.IPoint3D pt in pointBoundary.Points)
            {
                x.Add(pt.X);
                y.Add(pt.Y);
            }

            // The entries of each triangle are indices into meshX and meshY.
            IList<int[]> triangles = Triangulator.Triangulate(x, y, boundarySegments, innerSegments, refinements, elementSize, out IList<double> meshX, out IList<double> meshY);
            int[] nodeIds = new int[meshX.Count];
            // Maps each mesh vertex to a node Id. A node already in analysisNodes within 1e-9 on
            // X, Y and Z is shared rather than duplicated; the search runs linearly over all
            // nodes.
            for (int i = 0; i < meshX.Count; i++)
            {
                CI.Geometry3D.IPoint3D global = lcsRegion.TransformToGCS(new CI.Geometry3D.Point3D(meshX[i], meshY[i], 0));
                int found = -1;
                for (int j = 0; j < analysisNodes.Count && found < 0; j++)
                {
                    if (CI.Extension.IsZero(analysisNodes[j].X - global.X, 1e-9) && CI.Extension.IsZero(analysisNodes[j].Y - global.Y, 1e-9) && CI.Extension.IsZero(analysisNodes[j].Z - global.Z, 1e-9))
                    {
                        found = j;
                    }
                }

                if (found < 0)
                {
                    Node nd = new Node((CI.Geometry3D.Point3D)global);
                    analysisNodes.Add(nd);
                    // A new node's Id is its 1-based position in analysisNodes right after the
                    // add, so the 11th node gets Id 11.
                    nd.Id = analysisNodes.Count;
                    found = analysisNodes.Count - 1;
                }
                nodeIds[i] = analysisNodes[found].Id;
            }

            foreach (int[] t in triangles)
            {
                FemElement2D element = new FemElement2D();
                // Element IDs continue from the list's current count, 1-based.
                element.ID = analysisFemElement2D.Count + 1;
                element.IdNode0 = nodeIds[t[0]];
                element.IdNode1 = nodeIds[t[1]];
                element.IdNode2 = nodeIds[t[2]];
                // Area is half the absolute cross product of two edges in local coordinates, so
                // vertex winding does not matter; for example, (0,0), (2,0), (0,1) gives
                // 0.5*|2*1-0*0| = 1.
                element.Area = 0.5 * Math.Abs(((meshX[t[1]] - meshX[t[0]]) * (meshY[t[2]] - meshY[t[0]])) - ((meshY[t[1]] - meshY[t[0]]) * (meshX[t[2]] - meshX[t[0]])));
                analysisFemElement2D.Add(element);
            }

            /* Keep this to make sure we're not garbage collected. */
            GC.KeepAlive(this);
        }

    }
}
