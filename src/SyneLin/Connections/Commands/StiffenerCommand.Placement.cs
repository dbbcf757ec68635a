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
		/// <summary>
		/// Places stiffeners along directionOfStiffener from hwFromOwner, one at each offset Height
		/// + (i - 1) * HeightStep, at most 100 of them. New plates are appended to addedPlates. The
		/// ref parameter rect can be rewritten for LI sections, and hwFromOwner can be shifted when
		/// a reference beam is set and the stiffener angle is not zero.
		/// </summary>
		internal static void CreateStiffeners(IScriptExecutionContext context, IConnectionModel cm, IStiffenerParam stiffenerParam, IConnectedBeam beam, ICrossSection crossSection, ref Rect rect, List<IPlate> addedPlates, ref Point3D centerOfWeldsFromBeam, ref Vector3D directionOfStiffener, IPlate ownerPlate, IMaterial plateMaterial, ref Point3D hwFromOwner, CI.Geometry3D.Plane3D ownerPlaneOnWhitchIsPlateProjected)
		{
			Rect rect2 = default(Rect);
			// A zero stiffener thickness, within 1e-9, falls back to the owner plate's thickness.
			double num = (MathUtils.IsClose(stiffenerParam.Thickness, 0.0, 1E-09) ? ownerPlate.Thickness : stiffenerParam.Thickness);
			bool flag = false;
			// num2 is the distance from hwFromOwner to the weld centre. On a beam that is not
			// selected, the loop stops at the stiffener whose offset equals this distance, and
			// that stiffener is not created.
			Vector3D v = centerOfWeldsFromBeam - hwFromOwner;
			double num2 = v.Length;
			bool flag2 = beam.IsPrimary();
			bool flag3 = beam.IsSecondary();
			IMatrix44 coordinateSystemWorld = beam.CoordinateSystemWorld;
			Matrix44 initialMatrix = DirectionUtils.CoordinateSystemFromXY(coordinateSystemWorld.AxisX, coordinateSystemWorld.AxisY);
			// Keeps the unrotated X axis, which the hwFromOwner shift below needs.
			CI.Geometry3D.Vector3D vector = initialMatrix.AxisX;
			// This frame has its X axis reversed and is used for the plate on the opposite side.
			Matrix44 initialMatrix2 = DirectionUtils.CoordinateSystemFromXY(Vector3DExt.Reversed(coordinateSystemWorld.AxisX), coordinateSystemWorld.AxisY);
			IBeamProperties beamProperties = beam.Properties as IBeamProperties;
			bool isMirroredY = beamProperties != null && beamProperties.IsMirroredY;
			bool isMirroredZ = beamProperties != null && beamProperties.IsMirroredZ;
			double num3 = 0.0;
			double angle = stiffenerParam.AngleBetweenStiffenerAndAxis;
			double extThick = stiffenerParam.FlangeExtensionThickness;
			IConnectedBeam connectedBeam = stiffenerParam.ReferenceBeam as IConnectedBeam;
			if (connectedBeam != null)
			{
				StraightLine line = beam.GetLine();
				StraightLine line2 = connectedBeam.GetLine();
				switch (beam.CrossSection.GetCSType())
				{
				case CrossSectionType.I_Symmetric:
				case CrossSectionType.I:
				case CrossSectionType.LI_Symmetric:
				case CrossSectionType.LI_U:
				{
					// Falls back to Plates[3] when no plate faces the reference beam.
					IPlate plate2 = beam.Plates[3];
					Vector3D direction2 = line.Direction;
					Vector3D direction3 = line2.Direction;
					foreach (KeyValuePair<int, IPlate> plate in beam.Plates)
					{
						// The tolerance is 0.001 degrees in radians. If the matching plate is not
						// the web, the stiffener counts as welded to a flange, so it is later
						// rotated about Y instead of Z.
						if (MathUtils.IsClose(Vector3DExt.AngleTo(plate.Value.GetSideXY().Graph2dGetExternalDirectorInWCS(), direction3), 0.0, 1.7453292519057202E-05))
						{
							plate2 = plate.Value;
							if (plate2.Type != ConnectionPartType.Column_Web)
							{
								flag = true;
							}
							break;
						}
					}
					num3 = ComputeWeldAngle(plate2, ref direction2, ref direction3);
					if (beam.CrossSection.GetCSType() == CrossSectionType.LI_Symmetric)
					{
						// For LI_Symmetric the sign of the weld angle is flipped.
						num3 = 0.0 - num3;
					}
					break;
				}
				case CrossSectionType.Channel_UshapeThickness_Symmetric:
				case CrossSectionType.Channel_UShape_Symmetric_TopFlanges:
				{
					IPlate plate2 = beam.Plates[3];
					Vector3D direction2 = line.Direction;
					Vector3D direction3 = line2.Direction;
					num3 = ComputeWeldAngle(plate2, ref direction2, ref direction3);
					if (isMirroredY)
					{
						num3 = 0.0 - num3;
					}
					break;
				}
				case CrossSectionType.PI_AsymetricVariableSame_TopFlanges:
				case CrossSectionType.PI_AsymetricVariable_TopFlanges:
				{
					IPlate plate2 = beam.Plates.Values.First((IPlate p) => p.Type == ConnectionPartType.Column_Web);
					Vector3D direction2 = line.Direction;
					Vector3D direction3 = line2.Direction;
					num3 = ComputeWeldAngle(plate2, ref direction2, ref direction3);
					break;
				}
				default:
					// A reference beam is rejected for every other section type.
					throw new ArgumentOutOfRangeException();
				}
			}
			angle += num3;
			// Normalising here lets the zero test below catch angles that sum to a full turn.
			angle = MathUtils.NormalizeAngleRadToMinusPiPi(angle);
			Point3D point3D = default(Point3D);
			Point3DExt.Set(initialMatrix, point3D);
			if (!MathUtils.IsClose(angle, 0.0, 1E-09))
			{
				// Rotating a frame about one of its own axes leaves that axis unchanged. So
				// initialMatrix2 turns about the same axis even though initialMatrix has already
				// been rotated.
				if (flag)
				{
					initialMatrix.Rotate(angle, initialMatrix.AxisY);
					initialMatrix2.Rotate(angle, initialMatrix.AxisY);
				}
				else
				{
					initialMatrix.Rotate(angle, initialMatrix.AxisZ);
					initialMatrix2.Rotate(angle, initialMatrix.AxisZ);
				}
			}
			// Rejects a rotated reverse axis whose dot product with the beam's Z axis is within
			// 1e-6 of one.
			if (MathUtils.IsClose(Math.Abs(Vector3DExt.DotProduct(initialMatrix2.AxisX, coordinateSystemWorld.AxisZ)), 1.0, 1E-06))
			{
				throw new Exception(ConnectionsMessages.InvalidStiffenerDirection);
			}
			if (connectedBeam != null)
			{
				// Moves hwFromOwner by the gap between two hits on the reference surface's plane.
				// One hit comes from projecting along the fully rotated Y axis, the other from
				// projecting along a Y axis turned only by the weld angle.
				if (!MathUtils.IsClose(stiffenerParam.AngleBetweenStiffenerAndAxis, 0.0, 1E-09))
				{
					Matrix44 matrix = DirectionUtils.CoordinateSystemFromXY(coordinateSystemWorld.AxisX, coordinateSystemWorld.AxisY, vector);
					matrix.Rotate(num3, initialMatrix.AxisZ);
					StraightLine line3 = connectedBeam.GetLine();
					CircumscribedBox boundingBox = new CircumscribedBox((CircumscribedBox)beam.BoundingBox);
					// The box is grown by 5.0 before the search.
					boundingBox.Include(5.0);
					IVirtualSurface[] array = boundingBox.GetCSVirtualSurfacesAlignedWithPoint(line3);
					if (array == null || array.Length == 0)
					{
						throw new Exception(ConnectionsMessages.VirtualSurfaceNotFound);
					}
					IVirtualSurface virtualSurface2 = array[0];
					CI.Geometry3D.Plane3D plane;
					// When the surface carries plates, the plane of its first plate is used
					// instead of the surface's own plane.
					if (virtualSurface2.GetPlates() == null || !virtualSurface2.GetPlates().Any())
					{
						plane = virtualSurface2.Plane;
					}
					else
					{
						plane = Plate2DGeometryExt.GetPlane(virtualSurface2.GetPlates()[0], ref hwFromOwner);
					}
					Point3D point3D2 = Plane3DExt.PointOnPlaneByVectorAndPoint(plane, hwFromOwner, initialMatrix.AxisY.ToMediaVector3D());
					Vector3D vector3D = Plane3DExt.PointOnPlaneByVectorAndPoint(plane, hwFromOwner, matrix.AxisY.ToMediaVector3D()) - point3D2;
					hwFromOwner = hwFromOwner + vector3D;
				}
			}
			int num4 = 1;
			// The count is rounded up and capped, so a Count of 2.3 gives 3 stiffeners.
			int num5 = Math.Min(100, MathUtils.RoundUp(stiffenerParam.Count));
			// With more than one stiffener, a spacing smaller than the plate thickness is
			// rejected.
			if (num5 > 1 && Math.Abs(stiffenerParam.HeightStep) < num)
			{
				throw new ArgumentException();
			}
			while (true)
			{
				// With Height 0.1 and HeightStep 0.2, the third stiffener sits 0.5 along the
				// direction.
				double num6 = stiffenerParam.Height + (num4 - 1) * stiffenerParam.HeightStep;
				point3D = hwFromOwner + num6 * directionOfStiffener;
				Matrix44 matrix2;
				Matrix44 matrix3;
				if (beam.IsSelected())
				{
					IPoint3D point = point3D.ToIPoint3D();
					IntersectionResults intersection = GeomOperation.GetIntersection(beam.Segment, point, 0.005, 0.0001, false);
					// The count limit is checked only after the intersection is computed.
					if (num4 > num5)
					{
						break;
					}
					if (intersection != IntersectionResults.Point)
					{
						// When the point falls off the beam segment (tolerance 0.005), the whole
						// method returns. Plates added on earlier passes stay in addedPlates.
						return;
					}
				}
				else if (num4 > num5 || MathUtils.IsClose(num6, num2, 1E-10))
				{
					break;
				}
				matrix2 = new Matrix44(initialMatrix);
				Point3DExt.Set(matrix2, point3D);
				matrix3 = new Matrix44(initialMatrix2);
				Point3DExt.Set(matrix3, point3D);
				if (flag2 || (flag3 && stiffenerParam.Shape == PlateShapeCode.OwnerShape))
				{
					ConnectionContext stiffenerContext = new ConnectionContext();
					stiffenerContext.ExecutionContext = context;
					stiffenerContext.ConnectionModel = cm;
					stiffenerContext.Parameter = stiffenerParam;
					stiffenerContext.Material = plateMaterial;
					stiffenerContext.Thickness = num;
					stiffenerContext.Beam = beam;
					ConnectionContext arg = stiffenerContext;
					// A plate-type parameter yields a single plate and ends the loop.
					if (stiffenerParam.IsPlate())
					{
						addedPlates.Add(FindStiffenerPlate(arg));
						break;
					}
					else
					{
						IPlate item = CreateStiffenerPlate(matrix2, arg);
						addedPlates.Add(item);
					}
				}
				else
				{
					if (stiffenerParam.Position == PositionCode.Custom)
					{
						// A custom position builds a single plate and ends the loop.
						addedPlates.Add(BuildStiffenerPlate(context, cm, stiffenerParam, beam, num, plateMaterial));
						break;
					}
					CrossSectionType cSType = beam.CrossSection.GetCSType();
					IPlate item2;
					IPlate item3;
					IPlate plate;
					StiffenerGeometry stiffenerGeometry;
					switch (cSType)
					{
					case CrossSectionType.I_Symmetric:
					case CrossSectionType.I:
					case CrossSectionType.LI_Symmetric:
					case CrossSectionType.LI_U:
					{
						item2 = null;
						item3 = null;
						plate = null;
						CrossSectionType cSType2 = beam.CrossSection.GetCSType();
						if (cSType2 == CrossSectionType.I_Symmetric || cSType2 == CrossSectionType.I)
						{
							// Mirroring about Y swaps which flange is used as first and which as
							// second.
							if (isMirroredY)
							{
								item3 = beam.Plates[2];
								item2 = beam.Plates[1];
								plate = beam.Plates[3];
							}
							else
							{
								item3 = beam.Plates[1];
								item2 = beam.Plates[2];
								plate = beam.Plates[3];
							}
							if (stiffenerParam.IsAuto())
							{
								if (MathUtils.IsClose(extThick, 0.0, 1E-09))
								{
									// In Auto mode with no extension given, the bottom flange
									// thickness is used. A value under 0.002 means no extension.
									extThick = (crossSection.Shape.Components[0].Geometry as CssSteelShapeIrec).TfBottom;
									extThick = (MathUtils.IsLesser(extThick, 0.002, 1E-10) ? 0.0 : extThick);
								}
							}
						}
						else if (cSType2 == CrossSectionType.LI_Symmetric || cSType2 == CrossSectionType.LI_U)
						{
							CI.Geometry2D.Rectangle2D rectangle2D = crossSection.Shape.Components[0].Geometry as CI.Geometry2D.Rectangle2D;
							CI.Geometry2D.Rectangle2D rectangle2D2 = crossSection.Shape.Components[1].Geometry as CI.Geometry2D.Rectangle2D;
							item2 = beam.Plates[1];
							item3 = beam.Plates[2];
							plate = beam.Plates[3];
							// The rect becomes symmetric about zero with half the wider
							// component's width, and its top and bottom are kept. Widths 0.2 and
							// 0.3 give a left edge of -0.15 and a width of 0.3. Because rect is
							// passed by ref, the caller sees the new rect.
							RectExt.Normalize(ref rect);
							double num7 = 0.5 * Math.Max(rectangle2D.Width, rectangle2D2.Width);
							double y = rect.Top;
							double y2 = rect.Bottom;
							rect = new Rect(0.0 - num7, y, 2.0 * num7, y2 - y);
						}
						StiffenerGeometry stiffenerGeometry1 = new StiffenerGeometry();
						stiffenerGeometry1.ExecutionContext = context;
						stiffenerGeometry1.ConnectionModel = cm;
						stiffenerGeometry1.Parameter = stiffenerParam;
						stiffenerGeometry1.Bounds = rect;
						stiffenerGeometry1.CutHoles = true;
						stiffenerGeometry1.Offset = 0.0;
						stiffenerGeometry1.FirstThickness = item3.Thickness;
						stiffenerGeometry1.SecondThickness = item2.Thickness;
						stiffenerGeometry1.ThirdThickness = plate.Thickness;
						stiffenerGeometry1.Material = plateMaterial;
						stiffenerGeometry1.Thickness = num;
						stiffenerGeometry1.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry1.Angle = angle;
						stiffenerGeometry1.ExtensionThickness = extThick;
						stiffenerGeometry1.IsMirroredY = isMirroredY;
						stiffenerGeometry1.IsMirroredZ = isMirroredZ;
						// Mirroring about Z reverses the outer plates' order; the web always stays
						// in the middle.
						stiffenerGeometry1.Plates = ((!isMirroredZ) ? new IPlate[3] { item3, plate, item2 } : new IPlate[3] { item2, plate, item3 });
						stiffenerGeometry1.IsWeldedToFlange = flag;
						StiffenerGeometry piParams = stiffenerGeometry1;
						// The right-side plate uses matrix2. Auto creates both sides.
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.RightSide) == PositionCode.RightSide)
						{
							IPlate item4 = CreateStiffenerPlate(matrix2, piParams);
							addedPlates.Add(item4);
						}
						// This break leaves only the switch, so the loop goes on to the next
						// stiffener.
						if (stiffenerParam.Position != PositionCode.Auto && (stiffenerParam.Position & PositionCode.LeftSide) != PositionCode.LeftSide)
						{
							break;
						}
						// piParams is shared by both plates, so this flag may only change after
						// the right plate has been built.
						piParams.CutHoles = false;
						IPlate item5 = CreateStiffenerPlate(matrix3, piParams);
						addedPlates.Add(item5);
						break;
					}
					case CrossSectionType.RI_UniformThicknessPlateStiffeners:
					{
						IPlate rightPlate = null;
						IPlate leftPlate = null;
						rightPlate = beam.Plates[1];
						leftPlate = beam.Plates[2];
						StiffenerGeometry stiffenerGeometry3 = new StiffenerGeometry();
						stiffenerGeometry3.ExecutionContext = context;
						stiffenerGeometry3.ConnectionModel = cm;
						stiffenerGeometry3.Parameter = stiffenerParam;
						stiffenerGeometry3.Bounds = rect;
						stiffenerGeometry3.CutHoles = true;
						stiffenerGeometry3.Offset = 0.0;
						// This shape has no third component, so the first thickness stays zero and
						// only two plates are passed.
						stiffenerGeometry3.FirstThickness = 0.0;
						stiffenerGeometry3.SecondThickness = rightPlate.Thickness;
						stiffenerGeometry3.ThirdThickness = leftPlate.Thickness;
						stiffenerGeometry3.Material = plateMaterial;
						stiffenerGeometry3.Thickness = num;
						stiffenerGeometry3.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry3.Angle = angle;
						stiffenerGeometry3.ExtensionThickness = extThick;
						stiffenerGeometry3.IsMirroredY = isMirroredY;
						stiffenerGeometry3.IsMirroredZ = isMirroredZ;
						stiffenerGeometry3.Plates = new IPlate[2] { rightPlate, leftPlate };
						stiffenerGeometry = stiffenerGeometry3;
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.RightSide) == PositionCode.RightSide)
						{
							IPlate item6 = CreateStiffenerPlate2(matrix2, stiffenerGeometry);
							addedPlates.Add(item6);
						}
						if (stiffenerParam.Position == PositionCode.Auto || (stiffenerParam.Position & PositionCode.LeftSide) == PositionCode.LeftSide)
						{
							stiffenerGeometry.CutHoles = false;
							IPlate item7 = CreateStiffenerPlate2(matrix3, stiffenerGeometry);
							addedPlates.Add(item7);
						}
						break;
					}
					case CrossSectionType.Channel_UshapeThickness_Symmetric:
					case CrossSectionType.Channel_UShape_Symmetric_TopFlanges:
					{
						CssSteelChannel cssSteelChannel = crossSection.Shape.Components[0].Geometry as CssSteelChannel;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							extThick = cssSteelChannel.Bf;
						}
						stiffenerGeometry = new StiffenerGeometry();
						stiffenerGeometry.ExecutionContext = context;
						stiffenerGeometry.ConnectionModel = cm;
						stiffenerGeometry.Parameter = stiffenerParam;
						stiffenerGeometry.Bounds = rect;
						stiffenerGeometry.CutHoles = true;
						// The offset places the plate on the web centre line. For example, a Left
						// of -0.1 with Tw 0.008 gives -0.096.
						stiffenerGeometry.Offset = rect.Left + 0.5 * cssSteelChannel.Tw;
						stiffenerGeometry.FirstThickness = cssSteelChannel.Tf;
						stiffenerGeometry.SecondThickness = cssSteelChannel.Tf;
						stiffenerGeometry.ThirdThickness = cssSteelChannel.Tw;
						stiffenerGeometry.Material = plateMaterial;
						stiffenerGeometry.Thickness = num;
						stiffenerGeometry.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry.Angle = angle;
						stiffenerGeometry.ExtensionThickness = extThick;
						// The Y and Z mirror flags are passed crosswise for this shape.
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
						StiffenerGeometry stiffenerGeometry4 = stiffenerGeometry;
						// Channels always get one plate on matrix2, whatever Position says.
						IPlate item8 = CreateStiffenerPlate(matrix2, stiffenerGeometry4);
						addedPlates.Add(item8);
						break;
					}
					case CrossSectionType.PI_AsymetricVariable_TopFlanges:
					{
						IPlate plate4 = null;
						IPlate leftPlate = null;
						IPlate rightPlate = null;
						// The scan stops after three matches. Each plate type keeps the last match
						// it saw.
						int num8 = 0;
						foreach (KeyValuePair<int, IPlate> plate5 in beam.Plates)
						{
							IPlate value = plate5.Value;
							if (value.Type == ConnectionPartType.Column_TopFlange)
							{
								plate4 = value;
								num8++;
							}
							else if (value.Type == ConnectionPartType.Column_BottomFlange)
							{
								leftPlate = value;
								num8++;
							}
							else if (value.Type == ConnectionPartType.Column_Web)
							{
								rightPlate = value;
								num8++;
							}
							if (num8 == 3)
							{
								break;
							}
						}
						CssSteelShapeThinWall cssSteelShapeThinWall = crossSection.Shape.Components[0].Geometry as CssSteelShapeThinWall;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							extThick = cssSteelShapeThinWall.BfBottom;
						}
						StiffenerGeometry stiffenerGeometry5 = new StiffenerGeometry();
						stiffenerGeometry5.ExecutionContext = context;
						stiffenerGeometry5.ConnectionModel = cm;
						stiffenerGeometry5.Parameter = stiffenerParam;
						stiffenerGeometry5.Bounds = rect;
						stiffenerGeometry5.CutHoles = true;
						stiffenerGeometry5.Offset = rect.Left + 0.5 * cssSteelShapeThinWall.Tw;
						stiffenerGeometry5.FirstThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry5.SecondThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry5.ThirdThickness = cssSteelShapeThinWall.Tw;
						stiffenerGeometry5.Material = plateMaterial;
						stiffenerGeometry5.Thickness = num;
						stiffenerGeometry5.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry5.Angle = angle;
						stiffenerGeometry5.ExtensionThickness = extThick;
						stiffenerGeometry5.IsMirroredY = isMirroredY;
						stiffenerGeometry5.IsMirroredZ = isMirroredZ;
						// The order is bottom flange, web, top flange.
						stiffenerGeometry5.Plates = new IPlate[3] { leftPlate, rightPlate, plate4 };
						stiffenerGeometry = stiffenerGeometry5;
						StiffenerGeometry piParams3 = stiffenerGeometry;
						IPlate item9 = CreateStiffenerPlate(matrix2, piParams3);
						addedPlates.Add(item9);
						break;
					}
					case CrossSectionType.PI_AsymetricVariableSame_TopFlanges:
					{
						IPlate plate6 = null;
						IPlate plate7 = null;
						// The webs are stored in the order they are met, and the scan stops after
						// five matches.
						IPlate[] array2 = new IPlate[3];
						int num9 = 0;
						int num10 = 0;
						foreach (KeyValuePair<int, IPlate> plate8 in beam.Plates)
						{
							IPlate value2 = plate8.Value;
							if (value2.Type == ConnectionPartType.Column_TopFlange)
							{
								plate6 = value2;
								num9++;
							}
							else if (value2.Type == ConnectionPartType.Column_BottomFlange)
							{
								plate7 = value2;
								num9++;
							}
							else if (value2.Type == ConnectionPartType.Column_Web)
							{
								array2[num10] = value2;
								num9++;
								num10++;
							}
							if (num9 == 5)
							{
								break;
							}
						}
						CssSteelShapeThinWall cssSteelShapeThinWall2 = crossSection.Shape.Components[0].Geometry as CssSteelShapeThinWall;
						if (MathUtils.IsClose(extThick, 0.0, 1E-09))
						{
							extThick = cssSteelShapeThinWall2.BfBottom;
						}
						// The bounds are narrowed on the right by one web thickness. A width of
						// 0.3 with Tw 0.01 becomes 0.29.
						rect2 = new Rect(rect.Left, rect.Top, rect.Width - cssSteelShapeThinWall2.Tw, rect.Height);
						stiffenerGeometry = new StiffenerGeometry();
						stiffenerGeometry.ExecutionContext = context;
						stiffenerGeometry.ConnectionModel = cm;
						stiffenerGeometry.Parameter = stiffenerParam;
						stiffenerGeometry.Bounds = rect2;
						stiffenerGeometry.CutHoles = true;
						stiffenerGeometry.Offset = rect2.Left + 0.5 * cssSteelShapeThinWall2.Tw;
						stiffenerGeometry.FirstThickness = cssSteelShapeThinWall2.Tw;
						stiffenerGeometry.SecondThickness = cssSteelShapeThinWall2.Tw;
						stiffenerGeometry.ThirdThickness = cssSteelShapeThinWall2.Tw;
						stiffenerGeometry.Material = plateMaterial;
						stiffenerGeometry.Thickness = num;
						stiffenerGeometry.PlateShape = stiffenerParam.PlateShape;
						stiffenerGeometry.Angle = angle;
						stiffenerGeometry.ExtensionThickness = extThick;
						stiffenerGeometry.IsMirroredY = isMirroredY;
						stiffenerGeometry.IsMirroredZ = isMirroredZ;
						// The order is bottom flange, second web, top flange, first web, third
						// web.
						stiffenerGeometry.Plates = new IPlate[5] { plate7, array2[1], plate6, array2[0], array2[2] };
						StiffenerGeometry stiffenerGeometry6 = stiffenerGeometry;
						IPlate item10 = CreateBasicStiffenerPlate(matrix2, stiffenerGeometry6);
						addedPlates.Add(item10);
						break;
					}
					default:
						throw new ArgumentOutOfRangeException();
					}
				}
				num4++;
			}
		}
	}
}
