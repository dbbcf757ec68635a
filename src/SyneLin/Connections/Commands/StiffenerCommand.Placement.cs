/*
 * Places one or more stiffener plates on a connected beam and appends every plate it creates to
 * addedPlates. It first builds a pair of frames from the beam's world axes, one with X reversed
 * for the opposite side. It turns both frames by the requested angle plus any angle taken from the
 * weld to a reference beam. When the requested angle is non-zero, it also shifts the start point
 * hwFromOwner. Then it walks offsets along directionOfStiffener and builds each plate through the
 * routine that suits the beam's role, the parameter's position and the cross-section type.
 */
using CI.Geometry2D;
using CI.Geometry2D.Shapes.Steel;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using StructuralModelTools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Point3D = System.Windows.Media.Media3D.Point3D;
using Vector3D = System.Windows.Media.Media3D.Vector3D;

namespace SyneLin.Connections.Commands
{
	public sealed partial class StiffenerCommand : ConnectionCommandBase
	{
		internal static void CreateStiffeners(IScriptExecutionContext context, IConnectionModel cm, IStiffenerParam stiffenerParam, IConnectedBeam beam, ICrossSection crossSection, ref Rect rect, List<IPlate> addedPlates, ref Point3D centerOfWeldsFromBeam, ref Vector3D directionOfStiffener, IPlate ownerPlate, IMaterial plateMaterial, ref Point3D hwFromOwner, CI.Geometry3D.Plane3D ownerPlaneOnWhitchIsPlateProjected)
		{
			// Set only in the PI_AsymetricVariableSame_TopFlanges branch, where it replaces rect
			// as the geometry bounds.
			Rect narrowedBounds = default(Rect);
			// A zero stiffener thickness (within 1e-9) means the stiffener takes the owner plate's
			// thickness.
			double stiffenerThickness = (MathUtils.IsClose(stiffenerParam.Thickness, 0.0, 1E-09) ? ownerPlate.Thickness : stiffenerParam.Thickness);
			bool isWeldedToFlange = false;
			// distanceToWeldCentre is the distance from hwFromOwner to the weld centre. On a beam that is not
			// selected, the loop stops at the stiffener whose offset equals this distance, and
			// that stiffener is not created.
			Vector3D v = centerOfWeldsFromBeam - hwFromOwner;
			double distanceToWeldCentre = v.Length;
			bool isPrimary = beam.IsPrimary();
			bool isSecondary = beam.IsSecondary();
			IMatrix44 coordinateSystemWorld = beam.CoordinateSystemWorld;
			// initialMatrix and reversedInitialMatrix share the beam's Y axis but have opposite X
			// axes, so copies of them give the right-side and left-side plates at the same point.
			Matrix44 initialMatrix = DirectionUtils.CoordinateSystemFromXY(coordinateSystemWorld.AxisX, coordinateSystemWorld.AxisY);
			// Kept before any rotation, so that the weld-angle frame built later starts from the
			// unrotated X axis.
			CI.Geometry3D.Vector3D unrotatedAxisX = initialMatrix.AxisX;
			Matrix44 reversedInitialMatrix = DirectionUtils.CoordinateSystemFromXY(Vector3DExt.Reversed(coordinateSystemWorld.AxisX), coordinateSystemWorld.AxisY);
			IBeamProperties beamProperties = beam.Properties as IBeamProperties;
			bool isMirroredY = beamProperties != null && beamProperties.IsMirroredY;
			bool isMirroredZ = beamProperties != null && beamProperties.IsMirroredZ;
			double weldAngle = 0.0;
			double angle = stiffenerParam.AngleBetweenStiffenerAndAxis;
			double extThick = stiffenerParam.FlangeExtensionThickness;
			// Without a reference beam, weldAngle stays 0 and isWeldedToFlange stays false, so
			// only AngleBetweenStiffenerAndAxis turns the frames.
			IConnectedBeam connectedBeam = stiffenerParam.ReferenceBeam as IConnectedBeam;
			if (connectedBeam != null)
			{
				StraightLine beamLine = beam.GetLine();
				StraightLine referenceLine = connectedBeam.GetLine();
				switch (beam.CrossSection.GetCSType())
				{
				case CrossSectionType.I_Symmetric:
				case CrossSectionType.I:
				case CrossSectionType.LI_Symmetric:
				case CrossSectionType.LI_U:
				{
					// Plates[3] is the fallback when no plate's outward direction matches the
					// reference beam's direction.
					IPlate weldedPlate = beam.Plates[3];
					Vector3D beamDirection = beamLine.Direction;
					Vector3D referenceDirection = referenceLine.Direction;
					foreach (KeyValuePair<int, IPlate> plate in beam.Plates)
					{
						// The tolerance is 0.001 degree in radians. The first plate whose outward
						// direction lines up with the reference beam is taken as the welded plate.
						// If that plate is not the web, the later rotation is about Y instead of
						// Z.
						if (MathUtils.IsClose(Vector3DExt.AngleTo(plate.Value.GetSideXY().Graph2dGetExternalDirectorInWCS(), referenceDirection), 0.0, 1.7453292519057202E-05))
						{
							weldedPlate = plate.Value;
							if (weldedPlate.Type != ConnectionPartType.Column_Web)
							{
								isWeldedToFlange = true;
							}
							break;
						}
					}
					weldAngle = ComputeWeldAngle(weldedPlate, ref beamDirection, ref referenceDirection);
					if (beam.CrossSection.GetCSType() == CrossSectionType.LI_Symmetric)
					{
						// LI_Symmetric sections flip the sign of the weld angle. The other I-like
						// types keep it as ComputeWeldAngle returns it.
						weldAngle = 0.0 - weldAngle;
					}
					break;
				}
				case CrossSectionType.Channel_UshapeThickness_Symmetric:
				case CrossSectionType.Channel_UShape_Symmetric_TopFlanges:
				{
					// Channels always measure against Plates[3], with no search. A Y-mirrored
					// channel flips the sign.
					IPlate weldedPlate = beam.Plates[3];
					Vector3D beamDirection = beamLine.Direction;
					Vector3D referenceDirection = referenceLine.Direction;
					weldAngle = ComputeWeldAngle(weldedPlate, ref beamDirection, ref referenceDirection);
					if (isMirroredY)
					{
						weldAngle = 0.0 - weldAngle;
					}
					break;
				}
				case CrossSectionType.PI_AsymetricVariableSame_TopFlanges:
				case CrossSectionType.PI_AsymetricVariable_TopFlanges:
				{
					// First throws if the beam has no plate typed as a web.
					IPlate weldedPlate = beam.Plates.Values.First((IPlate p) => p.Type == ConnectionPartType.Column_Web);
					Vector3D beamDirection = beamLine.Direction;
					Vector3D referenceDirection = referenceLine.Direction;
					weldAngle = ComputeWeldAngle(weldedPlate, ref beamDirection, ref referenceDirection);
					break;
				}
				default:
					// A reference beam on any other cross-section type is rejected.
					throw new ArgumentOutOfRangeException();
				}
			}
			angle += weldAngle;
			// Example: a requested 3.0 rad plus a weld angle of 0.5 gives 3.5, which normalises to
			// about -2.783 rad.
			angle = MathUtils.NormalizeAngleRadToMinusPiPi(angle);
			Point3D stiffenerPoint = default(Point3D);
			Point3DExt.Set(initialMatrix, stiffenerPoint);
			// Angles within 1e-9 of zero leave both frames as built.
			if (!MathUtils.IsClose(angle, 0.0, 1E-09))
			{
				// Rotating a frame about one of its own axes leaves that axis unchanged. So
				// reversedInitialMatrix turns about the same axis even though initialMatrix has already
				// been rotated.
				if (isWeldedToFlange)
				{
					initialMatrix.Rotate(angle, initialMatrix.AxisY);
					reversedInitialMatrix.Rotate(angle, initialMatrix.AxisY);
				}
				else
				{
					initialMatrix.Rotate(angle, initialMatrix.AxisZ);
					reversedInitialMatrix.Rotate(angle, initialMatrix.AxisZ);
				}
			}
			// Rejects a rotated reverse axis whose dot product with the beam's Z axis is within
			// 1e-6 of one.
			if (MathUtils.IsClose(Math.Abs(Vector3DExt.DotProduct(reversedInitialMatrix.AxisX, coordinateSystemWorld.AxisZ)), 1.0, 1E-06))
			{
				throw new Exception(ConnectionsMessages.InvalidStiffenerDirection);
			}
			if (connectedBeam != null)
			{
				if (!MathUtils.IsClose(stiffenerParam.AngleBetweenStiffenerAndAxis, 0.0, 1E-09))
				{
					// This frame is turned by the weld angle alone, without the user angle. Its Y
					// axis shows where the stiffener would meet the reference surface if only the
					// weld angle applied.
					Matrix44 weldAngleMatrix = DirectionUtils.CoordinateSystemFromXY(coordinateSystemWorld.AxisX, coordinateSystemWorld.AxisY, unrotatedAxisX);
					weldAngleMatrix.Rotate(weldAngle, initialMatrix.AxisZ);
					StraightLine referenceLine = connectedBeam.GetLine();
					CircumscribedBox boundingBox = new CircumscribedBox((CircumscribedBox)beam.BoundingBox);
					// The beam's box is enlarged by 5.0 before searching for the surface that
					// lines up with the reference line. The original box is not changed, because a
					// copy is made first.
					boundingBox.Include(5.0);
					IVirtualSurface[] alignedSurfaces = boundingBox.GetCSVirtualSurfacesAlignedWithPoint(referenceLine);
					if (alignedSurfaces == null || alignedSurfaces.Length == 0)
					{
						throw new Exception(ConnectionsMessages.VirtualSurfaceNotFound);
					}
					// Only the first aligned surface is used. Its first plate's plane is
					// preferred, and the surface's own plane is used when it has no plates.
					IVirtualSurface referenceSurface = alignedSurfaces[0];
					CI.Geometry3D.Plane3D plane;
					if (referenceSurface.GetPlates() == null || !referenceSurface.GetPlates().Any())
					{
						plane = referenceSurface.Plane;
					}
					else
					{
						plane = Plate2DGeometryExt.GetPlane(referenceSurface.GetPlates()[0], ref hwFromOwner);
					}
					Point3D fullyRotatedHit = Plane3DExt.PointOnPlaneByVectorAndPoint(plane, hwFromOwner, initialMatrix.AxisY.ToMediaVector3D());
					Vector3D hitGap = Plane3DExt.PointOnPlaneByVectorAndPoint(plane, hwFromOwner, weldAngleMatrix.AxisY.ToMediaVector3D()) - fullyRotatedHit;
					// hwFromOwner is moved by the gap between the two hits on the plane. Every
					// stiffener offset below is measured from this shifted point. The caller also
					// sees the change, because the parameter is passed by ref.
					hwFromOwner = hwFromOwner + hitGap;
				}
			}
			int stiffenerNumber = 1;
			// Count is rounded up and capped at 100. For example, 2.3 gives 3 stiffeners and 250
			// gives 100.
			int stiffenerCount = Math.Min(100, MathUtils.RoundUp(stiffenerParam.Count));
			// With more than one stiffener, a step smaller than the plate thickness would put
			// neighbouring plates closer together than their own thickness, so it is refused.
			if (stiffenerCount > 1 && Math.Abs(stiffenerParam.HeightStep) < stiffenerThickness)
			{
				throw new ArgumentException();
			}
			while (true)
			{
				// Example: Height 0.1 and HeightStep 0.05 give offsets 0.1, 0.15 and 0.2 for
				// stiffeners 1 to 3.
				double stiffenerOffset = stiffenerParam.Height + (stiffenerNumber - 1) * stiffenerParam.HeightStep;
				stiffenerPoint = hwFromOwner + stiffenerOffset * directionOfStiffener;
				Matrix44 stiffenerMatrix;
				Matrix44 reversedStiffenerMatrix;
				// On a selected beam, each stiffener point is tested against the beam segment. A
				// point that falls off the segment ends the whole method. Plates already added
				// stay in addedPlates.
				if (beam.IsSelected())
				{
					IPoint3D point = stiffenerPoint.ToIPoint3D();
					IntersectionResults intersection = GeomOperation.GetIntersection(beam.Segment, point, 0.005, 0.0001, false);
					if (stiffenerNumber > stiffenerCount)
					{
						break;
					}
					if (intersection != IntersectionResults.Point)
					{
						return;
					}
				}
				else if (stiffenerNumber > stiffenerCount || MathUtils.IsClose(stiffenerOffset, distanceToWeldCentre, 1E-10))
				{
					break;
				}
				// Fresh copies of the rotated frames are made for each stiffener and moved to its
				// point, so the base frames are never shifted.
				stiffenerMatrix = new Matrix44(initialMatrix);
				Point3DExt.Set(stiffenerMatrix, stiffenerPoint);
				reversedStiffenerMatrix = new Matrix44(reversedInitialMatrix);
				Point3DExt.Set(reversedStiffenerMatrix, stiffenerPoint);
				// Primary beams, and secondary beams with the owner shape, skip the per-section
				// geometry and pass a ConnectionContext instead.
				if (isPrimary || (isSecondary && stiffenerParam.Shape == PlateShapeCode.OwnerShape))
				{
					ConnectionContext stiffenerContext = new ConnectionContext();
					stiffenerContext.ExecutionContext = context;
					stiffenerContext.ConnectionModel = cm;
					stiffenerContext.Parameter = stiffenerParam;
					stiffenerContext.Material = plateMaterial;
					stiffenerContext.Thickness = stiffenerThickness;
					stiffenerContext.Beam = beam;
					ConnectionContext arg = stiffenerContext;
					if (stiffenerParam.IsPlate())
					{
						// A plate-type parameter yields a single found plate, and the break leaves
						// the loop, so Count is ignored here.
						addedPlates.Add(FindStiffenerPlate(arg));
						break;
					}
					else
					{
						IPlate stiffener = CreateStiffenerPlate(stiffenerMatrix, arg);
						addedPlates.Add(stiffener);
					}
				}
				else
				{
					if (stiffenerParam.Position == PositionCode.Custom)
					{
						// A Custom position builds one plate and leaves the loop. No frame or
						// section data is used.
						addedPlates.Add(BuildStiffenerPlate(context, cm, stiffenerParam, beam, stiffenerThickness, plateMaterial));
						break;
					}
					CrossSectionType cSType = beam.CrossSection.GetCSType();
					IPlate secondFlange;
					IPlate firstFlange;
					IPlate web;
					StiffenerGeometry stiffenerGeometry;
					// Every branch builds a StiffenerGeometry from the section's plates and
					// thicknesses, then creates one or two plates at the current frame. Any
					// unlisted section type throws.
					switch (cSType)
					{
					case CrossSectionType.I_Symmetric:
					case CrossSectionType.I:
					case CrossSectionType.LI_Symmetric:
					case CrossSectionType.LI_U:
					{
						secondFlange = null;
						firstFlange = null;
						web = null;
						CrossSectionType sectionType = beam.CrossSection.GetCSType();
						if (sectionType == CrossSectionType.I_Symmetric || sectionType == CrossSectionType.I)
						{
							if (isMirroredY)
							{
								firstFlange = beam.Plates[2];
								secondFlange = beam.Plates[1];
								web = beam.Plates[3];
							}
							else
							{
								firstFlange = beam.Plates[1];
								secondFlange = beam.Plates[2];
								web = beam.Plates[3];
							}
							if (stiffenerParam.IsAuto())
							{
								// Because extThick is a local that lives across loop iterations,
								// the auto default is looked up only once. Bottom flanges thinner
								// than 0.002 give an extension of 0.
								if (MathUtils.IsClose(extThick, 0.0, 1E-09))
								{
									extThick = (crossSection.Shape.Components[0].Geometry as CssSteelShapeIrec).TfBottom;
									extThick = (MathUtils.IsLesser(extThick, 0.002, 1E-10) ? 0.0 : extThick);
								}
							}
						}
						else if (sectionType == CrossSectionType.LI_Symmetric || sectionType == CrossSectionType.LI_U)
						{
							CI.Geometry2D.Rectangle2D firstComponentRect = crossSection.Shape.Components[0].Geometry as CI.Geometry2D.Rectangle2D;
							CI.Geometry2D.Rectangle2D secondComponentRect = crossSection.Shape.Components[1].Geometry as CI.Geometry2D.Rectangle2D;
							secondFlange = beam.Plates[1];
							firstFlange = beam.Plates[2];
							web = beam.Plates[3];
							// LI sections replace rect with a box centred on zero, as wide as the
							// wider of the first two components, keeping the normalised top and
							// bottom. Example: widths 0.2 and 0.3 give Rect(-0.15, top, 0.3,
							// bottom - top). The change is also passed back to the caller through
							// ref.
							RectExt.Normalize(ref rect);
							double halfWidth = 0.5 * Math.Max(firstComponentRect.Width, secondComponentRect.Width);
							double top = rect.Top;
							double bottom = rect.Bottom;
							rect = new Rect(0.0 - halfWidth, top, 2.0 * halfWidth, bottom - top);
						}
						StiffenerGeometry iSectionGeometry = new StiffenerGeometry();
						iSectionGeometry.ExecutionContext = context;
						iSectionGeometry.ConnectionModel = cm;
						iSectionGeometry.Parameter = stiffenerParam;
						iSectionGeometry.Bounds = rect;
						iSectionGeometry.CutHoles = true;
						iSectionGeometry.Offset = 0.0;
						iSectionGeometry.FirstThickness = firstFlange.Thickness;
						iSectionGeometry.SecondThickness = secondFlange.Thickness;
						iSectionGeometry.ThirdThickness = web.Thickness;
						iSectionGeometry.Material = plateMaterial;
						iSectionGeometry.Thickness = stiffenerThickness;
						iSectionGeometry.PlateShape = stiffenerParam.PlateShape;
						iSectionGeometry.Angle = angle;
						iSectionGeometry.ExtensionThickness = extThick;
						iSectionGeometry.IsMirroredY = isMirroredY;
						iSectionGeometry.IsMirroredZ = isMirroredZ;
						// Z mirroring reverses the flange order around the web.
						iSectionGeometry.Plates = ((!isMirroredZ) ? new IPlate[3] { firstFlange, web, secondFlange } : new IPlate[3] { secondFlange, web, firstFlange });
						iSectionGeometry.IsWeldedToFlange = isWeldedToFlange;
						StiffenerGeometry piParams = iSectionGeometry;
						// The right-side plate uses stiffenerMatrix. Auto creates both sides.
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.RightSide) == PositionCode.RightSide)
						{
							IPlate rightStiffener = CreateStiffenerPlate(stiffenerMatrix, piParams);
							addedPlates.Add(rightStiffener);
						}
						// This break leaves only the switch, not the loop, so the next stiffener
						// is still processed.
						if (stiffenerParam.Position != PositionCode.Auto && (stiffenerParam.Position & PositionCode.LeftSide) != PositionCode.LeftSide)
						{
							break;
						}
						// The same geometry object is reused for the left plate with CutHoles off,
						// so when both sides are made only the right plate cuts holes.
						piParams.CutHoles = false;
						IPlate leftStiffener = CreateStiffenerPlate(reversedStiffenerMatrix, piParams);
						addedPlates.Add(leftStiffener);
						break;
					}
					case CrossSectionType.RI_UniformThicknessPlateStiffeners:
					{
						// Box-type sections use Plates[1] and Plates[2] as the two side plates and
						// pass 0 as the first thickness.
						IPlate rightPlate = null;
						IPlate leftPlate = null;
						rightPlate = beam.Plates[1];
						leftPlate = beam.Plates[2];
						StiffenerGeometry riSectionGeometry = new StiffenerGeometry();
						riSectionGeometry.ExecutionContext = context;
						riSectionGeometry.ConnectionModel = cm;
						riSectionGeometry.Parameter = stiffenerParam;
						riSectionGeometry.Bounds = rect;
						riSectionGeometry.CutHoles = true;
						riSectionGeometry.Offset = 0.0;
						riSectionGeometry.FirstThickness = 0.0;
						riSectionGeometry.SecondThickness = rightPlate.Thickness;
						riSectionGeometry.ThirdThickness = leftPlate.Thickness;
						riSectionGeometry.Material = plateMaterial;
						riSectionGeometry.Thickness = stiffenerThickness;
						riSectionGeometry.PlateShape = stiffenerParam.PlateShape;
						riSectionGeometry.Angle = angle;
						riSectionGeometry.ExtensionThickness = extThick;
						riSectionGeometry.IsMirroredY = isMirroredY;
						riSectionGeometry.IsMirroredZ = isMirroredZ;
						riSectionGeometry.Plates = new IPlate[2] { rightPlate, leftPlate };
						stiffenerGeometry = riSectionGeometry;
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.RightSide) == PositionCode.RightSide)
						{
							// These plates go through CreateStiffenerPlate2 instead of
							// CreateStiffenerPlate. Each side is tested on its own, and Auto makes
							// both.
							IPlate rightStiffener = CreateStiffenerPlate2(stiffenerMatrix, stiffenerGeometry);
							addedPlates.Add(rightStiffener);
						}
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.LeftSide) == PositionCode.LeftSide)
						{
							stiffenerGeometry.CutHoles = false;
							IPlate leftStiffener = CreateStiffenerPlate2(reversedStiffenerMatrix, stiffenerGeometry);
							addedPlates.Add(leftStiffener);
						}
						break;
					}
					case CrossSectionType.Channel_UshapeThickness_Symmetric:
					case CrossSectionType.Channel_UShape_Symmetric_TopFlanges:
					{
						CssSteelChannel cssSteelChannel = crossSection.Shape.Components[0].Geometry as CssSteelChannel;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							// If no extension thickness is given, the channel's flange width Bf is
							// used.
							extThick = cssSteelChannel.Bf;
						}
						stiffenerGeometry = new StiffenerGeometry();
						stiffenerGeometry.ExecutionContext = context;
						stiffenerGeometry.ConnectionModel = cm;
						stiffenerGeometry.Parameter = stiffenerParam;
						stiffenerGeometry.Bounds = rect;
						stiffenerGeometry.CutHoles = true;
						// The offset moves the plate to the web's mid-thickness, half of Tw from
						// the left edge of rect.
						stiffenerGeometry.Offset = rect.Left + 0.5 * cssSteelChannel.Tw;
						stiffenerGeometry.FirstThickness = cssSteelChannel.Tf;
						stiffenerGeometry.SecondThickness = cssSteelChannel.Tf;
						stiffenerGeometry.ThirdThickness = cssSteelChannel.Tw;
						stiffenerGeometry.Material = plateMaterial;
						stiffenerGeometry.Thickness = stiffenerThickness;
						stiffenerGeometry.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry.Angle = angle;
						stiffenerGeometry.ExtensionThickness = extThick;
						// The mirror flags are passed swapped, Z into IsMirroredY and Y into
						// IsMirroredZ, unlike the other sections.
						stiffenerGeometry.IsMirroredY = isMirroredZ;
						stiffenerGeometry.IsMirroredZ = isMirroredY;
						stiffenerGeometry.Plates = ((!isMirroredZ) ? new IPlate[3]
						{
							beam.Plates[1],
							beam.Plates[3],
							beam.Plates[2]
						} : new IPlate[3]
						{
							beam.Plates[2],
							beam.Plates[3],
							beam.Plates[1]
						});
						StiffenerGeometry channelGeometry = stiffenerGeometry;
						// Channels always get one plate on stiffenerMatrix, whatever Position says.
						IPlate stiffener = CreateStiffenerPlate(stiffenerMatrix, channelGeometry);
						addedPlates.Add(stiffener);
						break;
					}
					case CrossSectionType.PI_AsymetricVariable_TopFlanges:
					{
						IPlate topFlange = null;
						IPlate leftPlate = null;
						IPlate rightPlate = null;
						int matchCount = 0;
						// The search stops once three plates of the wanted types are found. A type
						// that never appears leaves its variable null.
						foreach (KeyValuePair<int, IPlate> entry in beam.Plates)
						{
							IPlate value = entry.Value;
							if (value.Type == ConnectionPartType.Column_TopFlange)
							{
								topFlange = value;
								matchCount++;
							}
							else if (value.Type == ConnectionPartType.Column_BottomFlange)
							{
								leftPlate = value;
								matchCount++;
							}
							else if (value.Type == ConnectionPartType.Column_Web)
							{
								rightPlate = value;
								matchCount++;
							}
							if (matchCount == 3)
							{
								break;
							}
						}
						// All three thicknesses use the thin-wall web thickness Tw, and the
						// extension defaults to the bottom flange width.
						CssSteelShapeThinWall cssSteelShapeThinWall = crossSection.Shape.Components[0].Geometry as CssSteelShapeThinWall;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							extThick = cssSteelShapeThinWall.BfBottom;
						}
						StiffenerGeometry piGeometry = new StiffenerGeometry();
						piGeometry.ExecutionContext = context;
						piGeometry.ConnectionModel = cm;
						piGeometry.Parameter = stiffenerParam;
						piGeometry.Bounds = rect;
						piGeometry.CutHoles = true;
						piGeometry.Offset = rect.Left + 0.5 * cssSteelShapeThinWall.Tw;
						piGeometry.FirstThickness = cssSteelShapeThinWall.Tw;
						piGeometry.SecondThickness = cssSteelShapeThinWall.Tw;
						piGeometry.ThirdThickness = cssSteelShapeThinWall.Tw;
						piGeometry.Material = plateMaterial;
						piGeometry.Thickness = stiffenerThickness;
						piGeometry.PlateShape = stiffenerParam.PlateShape;
						piGeometry.Angle = angle;
						piGeometry.ExtensionThickness = extThick;
						piGeometry.IsMirroredY = isMirroredY;
						piGeometry.IsMirroredZ = isMirroredZ;
						piGeometry.Plates = new IPlate[3] { leftPlate, rightPlate, topFlange };
						stiffenerGeometry = piGeometry;
						StiffenerGeometry piParams = stiffenerGeometry;
						IPlate stiffener = CreateStiffenerPlate(stiffenerMatrix, piParams);
						addedPlates.Add(stiffener);
						break;
					}
					case CrossSectionType.PI_AsymetricVariableSame_TopFlanges:
					{
						IPlate topFlange = null;
						IPlate bottomFlange = null;
						IPlate[] webs = new IPlate[3];
						int matchCount = 0;
						int webCount = 0;
						// Up to three webs are collected in the order the Plates dictionary
						// enumerates them. The search stops after five matches.
						foreach (KeyValuePair<int, IPlate> entry in beam.Plates)
						{
							IPlate value = entry.Value;
							if (value.Type == ConnectionPartType.Column_TopFlange)
							{
								topFlange = value;
								matchCount++;
							}
							else if (value.Type == ConnectionPartType.Column_BottomFlange)
							{
								bottomFlange = value;
								matchCount++;
							}
							else if (value.Type == ConnectionPartType.Column_Web)
							{
								webs[webCount] = value;
								matchCount++;
								webCount++;
							}
							if (matchCount == 5)
							{
								break;
							}
						}
						CssSteelShapeThinWall cssSteelShapeThinWall = crossSection.Shape.Components[0].Geometry as CssSteelShapeThinWall;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							extThick = cssSteelShapeThinWall.BfBottom;
						}
						// The bounds lose one web thickness in width. Example: width 0.4 and Tw
						// 0.01 give 0.39, starting from the same left edge.
						narrowedBounds = new Rect(rect.Left, rect.Top, rect.Width - cssSteelShapeThinWall.Tw, rect.Height);
						stiffenerGeometry = new StiffenerGeometry();
						stiffenerGeometry.ExecutionContext = context;
						stiffenerGeometry.ConnectionModel = cm;
						stiffenerGeometry.Parameter = stiffenerParam;
						stiffenerGeometry.Bounds = narrowedBounds;
						stiffenerGeometry.CutHoles = true;
						stiffenerGeometry.Offset = narrowedBounds.Left + 0.5 * cssSteelShapeThinWall.Tw;
						stiffenerGeometry.FirstThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry.SecondThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry.ThirdThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry.Material = plateMaterial;
						stiffenerGeometry.Thickness = stiffenerThickness;
						stiffenerGeometry.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry.Angle = angle;
						stiffenerGeometry.ExtensionThickness = extThick;
						stiffenerGeometry.IsMirroredY = isMirroredY;
						stiffenerGeometry.IsMirroredZ = isMirroredZ;
						// The middle collected web sits between the flanges, and the other two
						// webs follow. This section is built with CreateBasicStiffenerPlate.
						stiffenerGeometry.Plates = new IPlate[5] { bottomFlange, webs[1], topFlange, webs[0], webs[2] };
						StiffenerGeometry piSameGeometry = stiffenerGeometry;
						IPlate stiffener = CreateBasicStiffenerPlate(stiffenerMatrix, piSameGeometry);
						addedPlates.Add(stiffener);
						break;
					}
					default:
						throw new ArgumentOutOfRangeException();
					}
				}
				// The loop ends only through a count or distance break, a single-plate break, or
				// the off-segment return.
				stiffenerNumber++;
			}
		}
	}
}
