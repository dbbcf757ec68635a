/*
 * Ties weld nodes to the shell elements of a plate with RBE3 or RBE2 link elements whose weights
 * come from a free-load analysis of the plate. For each weld node, AddRbe3Links spreads the weld
 * over points near the plate edge and applies a unit line load through AnalysisFreeLoad, and the
 * nodal forces it gets back become the RBE3 weights. If that gives nothing, it applies a unit load
 * on the half-segments around the node instead. IsConnected runs the same calculation but only
 * reports whether any weights came out. Shared state includes drivedPoints, pairedRbe3RefPoints1/2
 * and the lastElemen1DId counter, and the calculator must be reset after each node and released at
 * the end.
 */
using AnalysisModel;
using CI;
using CI.Common;
using CI.DataModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Structure;
using WelmeVan;
using SyneLin.Connections.Model;
using SyneLin.Connections.Properties;
using PrideZa.Diagnostics;
using MathNet.Numerics;
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModelCreatorConnection;

namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		readonly static IIdeaLogger ideaLogger = PrideZa.Diagnostics.IdeaDiagnostics.GetLogger("analysismodel.connection.creator");

		static readonly object mesherLock = new();
		static readonly object freeLoadLock = new();
		static readonly TimeSpan lockTimeSpan = TimeSpan.FromSeconds(20);

		/// <summary>
		/// Passed through to SpreadWeldToPoints; IsConnected always passes notRodWeldInPlateHole,
		/// while AddRbe3Links passes the caller's value.
		/// </summary>
		private enum RodWeldEdge
		{
			upperRodPlateEdge = 0,
			lowerRodPlateEdge = 1,
			notRodWeldInPlateHole = 2
		}

		#region weld

		/// <summary>
		/// Returns true for an empty node list, and otherwise true as soon as any node gets a
		/// non-empty load table. It returns false when the plate has no mapped 2D elements or the
		/// calculator reports an error. GetWeldHalfLine indexes nds[1], so a fallback pass needs at
		/// least two nodes.
		/// </summary>
		private bool IsConnected(IList<AnalysisModel.Node> nds, IPlate plateArea, Matrix44 lcsEdge, double plateEdgeThickness, IAnalysisModel analysisModel)
		{
			if (!nds.Any())
				return true;

			bool ret = false;
			// For a hollow section both thicknesses are halved below; for example, an edge
			// thickness of 10 becomes 5, and the spread offset becomes 2.5.
			bool isHollowSection = PartHollowSection(plateArea, connectionModel);
			double unitImpuls = 1;
			Matrix44 lcsRegion = GeomOperation.MatrixRegion(plateArea.Geometry);

			if (analysisModel.MapStructuralElem2D.TryGetValue(plateArea.UniqueId, out IList<IFemElement2D> m2Ds))
			{
				IList<IPlate> uncoiledParts = new List<IPlate>();
				PlateAreaUncoiledPart(plateArea, uncoiledParts);

				IList<IPoint3D> regionNodes = GetRegionNodes(analysisModel, m2Ds);
				AnalysisFreeLoad freeLoadCalculator = new(
					CreateTransformedNodesForRegion(regionNodes, plateArea.Geometry),
					m2Ds,
					2);

				// A non-zero error number skips the node loop, so the method returns false without
				// throwing.
				if (freeLoadCalculator.GetErrNum() == 0)
				{
					for (int pointIndex = 0; pointIndex < nds.Count; pointIndex++)
					{
						var line3D = nds[pointIndex];
						lcsRegion.TransformToLCS(line3D);

						IList<ForceInNode> loadTable = null;
						if (lcsEdge != null)
						{
							GeomOperation.IsPointOn(plateArea.Geometry, line3D, 0.0001);
							double thicknessEdge = plateArea.Thickness;
							double curPlateEdgeThickness = plateEdgeThickness;
							if (isHollowSection)
							{
								curPlateEdgeThickness = curPlateEdgeThickness * 0.5;
								thicknessEdge = thicknessEdge * 0.5;
							}

							var points = SpreadWeldToPoints(lcsRegion, lcsEdge, line3D, curPlateEdgeThickness, thicknessEdge, curPlateEdgeThickness * 0.5, RodWeldEdge.notRodWeldInPlateHole);

							points = GetPointsInside(lcsRegion, lcsEdge, plateArea.Geometry, curPlateEdgeThickness, points);

							loadTable = GetLineWeights(unitImpuls, points, freeLoadCalculator);
						}

						// Fallback when the spread points give no weights. The load intensity is 1
						// divided by the half-line length, so the total load stays 1; for example,
						// neighbours 10 apart on both sides give a length of 10 and an intensity
						// of 0.1.
						if (loadTable == null || loadTable.Count == 0)
						{
							IPoint3D begLine = null;
							IPoint3D endLine = null;
							GetWeldHalfLine(nds, pointIndex, ref begLine, ref endLine);
							double distance = GeomOperation.Distance(begLine, endLine);
							if (distance > 1e-10)
							{
								begLine = lcsRegion.TransformToLCS(begLine);
								endLine = lcsRegion.TransformToLCS(endLine);
								double unitImpulse = unitImpuls / distance;
								freeLoadCalculator.AddLineLoad(begLine, endLine, unitImpulse, unitImpulse, 2);
								loadTable = freeLoadCalculator.GetAnalysedLoad(2, 0.001);
							}
						}

						if (loadTable != null && loadTable.Count > 0)
							ret = true;

						// Clears this node's loads; without this, the next node's table would
						// include them.
						freeLoadCalculator.ResetAll(2);
					}
				}

				freeLoadCalculator.ReleaseMem();
			}
			return ret;
		}

		/// <summary>
		/// Creates at most one RBE3 per weld node: nodes already in drivedPoints are skipped, and a
		/// node is added there only after its RBE3 is created. It throws IdeaException on error
		/// number 1 for hollow sections and on any other non-zero error. Nodes that get no weights
		/// on an uncoiled plate are queued and linked by LinkArcs after the calculator is released.
		/// </summary>
		private void AddRbe3Links(IList<AnalysisModel.Node> nds, IPlate plateArea, Matrix44 lcsEdge, double plateEdgeThicknessOri, bool oneSide, IAnalysisModel analysisModel, RodWeldEdge rodWeldEdge,
			IPlate buttWeldPlateEdge = null, bool pjpButt = false, double wldSize = 0.0)
		{
			bool isHollowSection = PartHollowSection(plateArea, connectionModel);
			double unitImpuls = 1;
			Matrix44 lcsRegion = GeomOperation.MatrixRegion(plateArea.Geometry);

			if (analysisModel.MapStructuralElem2D.TryGetValue(plateArea.UniqueId, out IList<IFemElement2D> m2Ds) && m2Ds.Any())
			{
				IList<IPlate> uncoiledParts = new List<IPlate>();
				bool isUncoiled = PlateAreaUncoiledPart(plateArea, uncoiledParts);

				IList<LinkArcSegnent> arcSegnentsUncoiled = new List<LinkArcSegnent>();
				IList<IPoint3D> regionNodes = GetRegionNodes(analysisModel, m2Ds);
				AnalysisFreeLoad freeLoadCalculator = new(CreateTransformedNodesForRegion(regionNodes, plateArea.Geometry), m2Ds, 2);

				if (isHollowSection && freeLoadCalculator.GetErrNum() == 1)
				{
					string e = $"{Resources.FilletWeldNotCreated} {plateArea.Assembly.Name} – {Resources.RotateTube}";
					throw new IdeaException(e);
				}

				if (freeLoadCalculator.GetErrNum() == 0)
				{
					for (int pointIndex = 0; pointIndex < nds.Count; pointIndex++)
					{
						var line3D = nds[pointIndex];
						// Without a butt-weld plate, undriven nodes fill pairedRbe3RefPoints1
						// until it holds nds.Count entries, and then they go to
						// pairedRbe3RefPoints2.
						if (!drivedPoints.Contains(line3D.Id))
						{
							if (pairedRbe3RefPoints1.Count < nds.Count && buttWeldPlateEdge == null)
							{
								pairedRbe3RefPoints1.Add(line3D);
							}
							else if (pairedRbe3RefPoints2.Count < nds.Count && buttWeldPlateEdge == null)
							{
								pairedRbe3RefPoints2.Add(line3D);
							}
							lcsRegion.TransformToLCS(line3D);

							IList<ForceInNode> stiffWeights = null;
							var oneSideInterceptsEdge = false;
							if (lcsEdge != null)
							{
								var intersectionResult = GeomOperation.IsPointOn(plateArea.Geometry, line3D, 0.0001);
								// A node that touches the plate outline can later get a
								// translation-only RBE3 when oneSide is set.
								if (intersectionResult == IntersectionResults.TOUCH)
								{
									oneSideInterceptsEdge = true;
								}

								double thicknessEdge = plateArea.Thickness;
								double curPlateEdgeThickness = plateEdgeThicknessOri;
								if (isHollowSection)
								{
									curPlateEdgeThickness *= 0.5;
									thicknessEdge *= 0.5;
								}

								// Uses 0 when pjpButt is true and wldSize otherwise.
								var thicknessEdgePjpButt = pjpButt ? 0 : wldSize;

								var points = SpreadWeldToPoints(lcsRegion, lcsEdge, line3D, curPlateEdgeThickness, thicknessEdge, thicknessEdgePjpButt, rodWeldEdge);
								points = GetPointsInside(lcsRegion, lcsEdge, plateArea.Geometry, curPlateEdgeThickness, points);

								stiffWeights = GetLineWeights(unitImpuls, points, freeLoadCalculator);

								// For butt welds, the weights are adjusted against existing
								// dependencies before the RBE3 is built.
								if (stiffWeights != null && stiffWeights.Count != 0 && buttWeldPlateEdge != null)
								{
									FixTree(line3D.Id, stiffWeights);
									FixDependencies(line3D.Id, stiffWeights);
									FixWeights(stiffWeights);
								}
							}

							if (stiffWeights == null || stiffWeights.Count == 0)
							{
								IPoint3D begLine = null;
								IPoint3D endLine = null;
								GetWeldHalfLine(nds, pointIndex, ref begLine, ref endLine);
								double distance = GeomOperation.Distance(begLine, endLine);

								if (distance > 1e-10)
								{
									begLine = lcsRegion.TransformToLCS(begLine);
									endLine = lcsRegion.TransformToLCS(endLine);
									double unitImpulse = unitImpuls / distance;

									freeLoadCalculator.AddLineLoad(begLine, endLine, unitImpulse, unitImpulse, 2);

									stiffWeights = freeLoadCalculator.GetAnalysedLoad(2, 0.001);
									if (buttWeldPlateEdge != null)
									{
										FixTree(line3D.Id, stiffWeights);
										FixDependencies(line3D.Id, stiffWeights);
										FixWeights(stiffWeights);
									}
								}
							}

							// Runs FixWeights again for every case. If the weights sum to zero
							// within 1e-4, the node is skipped after a reset, so no RBE3 is
							// created for it.
							if (stiffWeights != null && stiffWeights.Count > 0)
							{
								FixWeights(stiffWeights);

								double somaForces = 0;
								foreach (var forceInner in stiffWeights)
								{
									somaForces += forceInner.ForceZ;
								}

								if (somaForces.IsEqual(0, 1e-4))
								{
									freeLoadCalculator.ResetAll(2);
									continue;
								}

								// A single weight always gets a full six-DOF RBE3. Several weights
								// get a translation-only RBE3 only when oneSide is set and the
								// node touches the plate edge.
								if (stiffWeights.Count == 1)
								{
									if (CreateWeldRBE3(line3D, stiffWeights, analysisModel))
									{
										drivedPoints.Add(line3D.Id);
										SetDependencies(line3D.Id, stiffWeights);
									}
								}
								else if (oneSide && oneSideInterceptsEdge)
								{
									if (CreateWeldRBE3_123(line3D, stiffWeights, analysisModel))
									{
										drivedPoints.Add(line3D.Id);
										SetDependencies(line3D.Id, stiffWeights);
									}
								}
								else
								{
									if (CreateWeldRBE3(line3D, stiffWeights, analysisModel))
									{
										drivedPoints.Add(line3D.Id);
										SetDependencies(line3D.Id, stiffWeights);
									}
								}
							}
							else if (isUncoiled)
							{
								LinkArcSegnent arcSegnentUncoiled = new LinkArcSegnent(line3D, uncoiledParts, plateArea, LinkArcSegnent.LinkTypeEnum.Rbe3);
								arcSegnentsUncoiled.Add(arcSegnentUncoiled);
							}

							freeLoadCalculator.ResetAll(2);
						}
					}
				}
				else
				{
					throw new IdeaException(string.Format(Resources.WeldAreaFreeloadError + Resources.WeldPlateSurfaceFreeloadError, plateArea.Name));
				}

				// Arc links are created only after the calculator memory is released.
				freeLoadCalculator.ReleaseMem();

				foreach (var asns in arcSegnentsUncoiled)
				{
					LinkArcs(asns, analysisModel);
				}
			}
		}

		/// <summary>
		/// Finds the first beam with a non-Null type that owns a plate with the same UniqueId and
		/// returns that beam's hollow-section flag. Returns false for null input or when no such
		/// beam owns the plate.
		/// </summary>
		private bool PartHollowSection(IPlate plateArea, IConnectionModel connectionModel)
		{
			if (connectionModel != null && plateArea != null)
			{
				foreach (var b in connectionModel.Beams)
				{
					if (b.Value.BeamType != BeamType.Null)
					{
						foreach (var plt in b.Value.Plates)
						{
							if (plt.Value.UniqueId == plateArea.UniqueId)
							{
								return b.Value.IsHollowSection();
							}
						}
					}
				}
			}
			return false;
		}

		private bool IsArcSegment(IPlate plateArea)
		{
			return plateArea.PartType == PartType.ArcSegment;
		}

		/// <summary>
		/// Builds an RBE2 only for exactly one weight and only on an AnalysisModelK2. The weight
		/// node is the independent grid node and the weld node is dependent, with all six DOFs. The
		/// element is registered in both Rbes and RbesWeld.
		/// </summary>
		private bool CreateWeldRBE2(IPoint3D segPoint, IList<ForceInNode> stiffWeights, IAnalysisModel analysisModel)
		{
			if (stiffWeights.Count == 1)
			{
				var analysisModelK2 = analysisModel as AnalysisModelK2;
				if (analysisModelK2 != null)
				{
					var rb = new Rbe2();
					analysisModelK2.Rbes.Add(rb);
					analysisModelK2.RbesWeld.Add(rb);
					// Post-increment: the element takes the current counter and the next element
					// gets the value plus one.
					rb.ID = lastElemen1DId++;
					rb.GridNode = stiffWeights[0].IdNode;
					rb.GridNodes.Add(segPoint.Id);
					rb.ComponentNumbers = "123456";

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Couples translations only, unless Binded123 finds a shear-contact RBE3 that already
		/// lists this grid node, and then all six DOFs are coupled. The element is added to Rbes3
		/// before that check runs.
		/// </summary>
		private bool CreateWeldRBE3_123(IPoint3D segPoint, IList<ForceInNode> stiffWeights, IAnalysisModel analysisModel)
		{
			if (stiffWeights.Count > 0)
			{
				var createdRbe = new Rbe3();
				analysisModel.Rbes3.Add(createdRbe);
				createdRbe.ID = lastElemen1DId++;
				createdRbe.GridNode = segPoint.Id;
				createdRbe.ComponentNumbers = "123";

				if (Binded123(createdRbe, analysisModel))
				{
					createdRbe.ComponentNumbers = "123456";
				}

				foreach (var f in stiffWeights)
				{
					createdRbe.AddWeight(f.IdNode, f.ForceZ);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// True when any RBE3 with ShearContact set has this grid node among its GridNodes.
		/// </summary>
		private bool Binded123(IRbe3 createdRbe, IAnalysisModel analysisModel)
		{
			foreach (var r in analysisModel.Rbes3)
			{
				if (r.GridNodes.Contains(createdRbe.GridNode) && r.ShearContact == true)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Each weight node enters with its ForceZ as the weight; the weld node is the reference
		/// grid node, with six DOFs.
		/// </summary>
		private bool CreateWeldRBE3(IPoint3D segPoint, IList<ForceInNode> stiffWeights, IAnalysisModel analysisModel)
		{
			if (stiffWeights.Count > 0)
			{
				var createdRbe = new Rbe3();
				analysisModel.Rbes3.Add(createdRbe);
				createdRbe.ID = lastElemen1DId++;
				createdRbe.GridNode = segPoint.Id;
				createdRbe.ComponentNumbers = "123456";
				foreach (var f in stiffWeights)
				{
					createdRbe.AddWeight(f.IdNode, f.ForceZ);
				}
				return true;
			}
			return false;
		}

		/// <summary>
		/// Drops weights on nodes that are already driven and depend on a node of the butt-weld
		/// plate's elements, then spreads the removed share over the rest. Example: with 0.2
		/// removed, the weights 0.5 and 0.3 become 0.5+0.5/0.8*0.2=0.625 and 0.3+0.3/0.8*0.2=0.375,
		/// which sum to 1.
		/// </summary>
		[Obsolete]
		private void RemoveDrivenStiffWeightNodes_Obsolete(ref IList<ForceInNode> stiffWeights, IAnalysisModel analysisModel, AnalysisFreeLoad freeLoadCalculator, double unitImpuls, IPlate buttWeldPlateEdge)
		{
			bool weldsAddInRemove = false;
			var buttWeldOnPlatePoints = new List<IPoint3D>();

			// Holds node ids from the butt-weld plate's elements.
			HashSet<int> elem2DBetweenRegion = new HashSet<int>();
			double removedStiffWeight = 0;

			if (buttWeldPlateEdge != null && analysisModel.MapStructuralElem2D.TryGetValue(buttWeldPlateEdge.UniqueId, out IList<IFemElement2D> m2Ds2Weld))
			{
				foreach (var item in m2Ds2Weld)
				{
					elem2DBetweenRegion.UnionWith(item.Nodes);
				}
			}

			// Iterates backwards so that removing an entry does not shift indices not yet visited.
			for (int stiffWeightIndex = stiffWeights.Count - 1; stiffWeightIndex >= 0; stiffWeightIndex--)
			{
				bool stiffWeightDriven = false;
				if (drivedPoints.Contains(stiffWeights[stiffWeightIndex].IdNode))
				{
					if (mpcDepencines.TryGetValue(stiffWeights[stiffWeightIndex].IdNode, out IList<int> nodesDependenciesIds))
					{
						foreach (int nodeDepId in nodesDependenciesIds)
						{
							if (elem2DBetweenRegion.Contains(nodeDepId))
							{
								stiffWeightDriven = true;
							}
						}
					}
				}

				if (stiffWeightDriven)
				{
					removedStiffWeight += stiffWeights[stiffWeightIndex].ForceZ;
					stiffWeights.Remove(stiffWeights[stiffWeightIndex]);
					weldsAddInRemove = true;
				}
				else
				{
					if (analysisModel.MapedNodes.TryGetValue(stiffWeights[stiffWeightIndex].IdNode, out IPoint3D intersectionPoint))
					{
						buttWeldOnPlatePoints.Add(intersectionPoint);
					}
				}
			}

			if (weldsAddInRemove)
			{
				// A single remaining weight simply takes the whole unit load.
				if (stiffWeights.Count == 1)
				{
					stiffWeights[0].ForceZ = 1;
				}
				else
				{
					stiffWeights.ForEach(w =>
					{
						w.ForceZ = w.ForceZ + (w.ForceZ / (1 - removedStiffWeight)) * removedStiffWeight;
					});
					FixWeights(stiffWeights);
				}
			}
		}

		/// <summary>
		/// Returns null for fewer than two points or when the first and last points coincide. It
		/// applies a line load of 1/length from the first to the last point. If that gives no nodal
		/// loads, it retries with point loads of 1/n on each point and a tighter tolerance; for
		/// example, 4 points get 0.25 each.
		/// </summary>
		private IList<ForceInNode> GetLineWeights(double unitImpuls, IList<IPoint3D> weldedPoints, AnalysisFreeLoad freeLoadCalculator)
		{
			IList<ForceInNode> ret = null;
			if (weldedPoints.Count > 1)
			{
				var begPointFirst = weldedPoints[0];
				var begPointLast = weldedPoints[weldedPoints.Count - 1];
				double distance = GeomOperation.Distance(begPointFirst, begPointLast);
				if (distance > 1e-10)
				{
					double unitImpulse = unitImpuls / distance;

					freeLoadCalculator.AddLineLoad(begPointFirst, begPointLast, unitImpulse, unitImpulse, 2);
					ret = freeLoadCalculator.GetAnalysedLoad(2, 0.001);
					if (ret.Count == 0)
					{
						freeLoadCalculator.ResetAll(2);
						unitImpulse = unitImpuls / weldedPoints.Count;
						foreach (IPoint3D pt in weldedPoints)
						{
							freeLoadCalculator.AddPointLoad(pt, unitImpulse, 2);
						}
						ret = freeLoadCalculator.GetAnalysedLoad(2, 0.00001);
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns the part of the weld polyline that belongs to node i, running from the midpoint
		/// with its previous neighbour to the midpoint with its next neighbour. The end nodes use
		/// themselves on the open side. Needs at least two nodes.
		/// </summary>
		private void GetWeldHalfLine(IList<AnalysisModel.Node> nds, int i, ref IPoint3D begLine, ref IPoint3D endLine)
		{
			IPoint3D begNd, endNd;
			if (i == 0)
			{
				begNd = nds[0];
				endNd = nds[1];
				begLine = new Point3D(begNd);
				endLine = new Point3D((begNd.X + endNd.X) * 0.5, (begNd.Y + endNd.Y) * 0.5, (begNd.Z + endNd.Z) * 0.5);
				return;
			}
			if (i == nds.Count - 1)
			{
				begNd = nds[nds.Count - 2];
				endNd = nds[nds.Count - 1];
				begLine = new Point3D((begNd.X + endNd.X) * 0.5, (begNd.Y + endNd.Y) * 0.5, (begNd.Z + endNd.Z) * 0.5);
				endLine = new Point3D(endNd);
				return;
			}
			var bnd = nds[i - 1];
			var end = nds[i];
			begLine = new Point3D((bnd.X + end.X) * 0.5, (bnd.Y + end.Y) * 0.5, (bnd.Z + end.Z) * 0.5);
			bnd = nds[i];
			end = nds[i + 1];
			endLine = new Point3D((bnd.X + end.X) * 0.5, (bnd.Y + end.Y) * 0.5, (bnd.Z + end.Z) * 0.5);
		}
		#endregion weld

		/// <summary>
		/// Sets interPoint.Id to the last list entry's Id plus 1, or 1 for an empty list; for
		/// example, a last Id of 57 gives 58. It then appends the created node and returns it.
		/// </summary>
		public AnalysisModel.Node AddNodeGeneratedReturned(IPoint3D interPoint, IList<IPoint3D> analysisNodes)
		{
			int key = 1;
			int lastRegionPointIndex = analysisNodes.Count;

			if (0 < lastRegionPointIndex)
			{
				key = analysisNodes[lastRegionPointIndex - 1].Id;
				key++;
			}

			interPoint.Id = key;
			var intersection = CreateAnalysisNode(interPoint);

			analysisNodes.Add(intersection);
			return intersection;
		}

		private void GetThicknessPoints(IList<IPoint3D> points, bool isPJP, out IPoint3D aa, out IPoint3D vv)
		{
			AnalysisModelCreatorConnection.AnalysisModelCreatorOperations.GetThicknessPoints(points, isPJP, out aa, out vv);
		}

		/// <summary>
		/// Copies the region frame and shifts its origin by half the thickness along local Z toward
		/// the side where the given point lies. For example, a thickness of 12 puts the origin at
		/// z=+6 for a point with positive local Z and at z=-6 otherwise, including Z=0.
		/// </summary>
		private Matrix44 GetLcsRegionSurface(Matrix44 lcsRegion, double thickness, IPoint3D edgeOriginGlobal)
		{
			var pointTransform = lcsRegion.TransformToLCS(edgeOriginGlobal);
			Matrix44 lcsEdge = new Matrix44(lcsRegion);
			if (pointTransform.Z > 0)
			{
				lcsEdge.Origin = lcsRegion.TransformToGCS(new Point3D(0, 0, thickness * 0.5));
			}
			else
			{
				lcsEdge.Origin = lcsRegion.TransformToGCS(new Point3D(0, 0, thickness * -0.5));
			}

			return lcsEdge;
		}
	}

}
