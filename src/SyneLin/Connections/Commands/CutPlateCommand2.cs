/*
 * Cuts one plate with another plate, with a connected beam or with a work plane, and trims the
 * cutting plate's region to the chosen side. ExecuteCommand checks the parameter, adds box cuts to
 * the beams involved, then picks a route from the kind of target. A beam target goes through a
 * temporary box beam made of thin wall plates: the walls split the plate, and the pieces left
 * outside the box are ranked by area. A plate or work plane target goes through a strip-shaped
 * clip box built along the line where the cutting plate meets the target plane. Both routes
 * replace the cutting plate's region in place and may end with CutPartially on temporary one-plate
 * beams.
 */
using CI;
using CI.Geometry2D;
using CI.Geometry3D;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Helpers;
using SyneLin.Connections.Model;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows;
using Vector = System.Windows.Vector;
using Vector3D = CI.Geometry3D.Vector3D;
using Point3D = CI.Geometry3D.Point3D;
using Point = System.Windows.Point;
using PointContainmentResult = CI.Geometry2D.PointContainmentResult;
using WM = System.Windows.Media.Media3D;


namespace SyneLin.Connections.Commands
{
	#region CutPlateCommand2

	[Guid("AF234DBE-1FF0-492E-9B21-383C385A0567")]
	public class CutPlateCommand2 : ConnectionCommandBase
	{
		public CutPlateCommand2()
		{
		}

		/// <summary>
		/// Always returns null; the work is done by changing the cutting plate and beams in place.
		/// Throws when the parameter has the wrong type, when the cutting object is not an existing
		/// plate, when no plate, beam or work plane target exists, or when both objects are the
		/// same plate.
		/// </summary>
		public override object ExecuteCommand(IScriptExecutionContext context, object param, IConnectionModel model)
		{
			ICutPlateParam2 cutPlateParam = param as ICutPlateParam2;
			if (cutPlateParam == null)
			{
				throw new ApplicationException(ConnectionsCommandsResources.InvalidParameter);
			}
			IPlate cuttingPlate = cutPlateParam.CuttingObject as IPlate;
			IConnectedBeam cuttingConnectedBeam = cuttingPlate?.ParentConnectedBeam;
			IPlate targetPlate = cutPlateParam.TargetObject as IPlate;
			IConnectedBeam targetConnectedBeam = cutPlateParam.TargetObject as IConnectedBeam;
			IWorkPlane targetWorkplane = cutPlateParam.TargetObject as IWorkPlane;

			//
			// Cutting Plate
			//
			if (!TemplatesTools.Exist(cuttingPlate))
			{
				throw new Exception(ConnectionsCommandsResources.CuttingGeometryNotValid);
			}
			//
			// Target plate
			//
			if (!TemplatesTools.Exist(targetPlate))
			{
				if (!TemplatesTools.Exist(targetConnectedBeam))
				{
					if (!TemplatesTools.Exist(targetWorkplane))
					{
						throw new Exception(ConnectionsCommandsResources.TargetGeometryNotSpecified);
					}
				}
			}

			// Box cuts are added to each existing beam involved (the cutting plate's parent, a
			// beam target and the target plate's parent) before any plate geometry changes.
			if (TemplatesTools.Exist(cuttingConnectedBeam))
			{
				ConnectedBeamTools.AddCutByBoxes(cuttingConnectedBeam);
			}
			if (TemplatesTools.Exist(targetConnectedBeam))
			{
				ConnectedBeamTools.AddCutByBoxes(targetConnectedBeam);
			}
			IConnectedBeam thirdBeam = targetPlate?.ParentConnectedBeam;
			if (thirdBeam != null)
			{
				ConnectedBeamTools.AddCutByBoxes(thirdBeam);
			}

			int? cuttingPlateId = cuttingPlate?.Id;
			int? targetPlateId = targetPlate?.Id;

			// With a beam or work plane target, targetPlateId is null, so this check matters only
			// for plate targets.
			if (cuttingPlateId == targetPlateId)
			{
				throw new Exception("Cutting plate cannot be the same as the target plate.");
			}

			// A beam target takes priority over a plate target, and the work plane is the
			// fallback: a beam gives Level1, a plate gives Level0, otherwise Level2. The
			// validation above guarantees that the work plane exists in Level2.
			StateLevel whichCollisionHandling =
				TemplatesTools.Exist(targetConnectedBeam) ?
				StateLevel.Level1 :
				TemplatesTools.Exist(targetPlate) ?
				StateLevel.Level0 :
				StateLevel.Level2;

			switch (whichCollisionHandling)
			{
				// For beam and plate targets only the NotGiven and Surface cut methods do
				// anything; any other value leaves the geometry untouched here.
				case StateLevel.Level1:
					CutMethod cutMethodBeams = cutPlateParam.CutMethod;
					if (cutMethodBeams == CutMethod.NotGiven)
					{
						// NotGiven trims the plate against a box around the target beam's
						// cross-section and then passes it with the target beam to CutPartially.
						PlatePlateCommand2MatchingBoltsPos(context, model, cutPlateParam, cuttingPlate, targetConnectedBeam, cutPlateParam.PlateGapHorizontal);
						CutCommand.CutBeamWithPlate(model, cuttingConnectedBeam);
					}
					else if (cutMethodBeams == CutMethod.Surface)
					{
						var target = new IPlate[] { cuttingPlate };
						CutCommand.CutPlatesWithBeam(model, context, cuttingConnectedBeam, target, targetConnectedBeam, cutPlateParam.PlateGapHorizontal, cutPlateParam.PlateGapVertical,
							cutPlateParam.PlateGapVertical, cutPlateParam.CutMethod, 2e-6, cutPlateParam.BeamSide);
						CutCommand.CutBeamWithPlate(model, cuttingConnectedBeam);
					}
					break;

				case StateLevel.Level0:
					// PlateSurface keeps a reference to the target plate, which PlatePlateCommand2
					// recovers through GetPlate to size the clip box by that plate's thickness.
					Plane3D targetPlane = targetPlate.Plane;
					PlateSurface targetPlateSurface = new PlateSurface(targetPlate, targetPlane.PointOnPlane, targetPlane.NormalVector);
					CutMethod cutMethodPlates = cutPlateParam.CutMethod;
					if (cutMethodPlates == CutMethod.NotGiven)
					{
						// true intersects the cutting outline with the infinite target plane and
						// lengthens the cut line; false (Surface) intersects only with the target
						// plate's outline.
						PlatePlateCommand2(model, context, cutPlateParam, cuttingPlate, targetPlateSurface, true);
						CutCommand.CutBeamWithPlate(model, cuttingConnectedBeam);
					}
					else if (cutMethodPlates == CutMethod.Surface)
					{
						PlatePlateCommand2(model, context, cutPlateParam, cuttingPlate, targetPlateSurface, false);
						CutCommand.CutBeamWithPlate(model, cuttingConnectedBeam);
					}
					break;

				// A work plane carries no plate, so PlatePlateCommand2 takes its one-sided clip
				// box route and skips the final partial cut; CutMethod is ignored here.
				case StateLevel.Level2:
					Plane3D workplanePlane = targetWorkplane.GetPlane();
					PlatePlateCommand2(model, context, cutPlateParam, cuttingPlate, workplanePlane, true);
					break;
			}

			return null;
		}


		/// <summary>
		/// Builds a temporary box beam around the target beam. In the beam's LCS the box runs from
		/// x = -10 to x = 10 and spans the Y and Z extents of the circumscribed box. Example: Y
		/// from -0.1 to 0.1 and Z from 0 to 0.3 give a centre at local (0, 0, 0.15), which is moved
		/// to global coordinates and used as the origin of a copy of the beam LCS. The cutting
		/// plate is trimmed against this box, then wrapped in a one-plate beam and passed with the
		/// target beam to CutPartially.
		/// </summary>
		private static void PlatePlateCommand2MatchingBoltsPos(IScriptExecutionContext context, IConnectionModel model,
			ICutPlateParam2 param, IPlate cuttingPlate, IConnectedBeam targetConnectedBeam,
			double plateGap)
		{
			ICircumscribedBox box = targetConnectedBeam.CircumscribedBox;
			int halfLength = 10;
			Point3D boxStart = new Point3D(-10, box.MinPoint.Y, box.MinPoint.Z);
			Vector3D halfDiagonal = GeomOperation.Subtract(new Point3D(halfLength, box.MaxPoint.Y, box.MaxPoint.Z), boxStart);
			halfDiagonal = GeomOperation.Multiply(halfDiagonal, 0.5);
			IPoint3D boxCenter = GeomOperation.Add(boxStart, halfDiagonal);
			boxCenter = targetConnectedBeam.LCS.TransformToGCS(boxCenter);

			Matrix44 boxLcs = new Matrix44(targetConnectedBeam.LCS);
			boxLcs.Origin = boxCenter;

			double boxWidth = box.Width;
			// The outline lies in the box LCS XY plane and is 20 long by the box width. The box
			// height becomes the plate thickness, so outline and thickness together fill the box.
			IPoint3D corner1 = new Point3D(-halfLength, -boxWidth / 2d, 0d);
			IPoint3D corner2 = new Point3D(halfLength, -boxWidth / 2d, 0d);
			IPoint3D corner3 = new Point3D(halfLength, boxWidth / 2d, 0d);
			IPoint3D corner4 = new Point3D(-halfLength, boxWidth / 2d, 0d);
			corner1 = boxLcs.TransformToGCS(corner1);
			corner2 = boxLcs.TransformToGCS(corner2);
			corner3 = boxLcs.TransformToGCS(corner3);
			corner4 = boxLcs.TransformToGCS(corner4);

			LineSegment3D edge1 = new LineSegment3D(corner1, corner2);
			LineSegment3D edge2 = new LineSegment3D(corner2, corner3);
			LineSegment3D edge3 = new LineSegment3D(corner3, corner4);
			LineSegment3D edge4 = new LineSegment3D(corner4, corner1);
			PolyLine3D boxOutline = new PolyLine3D(new ISegment3D[] { edge1, edge2, edge3, edge4 });

			Region3D boxRegion = new Region3D
			{
				Outline = boxOutline,
				CoordinateSystem = new CoordSystemByVector
				{
					AxisX = boxLcs.AxisX,
					AxisY = boxLcs.AxisY,
					AxisZ = boxLcs.AxisZ,
				},
			};

			Plate boxPlate = new Plate
			{
				LCS = boxLcs,
				Thickness = box.Height,
				PartType = ConnectionPartType.Auxiliary,
				Material = targetConnectedBeam.Plates?.Values.FirstOrDefault()?.Material,
			};
			boxPlate.Region = boxRegion;

			IConnectedBeam boxBeam = new ConnectedBeam(null)
			{
				ParentConnectionModel = targetConnectedBeam.ParentConnectionModel,
				LCS = boxLcs,
				CrossSection = targetConnectedBeam.CrossSection,
				Name = "HelperBeam",
			};
			// The helper beam keeps the target beam's circumscribed box, not one derived from the
			// 20-long box.
			boxBeam.CircumscribedBox = targetConnectedBeam.CircumscribedBox;
			boxBeam.Plates = new Dictionary<int, IPlate> { { 1, boxPlate } };

			TrimPlateByBeamBox(param, cuttingPlate, boxBeam, plateGap);

			ClipperController clipper = new ClipperController(5d, 1e8, false);
			ConnectedBeam cuttingBeam = new ConnectedBeam(null)
			{
				LCS = cuttingPlate.LCS,
				Plates = new Dictionary<int, IPlate> { { 1, cuttingPlate } },
			};

			CutPartially(model, context, cuttingBeam, targetConnectedBeam, param.PlateGapVertical, param.PlateGapVertical, clipper, null);
		}

		/// <summary>
		/// Replaces the cutting plate's region with one piece of it lying outside the box. The box
		/// is rebuilt as thin walls 0.001 thick and the plate is split by every wall. Pieces whose
		/// vertices all lie strictly inside the box are dropped. If one piece remains it is taken
		/// as is; if several remain, UpperSide takes the largest area and any other side the
		/// smallest. With no piece left outside, the region stays unchanged.
		/// </summary>
		private static void TrimPlateByBeamBox(ICutPlateParam2 param, IPlate cuttingPlate, IConnectedBeam boxBeam, double plateGap)
		{
			IPlate boxPlate = boxBeam.Plates.Values.First();
			double sidePlateThickness = 0.001;
			// Offsetting the box outline by minus half the wall thickness (-0.0005) puts the side
			// walls' mid-planes half a wall inside the box faces, in the same way as the top and
			// bottom walls below.
			double offset = -sidePlateThickness * 0.5;

			IPolyLine2D boxOutline2D = boxPlate.Region.Outline.ConvertToPolyLine2D(boxPlate.LCS);
			IPolyLine2D shrunkOutline = new ClipperController(5d, 1e8, false)
				.Offset(boxOutline2D, offset, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0d, false, 5d)
				.FirstOrDefault();
			// The small buffer and conversion give a 3D region in box-local coordinates, which is
			// then moved to global coordinates to match the rest of the plate geometry.
			IRegion3D shrunkRegion = new Region2D(shrunkOutline).Buffer(1e-5).Convert3D();
			GeomOperation.TransformToGCS(boxPlate.LCS, shrunkRegion);

			Plate innerPlate = boxPlate.Clone();
			innerPlate.Region = shrunkRegion;

			WM.Vector3D upperShift = boxPlate.Plane.NormalVector;
			WM.Vector3D lowerShift = boxPlate.Plane.NormalVector;
			// upperShift and lowerShift become unit normals scaled to plus and minus half the box
			// thickness, reaching the box's top and bottom faces.
			double halfThickness = boxPlate.Thickness * 0.5;
			upperShift.Normalize();
			lowerShift.Normalize();
			upperShift = upperShift * halfThickness;
			lowerShift = lowerShift * -halfThickness;

			var boxPlates = new Dictionary<int, IPlate>();
			int plateIndex = 1;
			var sideNames = new Dictionary<int, string>
			{
				{ 1, "Side1" },
				{ 2, "Side2" },
				{ 3, "Side3" },
				{ 4, "Side4" },
			};

			// Each edge of the shrunk outline becomes a side wall: a rectangle from the edge
			// raised to the top face down to the edge lowered to the bottom face. Its LCS is built
			// from the rectangle's first two edges.
			foreach (ISegment3D segment in innerPlate.Region.Outline.Segments)
			{
				IPoint3D start = segment.StartPoint;
				IPoint3D end = segment.EndPoint;
				IPoint3D upperStart = new Point3D(start.X, start.Y, start.Z);
				IPoint3D upperEnd = new Point3D(end.X, end.Y, end.Z);
				IPoint3D lowerStart = new Point3D(start.X, start.Y, start.Z);
				IPoint3D lowerEnd = new Point3D(end.X, end.Y, end.Z);
				GeomOperation.Add(upperStart, ref upperShift);
				GeomOperation.Add(upperEnd, ref upperShift);
				GeomOperation.Add(lowerStart, ref lowerShift);
				GeomOperation.Add(lowerEnd, ref lowerShift);

				LineSegment3D sideEdge1 = new LineSegment3D { StartPoint = upperStart, EndPoint = upperEnd };
				LineSegment3D sideEdge2 = new LineSegment3D { StartPoint = upperEnd, EndPoint = lowerEnd };
				LineSegment3D sideEdge3 = new LineSegment3D { StartPoint = lowerEnd, EndPoint = lowerStart };
				LineSegment3D sideEdge4 = new LineSegment3D { StartPoint = lowerStart, EndPoint = upperStart };
				PolyLine3D sideOutline = new PolyLine3D(new List<ISegment3D> { sideEdge1, sideEdge2, sideEdge3, sideEdge4 });

				Plate sidePlate = innerPlate.Clone();
				sidePlate.Thickness = sidePlateThickness;

				WM.Vector3D axisX = GeomOperation.GetDirection(sideEdge1);
				axisX.Normalize();
				WM.Vector3D axisY = GeomOperation.GetDirection(sideEdge2);
				axisY.Normalize();
				WM.Vector3D axisZ = WM.Vector3D.CrossProduct(axisX, axisY);
				axisZ.Normalize();

				Matrix44 sideLcs = new Matrix44
				{
					Origin = upperStart,
					AxisX = axisX.ConvertToVector3D(),
					AxisY = axisY.ConvertToVector3D(),
					AxisZ = axisZ.ConvertToVector3D(),
				};
				CoordSystemByVector sideCoordSystem = new CoordSystemByVector
				{
					AxisX = axisX.ConvertToVector3D(),
					AxisY = axisY.ConvertToVector3D(),
					AxisZ = axisZ.ConvertToVector3D(),
				};
				Region3D sideRegion = new Region3D
				{
					Outline = sideOutline,
					CoordinateSystem = sideCoordSystem,
				};

				sidePlate.Region = sideRegion;
				sidePlate.LCS = sideLcs;
				// Only the first four walls get names; an outline with more edges yields extra
				// unnamed walls.
				if (sideNames.TryGetValue(plateIndex, out string sideName))
				{
					sidePlate.Name = sideName;
				}
				boxPlates.Add(plateIndex, sidePlate);
				plateIndex++;
			}

			// Top and bottom walls use the unshrunk outline, moved by half the box thickness less
			// half a wall, so their outer faces lie on the box faces.
			IPolyLine3D boxOutline3D = boxPlate.Region.Outline;
			PolyLine3D topOutline = new PolyLine3D(boxOutline3D);
			upperShift = boxPlate.Plane.NormalVector;
			lowerShift = boxPlate.Plane.NormalVector;
			upperShift.Normalize();
			lowerShift.Normalize();
			upperShift = upperShift * (halfThickness - sidePlateThickness * 0.5);
			lowerShift = lowerShift * (-halfThickness + sidePlateThickness * 0.5);

			GeomOperation.Move(topOutline, upperShift);
			CoordSystemByVector topCoordSystem = new CoordSystemByVector
			{
				AxisX = innerPlate.LCS.AxisX,
				AxisY = innerPlate.LCS.AxisY,
				AxisZ = innerPlate.LCS.AxisZ,
			};
			Region3D topRegion = new Region3D
			{
				Outline = topOutline,
				CoordinateSystem = topCoordSystem,
			};
			Plate topPlate = innerPlate.Clone();
			topPlate.Region = topRegion;
			topPlate.Thickness = sidePlateThickness;
			topPlate.LCS.Origin = topOutline.Segments[0].StartPoint;
			topPlate.Name = "Top";
			// plateIndex is one past the last side wall here, so for a four-edge outline the top
			// gets key 5 and the bottom key 6.
			boxPlates.Add(plateIndex, topPlate);

			PolyLine3D bottomOutline = new PolyLine3D(boxOutline3D);
			GeomOperation.Move(bottomOutline, lowerShift);
			CoordSystemByVector bottomCoordSystem = new CoordSystemByVector
			{
				AxisX = innerPlate.LCS.AxisX,
				AxisY = innerPlate.LCS.AxisY,
				AxisZ = innerPlate.LCS.AxisZ,
			};
			Region3D bottomRegion = new Region3D
			{
				Outline = bottomOutline,
				CoordinateSystem = bottomCoordSystem,
			};
			Plate bottomPlate = innerPlate.Clone();
			bottomPlate.Region = bottomRegion;
			bottomPlate.Thickness = sidePlateThickness;
			bottomPlate.LCS.Origin = bottomOutline.Segments[0].StartPoint;
			bottomPlate.Name = "Bottom";
			boxPlates.Add(++plateIndex, bottomPlate);

			IConnectedBeam trimmedBeam = new ConnectedBeam(null)
			{
				ParentConnectionModel = boxBeam.ParentConnectionModel,
				LCS = boxBeam.LCS,
				CrossSection = boxBeam.CrossSection,
				Name = "TrimBeam",
			};
			trimmedBeam.Plates = boxPlates;
			trimmedBeam.CircumscribedBox = boxBeam.CircumscribedBox;

			ClipperController clipper = new ClipperController(5d, 1e8, false)
			{
				AddClipType = false,
			};
			IList<IPlate> cutPlates = new List<IPlate>();
			// Every piece produced by splitting the cutting plate against all the walls ends up in
			// cutPlates.
			CutPlateRecursively(trimmedBeam, plateGap, clipper, cuttingPlate, ref cutPlates);

			var plateAreas = new Dictionary<IPlate, double>();
			foreach (IPlate cutPlate in cutPlates)
			{
				// Areas are measured in the cutting plate's LCS, where all pieces lie in one
				// plane.
				IPolygon2D polygon = cutPlate.Region.Outline.ConvertToPolygon2D(cuttingPlate.LCS, 10);
				double area = polygon.GetArea();
				plateAreas.Add(cutPlate, area);
			}

			// The local bounding box of all wall vertices in the helper beam LCS, seeded with the
			// local origin, stands for the box volume in the inside test.
			BoundingBox3D localBox = new BoundingBox3D();
			localBox.Add(new Point3D());
			foreach (IPlate boxSidePlate in trimmedBeam.Plates.Values)
			{
				foreach (ISegment3D segment in boxSidePlate.Region.Outline.Segments)
				{
					IPoint3D localStart = trimmedBeam.LCS.TransformToLCS(segment.StartPoint);
					IPoint3D localEnd = trimmedBeam.LCS.TransformToLCS(segment.EndPoint);
					localBox.Add(localStart);
					localBox.Add(localEnd);
				}
			}

			List<IPlate> insidePlates = new List<IPlate>();
			foreach (IPlate cutPlate in cutPlates)
			{
				// A piece counts as inside only when each of its distinct vertices is strictly
				// inside, so a vertex on the boundary keeps the piece a candidate.
				bool isInside = cutPlate.Region.Outline.Segments
					.SelectMany(segment => new IPoint3D[] { segment.StartPoint, segment.EndPoint })
					.Distinct()
					.Select(point => trimmedBeam.LCS.TransformToLCS(point))
					.All(point => localBox.Contains(point) == PointContainmentResult.Inside);
				if (isInside)
				{
					insidePlates.Add(cutPlate);
				}
			}

			// Pieces are matched by reference, so the plateAreas keys and platesToCut refer to the
			// same objects.
			List<IPlate> platesToCut = cutPlates.Except(insidePlates).ToList();
			IEnumerable<KeyValuePair<IPlate, double>> candidates = plateAreas.Where(pair => platesToCut.Contains(pair.Key));
			int count = platesToCut.Count;
			if (count > 0)
			{
				if (count == 1)
				{
					cuttingPlate.Region = platesToCut[0].Region;
					return;
				}

				// Comparisons use strict inequality with a 1e-10 tolerance, so on equal areas the
				// first candidate wins. Both picks start as the cutting plate itself.
				double maxValue = double.MinValue;
				double minValue = double.MaxValue;
				IPlate maxPlate = cuttingPlate;
				IPlate minPlate = cuttingPlate;
				foreach (KeyValuePair<IPlate, double> candidate in candidates)
				{
					double value = candidate.Value;
					if (MyMath.IsBigger(value, maxValue, 1e-10))
					{
						maxValue = value;
						maxPlate = candidate.Key;
					}
					if (MyMath.IsSmaller(value, minValue, 1e-10))
					{
						minValue = value;
						minPlate = candidate.Key;
					}
				}

				if (param.BeamSide == PlateSideCode.UpperSide)
				{
					cuttingPlate.Region = maxPlate.Region;
					return;
				}
				cuttingPlate.Region = minPlate.Region;
			}
		}

		/// <summary>
		/// Splits the plate against one strip per plate of the beam and appends the pieces to
		/// cutPlates. The strips are applied one after another to a clone. The first region of each
		/// clip result replaces the clone's region, and any further regions become new plates that
		/// are split again recursively against all strips. Plates that do not exist add nothing,
		/// and a strip that yields no region leaves the clone unchanged.
		/// </summary>
		private static void CutPlateRecursively(IConnectedBeam beam, double plateGap, ClipperController clipper, IPlate plate, ref IList<IPlate> cutPlates)
		{
			if (!TemplatesTools.Exist(plate))
			{
				return;
			}

			IPlate clippedPlate = plate.Clone();
			IList<IPlate> remainingPlates = new List<IPlate>();
			List<IPolygon2D> clipPoly = new List<IPolygon2D>();
			List<IPlate> boltedPlates = beam.Plates.Values.ToList();

			for (int i = 0; i < boltedPlates.Count; i++)
			{
				IPlate boltedPlate = boltedPlates[i];
				// Strips are computed from the original plate; the clone and the pieces share its
				// plane, so the same strips fit them.
				IPolygon2D clip = GetIntersectionRegionBetweenPlates(plate, boltedPlate, plateGap);

				if (TemplatesTools.Exist(clip))
				{
					clipPoly.Add(clip);
				}
			}

			foreach (var polygon2D in clipPoly)
			{
				// The clone's current region is read again on each pass, so each strip cuts what
				// the earlier strips left.
				IRegion2D subjectRegion = clippedPlate.Region.ConvertToRegion2D(clippedPlate.LCS);
				clipper.Clear();
				clipper.AddPath(subjectRegion, ClipperLib.PolyType.ptSubject);
				clipper.AddPath(polygon2D, ClipperLib.PolyType.ptClip);
				List<IRegion2D> results = clipper.CreateRegions().ToList();
				if (results.Count > 0)
				{
					IRegion3D result = results[0].Convert3D();
					GeomOperation.TransformToGCS(clippedPlate.LCS, result);
					clippedPlate.Region = result;

					if (results.Count > 1)
					{
						for (int regionIndex = 1; regionIndex < results.Count; regionIndex++)
						{
							result = results[regionIndex].Convert3D();
							GeomOperation.TransformToGCS(clippedPlate.LCS, result);
							// Extra pieces are cloned from the original plate to keep its
							// properties, then given the new region.
							Plate newPlate = plate.Clone();
							newPlate.Region = result;
							remainingPlates.Add(newPlate);
						}
					}
				}
			}

			cutPlates.Add(clippedPlate);
			if (remainingPlates.Count > 0)
			{
				foreach (IPlate remainingPlate in remainingPlates)
				{
					CutPlateRecursively(beam, plateGap, clipper, remainingPlate, ref cutPlates);
				}
			}
		}

		/// <summary>
		/// Builds, in the cutting plate's 2D LCS, the quadrilateral where the slab of the bolted
		/// plate, widened by plateGap, crosses the cutting plate's plane. The bolted outline is
		/// offset in its own plane by plateGap. Copies are moved by plus and minus half the
		/// thickness plus the gap along the bolted plate's normal, and each copy is intersected
		/// with the cutting plane. Returns null when the cutting plate has no outline, the offset
		/// yields nothing, or either copy gives other than exactly one line.
		/// </summary>
		private static IPolygon2D GetIntersectionRegionBetweenPlates(IPlate cuttingPlate, IPlate boltedPlate, double plateGap)
		{
			if (!cuttingPlate.Region.Outline.Segments.Any())
			{
				return null;
			}

			IRegion3D boltedRegion = boltedPlate.Region;
			// For a unit normal, thickness 0.01 and gap 0.002 give a shift of 0.007, so the strip
			// is 0.014 wide measured along the bolted plate's normal.
			WM.Vector3D shift = boltedPlate.Plane.NormalVector * (boltedPlate.Thickness * 0.5 + plateGap);
			Polygon3D boltedPolygon;

			// A gap within 1e-9 of zero skips the in-plane offset and uses the outline as is.
			if (!MyMath.IsZero(plateGap, 1e-9))
			{
				IPolygon2D boltedPolygon2D = boltedPlate.Region.Outline.ConvertToPolygon2D(boltedPlate.LCS, 10);
				IPolyLine2D offsetOutline = new ClipperController(5d, 1e8, false)
					.Offset(boltedPolygon2D, plateGap, ClipperLib.JoinType.jtMiter, ClipperLib.EndType.etClosedPolygon, 0d, 5d)
					.FirstOrDefault();
				if (offsetOutline == null)
				{
					return null;
				}
				boltedPolygon = offsetOutline.ConvertToPolyLine3D(boltedPlate.LCS).ConvertToPolygon3D();
			}
			else
			{
				boltedPolygon = boltedRegion.Outline.ConvertToPolygon3D();
			}

			Polygon3D upperPolygon = new Polygon3D(boltedPolygon);
			Polygon3D lowerPolygon = new Polygon3D(boltedPolygon);
			GeomOperation.Move(upperPolygon, shift);
			GeomOperation.Move(lowerPolygon, -shift);

			List<Line3D> upperLines = upperPolygon.IntersectionWithPlane(cuttingPlate.Plane);
			List<Line3D> lowerLines = lowerPolygon.IntersectionWithPlane(cuttingPlate.Plane);
			if (upperLines.Count != lowerLines.Count || lowerLines.Count != 1)
			{
				return null;
			}

			WM.Point3D upperStart = upperLines[0].P1;
			WM.Point3D upperEnd = upperLines[0].P2;
			WM.Point3D lowerStart = lowerLines[0].P1;
			WM.Point3D lowerEnd = lowerLines[0].P2;

			// Points go upper start, upper end, lower end, lower start and back, so the quad does
			// not cross itself when both lines run the same way.
			Polygon3D intersection = new Polygon3D(4);
			intersection.Add(upperStart);
			intersection.Add(upperEnd);
			intersection.Add(lowerEnd);
			intersection.Add(lowerStart);
			intersection.Add(upperStart);

			return GeometryTools.ConvertToPolygon2D(intersection, cuttingPlate.LCS);
		}

		/// <summary>
		/// Trims the cutting plate to one side of targetPlane by clipping its region against a box
		/// built around the longest segment between the points where the plate meets the target.
		/// With modifyGeometry the meeting points come from the infinite plane; otherwise they come
		/// from the target plate's outline, which must then exist. A target plate makes the box
		/// straddle the line by its thickness plus two gaps; without one the box lies on one side
		/// only. When a target plate exists, the method ends with CutPartially on both plates.
		/// </summary>
		private static void PlatePlateCommand2(IConnectionModel model, IScriptExecutionContext context, ICutPlateParam2 param, IPlate cuttingPlate, Plane3D targetPlane, bool modifyGeometry)
		{
			Point cutBoxCenter1 = default(Point);
			Point cutBoxCenter2 = default(Point);

			double boxLength = 0.005;

			ClipperController clipper = new ClipperController(5d, 1e8, false);
			clipper.AddClipType = false;

			List<Line3D> targetCuttingLines = null;

			Polygon3D cuttingPlateOutlineCutted = cuttingPlate.Region.Outline.ConvertToPolygon3D();

			PlateSurface targetPlateSurface = targetPlane as PlateSurface;
			IPlate targetPlateSelected = targetPlateSurface?.GetPlate();

			if (modifyGeometry)
			{
				targetCuttingLines = cuttingPlateOutlineCutted.IntersectionWithPlane(targetPlane);
			}
			else if (TemplatesTools.Exist(targetPlateSelected))
			{
				targetCuttingLines = targetPlateSelected.Region.Outline.ConvertToPolygon3D().IntersectionWithPolygon(cuttingPlateOutlineCutted);
			}
			else
			{
				throw new Exception(ConnectionsCommandsResources.ErrorDuringProcess);
			}

			// Each intersection line gives both of its endpoints. Coordinates below 1e-12 are
			// normalized so that near-zero noise does not keep points apart in the search below.
			List<WM.Point3D> targetCuttingPoints = targetCuttingLines.SelectMany(line => new WM.Point3D[] { line.P1, line.P2 }).ToList();
			targetCuttingPoints = targetCuttingPoints.Select(point => point.NormalizeSmallValues(1e-12, ConnectionsCommandsResources.ErrorWhileLogging)).ToList();

			double maxLength = double.MinValue;
			ISegment3D longestCuttingPlateSide = null;

			// The longest distance between any two differing points becomes the cut line. With
			// fewer than two distinct points no line is found and nothing is clipped.
			for (int index = 0; index < targetCuttingPoints.Count; index++)
			{
				var p1 = targetCuttingPoints[index];
				var remainingPoints = targetCuttingPoints.Where(point => point != p1).ToList();

				for (int innerIndex = 0; innerIndex < remainingPoints.Count; innerIndex++)
				{
					var p2 = remainingPoints[innerIndex];
					var direction = p2 - p1;
					var directionLength = Math.Abs(direction.Length);

					if (MyMath.IsBigger(directionLength, maxLength, 1e-10))
					{
						maxLength = directionLength;
						longestCuttingPlateSide = new LineSegment3D(p1.ConvertToIPoint3D(), p2.ConvertToIPoint3D());
					}
				}
			}

			if (TemplatesTools.Exist(longestCuttingPlateSide))
			{
				IRegion2D cuttingWCS = PlateTools.GetRegion2D(cuttingPlate);
				IPoint3D localStart = cuttingPlate.LCS.TransformToLCS(longestCuttingPlateSide.StartPoint);
				IPoint3D localEnd = cuttingPlate.LCS.TransformToLCS(longestCuttingPlateSide.EndPoint);

				// The line's ends, taken in the cutting plate's local XY, are the clip box's base
				// corners.
				cutBoxCenter1 = new Point(localStart.X, localStart.Y);
				cutBoxCenter2 = new Point(localEnd.X, localEnd.Y);

				Vector vectorA = cutBoxCenter2 - cutBoxCenter1;
				Vector vectorB = cutBoxCenter1 - cutBoxCenter2;

				// normalCB1 and normalCB2 are opposite unit perpendiculars to the line, used to
				// widen the box to both sides.
				Vector normalCB1 = vectorA.Perpendicular();
				normalCB1.Normalize();
				Vector normalCB2 = vectorB.Perpendicular();
				normalCB2.Normalize();

				// When cutting by the infinite plane, the line is lengthened by 5 at each end so
				// the box reaches past the plate outline.
				if (modifyGeometry)
				{
					int multiplier = 5;
					vectorA.Normalize();
					vectorA = vectorA * multiplier;

					cutBoxCenter1 = cutBoxCenter1 - vectorA;
					cutBoxCenter2 = cutBoxCenter2 + vectorA;
				}

				Vector3D cuttingPlateWCSNormal = cuttingPlate.Plane.NormalVector.ConvertToVector3D();
				Vector3D candidateSurfaceNormal = targetPlane.NormalVector.ConvertToVector3D();
				// The angle between the normals is folded into 0 to pi/2. sin(pi/2 - angle) equals
				// cos(angle) and divides the box depths below; when it is zero (perpendicular
				// normals) no division happens. Example: angle pi/3 gives a sine of 0.5, so
				// boxLength 0.005 becomes 0.01.
				double angle = GeomOperation.GetAngle(cuttingPlateWCSNormal, candidateSurfaceNormal);

				if (MyMath.IsBigger(angle, Math.PI / 2, 1e-10))
				{
					angle = Math.PI - angle;
				}

				Point p3, p4, p5, p6;

				// Without a target plate the box is one-sided. Its base sits on the line, moved by
				// the horizontal gap, and its far edge lies movementNeeded further along the
				// in-plane projection of the target normal, whose direction is flipped by
				// BeamSide.
				if (modifyGeometry && !TemplatesTools.Exist(targetPlateSelected))
				{
					// UpperSide gives -1 and any other side gives +1.
					int fromCuttingToTarget = param.BeamSide == PlateSideCode.UpperSide ? -1 : 1;
					WM.Vector3D targetNormal = targetPlane.NormalVector;
					WM.Vector3D targetNormalLocal = cuttingPlate.LCS.TransformToLCS(targetNormal);

					Vector rot_axis_vec = new Vector(targetNormalLocal.X, targetNormalLocal.Y);
					rot_axis_vec.Normalize();
					rot_axis_vec = rot_axis_vec * fromCuttingToTarget;

					double movementNeeded = boxLength;
					double currentAngle = Math.PI / 2 - angle;

					if (!MyMath.IsZero(currentAngle, 1e-9))
					{
						movementNeeded /= Math.Sin(currentAngle);
					}

					rot_axis_vec = rot_axis_vec * movementNeeded;
					// The gap moves the whole box opposite to its depth direction. With
					// perpendicular normals and a gap of 0.002, the base shifts 0.002 and the box
					// then reaches 0.005 beyond it.
					if (MyMath.IsBigger(param.PlateGapHorizontal, 0d, 1e-10))
					{
						Vector gapShift = new Vector(targetNormalLocal.X, targetNormalLocal.Y);
						gapShift.Normalize();
						gapShift = gapShift * (param.PlateGapHorizontal * fromCuttingToTarget * -1d);
						if (!MyMath.IsZero(currentAngle, 1e-9))
						{
							gapShift = gapShift / Math.Sin(currentAngle);
						}

						cutBoxCenter1 = cutBoxCenter1 + gapShift;
						cutBoxCenter2 = cutBoxCenter2 + gapShift;
					}

					p3 = cutBoxCenter1;
					p4 = cutBoxCenter2;
					p5 = cutBoxCenter1 + rot_axis_vec;
					p6 = cutBoxCenter2 + rot_axis_vec;
				}
				else
				{
					// Example: thickness 0.01 and gap 0.002 with perpendicular normals give a
					// translation of 0.014, so the box reaches 0.007 to each side of the line.
					double translation = targetPlateSelected.Thickness + param.PlateGapHorizontal * 2d;
					double angle2 = Math.PI / 2 - angle;
					if (!MyMath.IsZero(angle2, 1e-9))
					{
						translation /= Math.Sin(angle2);
					}

					normalCB1 = normalCB1 * (translation * 0.5);
					normalCB2 = normalCB2 * (translation * 0.5);

					p3 = cutBoxCenter1 + normalCB1;
					p4 = cutBoxCenter2 + normalCB1;
					p5 = cutBoxCenter1 + normalCB2;
					p6 = cutBoxCenter2 + normalCB2;
				}

				// Corners run p3, p4, p6, p5 and back to p3, going round the rectangle rather than
				// across it.
				PolyLine2D cutBox = new PolyLine2D(5)
				{
					StartPoint = p3,
				};
				cutBox.Segments.Add(new LineSegment2D(p4));
				cutBox.Segments.Add(new LineSegment2D(p6));
				cutBox.Segments.Add(new LineSegment2D(p5));
				cutBox.Segments.Add(new LineSegment2D(p3));

				// The plate's region is clipped against the box, and each resulting region is a
				// candidate for the new plate region.
				clipper.Clear();
				clipper.AddPath(cuttingWCS, ClipperLib.PolyType.ptSubject);
				clipper.AddPath(cutBox, ClipperLib.PolyType.ptClip);
				IRegion2D[] bufferedPolygons = clipper.CreateRegions().ToArray();

				if (bufferedPolygons.Length > 0)
				{
					var candidateBufferRegions = new List<(IRegion3D, double)>();

					bufferedPolygons.ForEach(item => item.Outline.MergeCloseVertices(1e-6));

					var bufferRounding = 1e-5;

					foreach (var polygon in bufferedPolygons)
					{
						// Regions with area within 1e-7 of zero are dropped. The rest are buffered
						// by 1e-5, moved to global coordinates and paired with their area in the
						// plate's LCS.
						if (!MyMath.IsZero(polygon.Outline.GetArea(), 1e-7))
						{
							var bufferedPoly = polygon.Buffer(bufferRounding);
							var regionpoly = bufferedPoly.Convert3D();
							GeomOperation.TransformToGCS(cuttingPlate.LCS, regionpoly);
							var area = regionpoly.Outline.ConvertToPolygon2D(cuttingPlate.LCS, 10).GetArea();
							candidateBufferRegions.Add((regionpoly, area));
						}
					}

					var bestBufferMaxY = new List<(IRegion3D, double)>();
					// A region is kept when it lies wholly on the side chosen by BeamSide, judged
					// by signed vertex distances to the target plane with a 1e-6 tolerance:
					// LowerSide keeps non-negative distances and UpperSide keeps non-positive
					// ones.
					foreach (var pair in candidateBufferRegions)
					{
						IEnumerable<double> distances = pair.Item1.Outline.Segments
							.SelectMany(segment => new IPoint3D[] { segment.StartPoint, segment.EndPoint })
							.Select(point => targetPlane.GetDistanceToPoint(point));
						bool allBelow = distances.All(distance => MyMath.IsSmallerOrEqual(distance, 0d, 1e-6));
						bool allAbove = distances.All(distance => MyMath.IsBiggerOrEqual(distance, 0d, 1e-6));

						switch (param.BeamSide)
						{
							case PlateSideCode.LowerSide:
								if (allAbove)
								{
									bestBufferMaxY.Add(pair);
								}
								break;
							case PlateSideCode.UpperSide:
								if (allBelow)
								{
									bestBufferMaxY.Add(pair);
								}
								break;
						}
					}

					// If no region lies wholly on the chosen side, every candidate stays in play.
					if (!bestBufferMaxY.Any() && candidateBufferRegions.Any())
					{
						bestBufferMaxY = candidateBufferRegions;
					}

					switch (bestBufferMaxY.Count)
					{
						case 0:
							break;
						case 1:
							cuttingPlate.SetStiffenerRegion(bestBufferMaxY[0].Item1);
							break;
						// When several regions remain, the one with the largest area is used.
						default:
							FindMaxMin(bestBufferMaxY, out var maxMin);
							(var maxValue, var minValue) = maxMin;

							if (maxValue.Item1 != null ||
							    maxValue.Item2 != 0 ||
							    minValue.Item1 != null ||
							    minValue.Item2 != 0)
								cuttingPlate.SetStiffenerRegion(maxMin.Item1.Item1);

							break;
					}
				}
			}

			// Both plates are wrapped as one-plate beams and passed as a pair to CutPartially with
			// the vertical gap.
			if (TemplatesTools.Exist(targetPlateSelected))
			{
				clipper.Clear();
				ConnectedBeam cuttingPlateBeam = new ConnectedBeam(null)
				{
					LCS = cuttingPlate.LCS,
					Plates = new Dictionary<int, IPlate> { { 1, cuttingPlate } },
				};

				ConnectedBeam targetPlateBeam = new ConnectedBeam(null)
				{
					LCS = targetPlateSelected.LCS,
					Plates = new Dictionary<int, IPlate> { { 1, targetPlateSelected } },
				};

				List<(IPlate, IPlate)> pairs = new List<(IPlate, IPlate)> { (cuttingPlate, targetPlateSelected) };
				CutPartially(model, context, cuttingPlateBeam, targetPlateBeam, param.PlateGapVertical, param.PlateGapVertical, clipper, pairs);
			}
		}

		/// <summary>
		/// Returns the regions with the largest and smallest values, comparing with a 1e-10
		/// tolerance so the first of equal values is kept. An empty list leaves both regions null
		/// and yields default, that is, null regions and zero values.
		/// </summary>
		private static void FindMaxMin(List<(IRegion3D, double)> regions, out ((IRegion3D, double), (IRegion3D, double)) maxMin)
		{
			double maxValue = double.MinValue;
			double minValue = double.MaxValue;
			IRegion3D maxRegion = null;
			IRegion3D minRegion = null;

			foreach (var region in regions)
			{
				double value = region.Item2;

				if (MyMath.IsBigger(value, maxValue, 1e-10))
				{
					maxValue = value;
					maxRegion = region.Item1;
				}

				if (MyMath.IsSmaller(value, minValue, 1e-10))
				{
					minValue = value;
					minRegion = region.Item1;
				}
			}

			if (TemplatesTools.Exist(maxRegion) && TemplatesTools.Exist(minRegion))
			{
				maxMin = ((maxRegion, maxValue), (minRegion, minValue));
				return;
			}

			maxMin = default;
		}
	}
	#endregion
}
