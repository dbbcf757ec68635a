/*
 * Prepares shell meshing input for a connection analysis. Plates and beam plates become 2D
 * members, each with a target element size taken from its bounding box and the mesh setup limits,
 * and weld lines lying on a plate become inner lines. Nodes are then placed along every region
 * edge. GetPlateRegions and GetBeamRegions build the member-to-size maps and the member groups.
 * SetMeshSizes turns these into one size per group and fills the region-to-inner-line map.
 * CreateMeshOnLinesGroups reads the size list with a running index over the groups and their
 * members, so that list must follow the same member order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using AnalysisModel;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Structure;
using SyneLin.Connections.Commands;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data;

namespace AnalysisModelCreator
{
	public partial class ConnectionAnalysisDispatch : StructuralAnalysisDispatch
	{
		/// <summary>
		/// For each hollow-section beam with supported edges, builds a frame at the connection
		/// point from the beam LCS axes and maps every plate's UniqueId to it, so plates of one
		/// beam share one matrix instance. A plate id seen twice makes Add throw.
		/// </summary>
		private IDictionary<int, IMatrix44> GetBeamLcsPlate(IConnectionModel connectionModel)
		{
			IDictionary<int, IMatrix44> lcsByPlate = new Dictionary<int, IMatrix44>();
			foreach (KeyValuePair<int, IConnectedBeam> beam in connectionModel.Beams)
			{
				if (beam.Value.IsHollowSection() && beam.Value.SupportedEdges != null && beam.Value.SupportedEdges.Any())
				{
					Matrix44 matrix = new Matrix44(beam.Value.ConnectionPoint, beam.Value.LCS.AxisX, beam.Value.LCS.AxisY, beam.Value.LCS.AxisZ);
					if (beam.Value.IsConnectedByEndPoint())
					{
						// A half turn about Y reverses the X and Z axes, so end-connected beams
						// get a frame facing the opposite way.
						matrix.Rotate(Math.PI, matrix.AxisY);
					}
					foreach (KeyValuePair<int, IPlate> plate in beam.Value.Plates)
					{
						lcsByPlate.Add(plate.Value.UniqueId, matrix);
					}
				}
			}
			return lcsByPlate;
		}

		/// <summary>
		/// Registers every outline, opening and inner-line segment of each member once. It then
		/// adjusts relative positions per group, applies sizes, inserts intermediate points and
		/// creates the points. Nodes are added group by group, and the full segment-to-points map
		/// is returned.
		/// </summary>
		protected IDictionary<ISegment3D, IList<IPoint3D>> CreateMeshOnLinesGroups(IDictionary<int, IList<IMember2D>> beamsPlates, IDictionary<int, IMatrix44> beamLcsPlate, IAnalysisModel analysisModel, IDictionary<IRegion3D, IList<IPolyLine3D>> mapInnerLines, IList<double> elementSizes, IList<IPoint3D> analysisNodes, CancellationToken cancellationToken)
		{
			IDictionary<int, IList<ISegment3D>> segmentsByGroup = new Dictionary<int, IList<ISegment3D>>();
			IDictionary<ISegment3D, double> segmentSizes = new Dictionary<ISegment3D, double>();
			IDictionary<ISegment3D, IList<IPoint3D>> segmentPoints = new Dictionary<ISegment3D, IList<IPoint3D>>();
			int memberIndex = 0;
			// The global map and each group map hold the same list instances, so the per-group
			// updates below are seen through relPositions as well.
			IDictionary<ISegment3D, IList<double>> relPositions = new Dictionary<ISegment3D, IList<double>>();
			IList<IDictionary<ISegment3D, IList<double>>> groupsRelPositions = new List<IDictionary<ISegment3D, IList<double>>>();
			IDictionary<ISegment3D, IMatrix44> nonUniformSegments = new Dictionary<ISegment3D, IMatrix44>();
			foreach (KeyValuePair<int, IList<IMember2D>> beamsPlate in beamsPlates)
			{
				IDictionary<ISegment3D, IList<double>> groupRelPositions = new Dictionary<ISegment3D, IList<double>>();
				groupsRelPositions.Add(groupRelPositions);
				IList<ISegment3D> groupSegments = new List<ISegment3D>();
				segmentsByGroup.Add(beamsPlate.Key, groupSegments);
				foreach (IMember2D plateMember in beamsPlate.Value)
				{
					IRegion3D geometricRegion = plateMember.Elements2D[0].GeometricRegion;
					// The index advances once per member across all groups, so elementSizes needs
					// one entry per member in this enumeration order.
					double elementSize = elementSizes[memberIndex++];
					foreach (ISegment3D segment in geometricRegion.Outline.Segments)
					{
						// Only outline and inner-line segments are tested against the beam frame;
						// opening segments are not.
						AddNonUniformSegment(plateMember, beamLcsPlate, segment, nonUniformSegments);
						// A segment shared by several members keeps the size and group of the
						// first member that registered it.
						if (!relPositions.ContainsKey(segment))
						{
							IList<double> initialRelativePositions = GetInitialRelativePositions();
							relPositions.Add(segment, initialRelativePositions);
							groupRelPositions.Add(segment, initialRelativePositions);
							segmentSizes.Add(segment, elementSize);
							groupSegments.Add(segment);
						}
					}
					foreach (IPolyLine3D opening in geometricRegion.Openings)
					{
						foreach (ISegment3D segment2 in opening.Segments)
						{
							if (!relPositions.ContainsKey(segment2))
							{
								IList<double> initialRelativePositions2 = GetInitialRelativePositions();
								relPositions.Add(segment2, initialRelativePositions2);
								groupRelPositions.Add(segment2, initialRelativePositions2);
								segmentSizes.Add(segment2, elementSize);
								groupSegments.Add(segment2);
							}
						}
					}
					// Inner lines are used only when a map is given and holds this exact region.
					if (mapInnerLines == null || !mapInnerLines.TryGetValue(geometricRegion, out var regionInnerLines))
					{
						continue;
					}
					foreach (IPolyLine3D innerLine in regionInnerLines)
					{
						foreach (ISegment3D segment3 in innerLine.Segments)
						{
							AddNonUniformSegment(plateMember, beamLcsPlate, segment3, nonUniformSegments);
							if (!relPositions.ContainsKey(segment3))
							{
								IList<double> initialRelativePositions3 = GetInitialRelativePositions();
								relPositions.Add(segment3, initialRelativePositions3);
								groupRelPositions.Add(segment3, initialRelativePositions3);
								segmentSizes.Add(segment3, elementSize);
								groupSegments.Add(segment3);
							}
						}
					}
				}
			}
			// Group-wise updates run before sizing so that sizing works on the adjusted positions.
			foreach (IDictionary<ISegment3D, IList<double>> groupPositions in groupsRelPositions)
			{
				UpdateRelativePositions(groupPositions, cancellationToken);
			}
			IDictionary<ISegment3D, IList<double>> sizedPositions = SetSegmentSizes(relPositions, segmentSizes);
			IDictionary<ISegment3D, IList<double>> newRelPositions = AddInterMediatePoints(relPositions, sizedPositions, new Dictionary<ISegment3D, IList<AddPosition>>(), nonUniformSegments, analysisModel);
			CreatePointsFromRelativePositions(newRelPositions, segmentPoints, null, false);
			// A group segment without created points is left out of that group's node set.
			foreach (KeyValuePair<int, IList<ISegment3D>> segmentGroup in segmentsByGroup)
			{
				IDictionary<ISegment3D, IList<IPoint3D>> groupPoints = new Dictionary<ISegment3D, IList<IPoint3D>>();
				foreach (ISegment3D groupSegment in segmentGroup.Value)
				{
					if (segmentPoints.TryGetValue(groupSegment, out var pointsOnSegment))
					{
						groupPoints.Add(groupSegment, pointsOnSegment);
					}
				}
				AddNodesToAnalysisModelLocal(groupPoints, analysisNodes);
			}
			return segmentPoints;
		}

		/// <summary>
		/// Both end points are moved into the beam frame and their X is zeroed, so only the Y-Z
		/// projections are compared. If these lie within 0.0001, the segment runs along the beam
		/// axis. For example, (0,5,2) and (120,5,2) both become (0,5,2) at distance 0, so the
		/// segment is recorded with the frame. The lookup uses mem.Id, which the builders set to
		/// the plate UniqueId.
		/// </summary>
		private void AddNonUniformSegment(IMember2D mem, IDictionary<int, IMatrix44> beamLcsPlate, ISegment3D segment, IDictionary<ISegment3D, IMatrix44> nonUniformSegments)
		{
			if (beamLcsPlate.TryGetValue(mem.Id, out var beamLcs))
			{
				IPoint3D iPoint3D = beamLcs.TransformToLCS(segment.StartPoint);
				IPoint3D iPoint3D2 = beamLcs.TransformToLCS(segment.EndPoint);
				iPoint3D.X = (iPoint3D2.X = 0.0);
				if (GeomOperation.Distance(iPoint3D, iPoint3D2) <= 0.0001)
				{
					nonUniformSegments.Add(segment, beamLcs);
				}
			}
		}

		/// <summary>
		/// Each group starts at size 1.0 and drops to a member's size minus 0.0001 whenever that
		/// member is smaller than the current value. Sizes 0.02 then 0.015 give 0.0199 and then
		/// 0.0149. If no member is below 1.0, the group keeps 1.0. Every member of a group gets the
		/// group size, and elemSizes is appended in the enumeration order of mems.
		/// </summary>
		private void SetMeshSizes(IDictionary<IMember2D, double> mems, IDictionary<int, IList<IMember2D>> items, IDictionary<IRegion3D, IList<IPolyLine3D>> mapRegInnerLine, IList<double> elemSizes)
		{
			IDictionary<IMember2D, double> groupSizes = new Dictionary<IMember2D, double>();
			foreach (KeyValuePair<int, IList<IMember2D>> memberGroup in items)
			{
				double groupSize = 1.0;
				foreach (IMember2D member in memberGroup.Value)
				{
					IRegion3D geometricRegion = member.Elements2D[0].GeometricRegion;
					double memberSize = mems[member];
					// Each region may be registered only once, because Add throws on a duplicate
					// key.
					mapRegInnerLine.Add(geometricRegion, member.Elements2D[0].InnerLines);
					if (groupSize > memberSize)
					{
						groupSize = memberSize - 0.0001;
					}
				}
				foreach (IMember2D groupMember in memberGroup.Value)
				{
					groupSizes.Add(groupMember, groupSize);
				}
			}
			foreach (KeyValuePair<IMember2D, double> mem in mems)
			{
				elemSizes.Add(groupSizes[mem.Key]);
			}
		}

		/// <summary>
		/// Takes welds without MPC whose first connected part is this plate, and keeps the weld's
		/// Line1 when it overlaps the plate region. The result is true whenever innerLines ends
		/// non-empty, including entries it held before the call.
		/// </summary>
		private bool GetInnerLines(IPlate plate, IDictionary<int, IWeld> innerWelds, IList<IPolyLine3D> innerLines)
		{
			foreach (KeyValuePair<int, IWeld> innerWeld in innerWelds)
			{
				if (!innerWeld.Value.UseMPC && (innerWeld.Value.ConnectedParts[0] as IPlate).UniqueId == plate.UniqueId)
				{
					IRegion3D region = plate.Geometry;
					IPolyLine3D iPolyLine3D = innerWeld.Value.Geometry.Line1;
					ICollection<IPolyLine3D> collection = new List<IPolyLine3D>();
					if (GeomOperation.Intersect(region, iPolyLine3D, collection) == IntersectionResults.Overlap)
					{
						innerLines.Add(iPolyLine3D);
					}
				}
			}
			return innerLines.Count > 0;
		}

		/// <summary>
		/// Registers outline, opening and inner-line segments of every element the same way
		/// CreateMeshOnLinesGroups does, but without sizes or groups.
		/// </summary>
		private IDictionary<ISegment3D, IList<double>> CreateRelPositions(IList<IMember2D> mems)
		{
			IDictionary<ISegment3D, IList<double>> relPositions = new Dictionary<ISegment3D, IList<double>>();
			foreach (IMember2D mem in mems)
			{
				foreach (IElement2D element in mem.Elements2D)
				{
					IRegion3D geometricRegion = element.GeometricRegion;
					foreach (ISegment3D segment in geometricRegion.Outline.Segments)
					{
						if (!relPositions.ContainsKey(segment))
						{
							IList<double> initialRelativePositions = GetInitialRelativePositions();
							relPositions.Add(segment, initialRelativePositions);
						}
					}
					foreach (IPolyLine3D opening in geometricRegion.Openings)
					{
						foreach (ISegment3D segment2 in opening.Segments)
						{
							if (!relPositions.ContainsKey(segment2))
							{
								IList<double> initialRelativePositions2 = GetInitialRelativePositions();
								relPositions.Add(segment2, initialRelativePositions2);
							}
						}
					}
					foreach (IPolyLine3D innerLine in element.InnerLines)
					{
						foreach (ISegment3D segment3 in innerLine.Segments)
						{
							if (!relPositions.ContainsKey(segment3))
							{
								IList<double> initialRelativePositions3 = GetInitialRelativePositions();
								relPositions.Add(segment3, initialRelativePositions3);
							}
						}
					}
				}
			}
			return relPositions;
		}

		/// <summary>
		/// Each valid, non-negative plate becomes a member whose id and element id are its
		/// UniqueId. The region's LCS is taken from the plate LCS. The size comes from the
		/// outline's 2D bounds, then is capped by slotted holes. When itemPlates is given, every
		/// plate forms a one-member group keyed by its UniqueId.
		/// </summary>
		public IDictionary<IMember2D, double> GetPlateRegions(IConnectionModel connectionModel, IDictionary<int, IWeld> areaWelds, IDictionary<int, IList<IMember2D>> itemPlates)
		{
			IDictionary<IMember2D, double> plateSizes = new Dictionary<IMember2D, double>();
			foreach (KeyValuePair<int, IConnectionPart> part in connectionModel.Parts)
			{
				int uniqueId = part.Value.UniqueId;
				IPlate plate = part.Value as IPlate;
				if (plate != null && plate.IsValidForAnalysis && !plate.IsNegative())
				{
					Member2D member2D = new Member2D();
					member2D.Id = uniqueId;
					member2D.Name = plate.Name;
					Element2D element2D = new Element2D();
					element2D.Id = uniqueId;
					element2D.Thickness = plate.Thickness;
					element2D.GeometricRegion = plate.Geometry;
					element2D.Material = plate.Material;
					Matrix44 matrix = plate.LCS as Matrix44;
					(element2D.GeometricRegion as Region3D).LCS = new CoordSystemByVector(matrix.AxisX, matrix.AxisY, matrix.AxisZ);
					member2D.Elements2D.Add(element2D);
					double numEdgeElements = meshSetup.NumEdgeElementPlate;
					if (plate.PartType == ConnectionPartType.Arc)
					{
						// Halving the divisor doubles the size. A 200 by 100 outline with 8 edge
						// elements gives 25, and as an arc it gives 50, before the min/max clamps.
						numEdgeElements = meshSetup.NumEdgeElementPlate * 0.5;
					}
					CI.Geometry3D.IPolyLine3D iPolyLine = new CI.Geometry3D.PolyLine3D(plate.Geometry.Outline);
					IPolyLine2D iPolyLine2D = GeomOperation.ConvertTo2D(matrix, iPolyLine);
					double sizeFromBB = GetSizeFromBB(iPolyLine2D.Bounds.Height, iPolyLine2D.Bounds.Width, numEdgeElements, onePlateBeam: false);
					sizeFromBB = AddSlottedInfluence(sizeFromBB, plate, connectionModel);
					plateSizes.Add(member2D, sizeFromBB);
					// platesElemSize keeps the first size stored for a plate id.
					if (!platesElemSize.ContainsKey(part.Value.UniqueId))
					{
						platesElemSize.Add(part.Value.UniqueId, sizeFromBB);
					}
					IList<IPolyLine3D> innerLines = new List<IPolyLine3D>();
					if (GetInnerLinesParts(plate, areaWelds, innerLines))
					{
						element2D.InnerLines = innerLines;
					}
					if (itemPlates != null)
					{
						IList<IMember2D> plateGroup = new List<IMember2D>(1);
						plateGroup.Add(member2D);
						itemPlates.Add(uniqueId, plateGroup);
					}
				}
			}
			return plateSizes;
		}

		/// <summary>
		/// Only the first grid whose first connected part is this plate is examined. The method
		/// returns 0.666 times the diameter times the slot factor of the first fastener with a
		/// factor above 1 whose value is below size. With diameter 0.02 and factor 1.5 this gives
		/// 0.01998, which replaces a size of 0.025.
		/// </summary>
		private double AddSlottedInfluence(double size, IPlate plate, IConnectionModel connectionModel)
		{
			foreach (KeyValuePair<int, IFastenerGrid> connectorGrid in connectionModel.ConnectorGrids)
			{
				if (connectorGrid.Value != null)
				{
					IFastenerGrid value = connectorGrid.Value;
					if (!value.ConnectedParts.Any() || !(value.ConnectedParts[0].Plate == plate))
					{
						continue;
					}
					foreach (IConnector fastener in value.Fasteners)
					{
						double maxSlottedHoleSizeFactor = fastener.GetMaxSlottedHoleSizeFactor();
						if (maxSlottedHoleSizeFactor > 1.0)
						{
							double adjustedSlottedSize = 0.666 * fastener.Properties.Diameter * maxSlottedHoleSizeFactor;
							if (adjustedSlottedSize < size)
							{
								return adjustedSlottedSize;
							}
						}
					}
					return size;
				}
			}
			return size;
		}

		/// <summary>
		/// Uses only linearly placed welds whose second connected part is this plate. It takes
		/// Line2, or a one-segment polyline of the related plate edge when one is set, and keeps it
		/// when it overlaps the plate region.
		/// </summary>
		private bool GetInnerLinesParts(IPlate plate, IDictionary<int, IWeld> innerWelds, IList<IPolyLine3D> innerLines)
		{
			foreach (KeyValuePair<int, IWeld> innerWeld in innerWelds)
			{
				if (innerWeld.Value.Placement != WeldLinePlacemet.LinearPlacement)
				{
					continue;
				}
				IPlate iPlate = innerWeld.Value.ConnectedParts[1] as IPlate;
				if (iPlate != null && plate != null && iPlate.UniqueId == plate.UniqueId)
				{
					IRegion3D region = plate.Geometry;
					IPolyLine3D iPolyLine3D = innerWeld.Value.Geometry.Line2;
					if (innerWeld.Value.Geometry.RelatedPltEdge != null)
					{
						iPolyLine3D = new PolyLine3D();
						iPolyLine3D.Add(innerWeld.Value.Geometry.RelatedPltEdge);
					}
					ICollection<IPolyLine3D> collection = new List<IPolyLine3D>();
					if (GeomOperation.Intersect(region, iPolyLine3D, collection) == IntersectionResults.Overlap)
					{
						innerLines.Add(iPolyLine3D);
					}
				}
			}
			return innerLines.Count > 0;
		}

		/// <summary>
		/// Divides the larger side, or h for a one-plate beam, by divide. For slender boxes with
		/// aspect above 5, the size drops to a third of the smaller side when the test holds. With
		/// h 0.3, w 0.05 and divide 10, the size is 0.03, and 0.03 &lt; 3*0.05/0.03 = 5, so it
		/// becomes 0.0167. MaxSize is applied last, so it wins over MinSize.
		/// </summary>
		private double GetSizeFromBB(double h, double w, double divide, bool onePlateBeam)
		{
			double largerSide = (h > w) ? h : w;
			if (onePlateBeam)
			{
				largerSide = h;
			}
			double size = largerSide / divide;
			double smallerSide = (h < w) ? h : w;
			if (largerSide / smallerSide > 5.0 && size < 3.0 * smallerSide / size)
			{
				size = smallerSide / 3.0;
			}
			if (size < meshSetup.MinSize)
			{
				size = meshSetup.MinSize;
			}
			if (size > meshSetup.MaxSize)
			{
				size = meshSetup.MaxSize;
			}
			return size;
		}

		/// <summary>
		/// Skips timber sections, bolt assemblies, invalid beams and rods. One size is computed per
		/// beam, and every plate of the beam is added with that size and grouped under the beam
		/// key.
		/// </summary>
		public IDictionary<IMember2D, double> GetBeamRegions(IDictionary<int, IConnectedBeam> beams, IDictionary<int, IWeld> areaWelds, IDictionary<int, IList<IMember2D>> beamPlates)
		{
			IDictionary<IMember2D, double> beamSizes = new Dictionary<IMember2D, double>();
			double maxRhsSize = RhsMaxSize(beams);
			foreach (KeyValuePair<int, IConnectedBeam> beam in beams)
			{
				if (beam.Value.IsTimberSection() || beam.Value.BeamType == BeamType.Bolt_assembly || !beam.Value.IsValidForAnalysis || beam.Value.IsRod())
				{
					continue;
				}
				double divide = meshSetup.NumEdgeElement;
				if (beam.Value.IsHollowSection())
				{
					divide = meshSetup.NumEdgeElementRhs;
					double sectionSize = BoundsMaxVal(beam.Value.CrossSection);
					if (sectionSize > 0.001 && maxRhsSize > 0.001)
					{
						// Smaller hollow sections get a proportionally smaller divisor. A divisor
						// of 16 with a 0.1 section and a 0.2 largest section becomes 8.
						divide *= sectionSize / maxRhsSize;
					}
				}
				ICircumscribedBox boundingBoxInLcs = beam.Value.BoundingBoxInLcs;
				double height = 0.0;
				double width = 0.0;
				bool onePlateBeam = false;
				// With several plates the beam's LCS box is used. A single plate uses its own box
				// width and length, and only that width is divided.
				if (beam.Value.Plates.Count() > 1)
				{
					height = boundingBoxInLcs.Height;
					width = boundingBoxInLcs.Width;
				}
				else if (beam.Value.Plates.Count() == 1)
				{
					KeyValuePair<int, IPlate> keyValuePair = beam.Value.Plates.FirstOrDefault();
					BoundingBox3D boundingBox = keyValuePair.Value.GetBoundingBox();
					height = boundingBox.Width;
					width = boundingBox.Length;
					onePlateBeam = true;
				}
				double sizeFromBB = GetSizeFromBB(height, width, divide, onePlateBeam);
				// Tubes ignore the box-based size and use the narrower side of the first plate
				// outline, clamped to MinSizeOfChs and MaxSize.
				if (beam.Value.IsTube() && beam.Value.Plates.Any())
				{
					IPlate arcPlate = beam.Value.Plates.Values.FirstOrDefault();
					sizeFromBB = GetPlateWidth(arcPlate);
					if (sizeFromBB < meshSetup.MinSizeOfChs)
					{
						sizeFromBB = meshSetup.MinSizeOfChs;
					}
					if (sizeFromBB > meshSetup.MaxSize)
					{
						sizeFromBB = meshSetup.MaxSize;
					}
				}
				IList<IMember2D> beamPlateMembers = new List<IMember2D>();
				if (beamPlates != null)
				{
					beamPlates.Add(beam.Key, beamPlateMembers);
				}
				foreach (KeyValuePair<int, IPlate> plate in beam.Value.Plates)
				{
					AddOnePlateOfBeam(beamSizes, beam.Value, sizeFromBB, beamPlateMembers, plate.Value, areaWelds);
				}
			}
			return beamSizes;
		}

		/// <summary>
		/// Returns the largest section bound among hollow beams that pass the analysis filters, or
		/// 0 when there is none, which turns off the scaling in GetBeamRegions.
		/// </summary>
		private double RhsMaxSize(IDictionary<int, IConnectedBeam> beams)
		{
			double maxSize = 0.0;
			foreach (KeyValuePair<int, IConnectedBeam> beam in beams)
			{
				if (!beam.Value.IsTimberSection() && beam.Value.BeamType != BeamType.Bolt_assembly && beam.Value.IsValidForAnalysis && beam.Value.IsHollowSection())
				{
					double sectionSize = BoundsMaxVal(beam.Value.CrossSection);
					maxSize = Math.Max(maxSize, sectionSize);
				}
			}
			return maxSize;
		}

		/// <summary>
		/// A null section yields 0, which also skips the divisor scaling.
		/// </summary>
		private double BoundsMaxVal(ICrossSection css)
		{
			if (css != null)
			{
				return Math.Max(css.Bounds.Width, css.Bounds.Height);
			}
			return 0.0;
		}

		/// <summary>
		/// Returns the narrower extent of the outline measured in the plate's own plane.
		/// </summary>
		private double GetPlateWidth(IPlate arcPlate)
		{
			IPolyLine2D iPolyLine2D = GeomOperation.ConvertTo2D(arcPlate.LCS, arcPlate.Geometry.Outline);
			return Math.Min(iPolyLine2D.Bounds.Height, iPolyLine2D.Bounds.Width);
		}

		/// <summary>
		/// Builds one member for a beam plate, named after the beam and the plate's part type.
		/// Inner lines from the beam's internal welds come first, then matching area-weld lines are
		/// appended. A capacity material stored for the plate id replaces the plate material.
		/// </summary>
		private void AddOnePlateOfBeam(IDictionary<IMember2D, double> regs, IConnectedBeam beam, double size, IList<IMember2D> plates, IPlate plate, IDictionary<int, IWeld> areaWelds)
		{
			Member2D member2D = new Member2D();
			member2D.Name = beam.Name + "-" + ConnectedBeamTools.GetPartTypeNameWithSequence(plate);
			plates.Add(member2D);
			member2D.Id = plate.UniqueId;
			Element2D element2D = new Element2D();
			element2D.Id = plate.UniqueId;
			element2D.Thickness = plate.Thickness;
			element2D.GeometricRegion = plate.Geometry;
			IList<IPolyLine3D> innerLines = new List<IPolyLine3D>();
			if (GetInnerLines(plate, beam.InternalWelds, innerLines))
			{
				element2D.InnerLines = innerLines;
			}
			List<IPolyLine3D> partInnerLines = new List<IPolyLine3D>();
			if (GetInnerLinesParts(plate, areaWelds, partInnerLines))
			{
				foreach (IPolyLine3D innerLine in partInnerLines)
				{
					element2D.InnerLines.Add(innerLine);
				}
			}
			element2D.Material = plate.Material;
			if (listCapacityMat != null && listCapacityMat.TryGetValue(plate.UniqueId, out var capacityMaterial))
			{
				element2D.Material = capacityMaterial.Item1;
			}
			IMatrix44 matrix = plate.LCS;
			(element2D.GeometricRegion as Region3D).LCS = new CoordSystemByVector(matrix.AxisX, matrix.AxisY, matrix.AxisZ);
			member2D.Elements2D.Add(element2D);
			regs.Add(member2D, size);
			if (!platesElemSize.ContainsKey(plate.UniqueId))
			{
				platesElemSize.Add(plate.UniqueId, size);
			}
		}
	}
}
