/*
 * Builds an axis-aligned box in a beam's local section frame that encloses a stretch of the beam.
 * The box takes its X extent from two positions along the beam, its Y and Z extents from plate
 * centre-line segments widened by half their thickness, and further extent from the vertices of
 * solid blocks. The six faces become VirtualSurfaces, and the four side faces hold the plates that
 * lie flat on them. Lines or rays given in global coordinates are converted into the same local
 * frame, and the box reports the faces where they enter and exit.
 */
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Model
{
	public class CircumscribedBox : BoundingBox3D, ICircumscribedBox
	{
		/// <summary>
		/// Each surface is a plane through one face of the box, with its outward normal along a
		/// local axis.
		/// </summary>
		private VirtualSurface topSurface;

		private VirtualSurface bottomSurface;

		private VirtualSurface leftSurface;

		private VirtualSurface rightSurface;

		private VirtualSurface frontSurface;

		private VirtualSurface backSurface;

		/// <summary>
		/// Its SectionMatrix maps solid vertices and query lines into the box's local frame.
		/// </summary>
		private IConnectedBeam beam;

		public CircumscribedBox(IConnectedBeam beamSegment, double beginX, double endX, IDictionary<ICssCenterLineSegment, Plates> plates, IList<ISolidBlock> solids)
		{
			// The beam must be set before CalculateBounds, because the solid pass reads
			// beam.SectionMatrix.
			beam = beamSegment;
			CalculateBounds(beginX, endX, plates, solids);
		}

		public CircumscribedBox(CircumscribedBox source)
            : base(source)
		{
			// Each face is copied through VirtualSurface's copy constructor, but the beam
			// reference is shared with the source.
			topSurface = new VirtualSurface(source.topSurface);
			bottomSurface = new VirtualSurface(source.bottomSurface);
			leftSurface = new VirtualSurface(source.leftSurface);
			rightSurface = new VirtualSurface(source.rightSurface);
			frontSurface = new VirtualSurface(source.frontSurface);
			backSurface = new VirtualSurface(source.backSurface);
			beam = source.beam;
		}

		public CircumscribedBox(IConnectedBeam beam, CircumscribedBox source, IDictionary<int, IPlate> plateConversionTable)
            : base(source)
		{
			// The plate table lets each copied face point to the plates of another model; the box
			// is then tied to the beam passed in.
			topSurface = new VirtualSurface(source.topSurface, plateConversionTable);
			bottomSurface = new VirtualSurface(source.bottomSurface, plateConversionTable);
			leftSurface = new VirtualSurface(source.leftSurface, plateConversionTable);
			rightSurface = new VirtualSurface(source.rightSurface, plateConversionTable);
			frontSurface = new VirtualSurface(source.frontSurface, plateConversionTable);
			backSurface = new VirtualSurface(source.backSurface, plateConversionTable);
			this.beam = beam;
		}

		private void CalculateBounds(double beginX, double endX, IDictionary<ICssCenterLineSegment, Plates> plates, IList<ISolidBlock> solids)
		{
			System.Windows.Point normal = default(System.Windows.Point);
			// Min/max makes the order of the ends irrelevant: beginX 300 and endX 0 give an X
			// range of 0 to 300.
			MinimumValue.X = Math.Min(beginX, endX);
			MaximumValue.X = Math.Max(beginX, endX);
			List<IPlate> topPlates = new List<IPlate>();
			List<IPlate> bottomPlates = new List<IPlate>();
			List<IPlate> leftPlates = new List<IPlate>();
			List<IPlate> rightPlates = new List<IPlate>();
			// With null plates, no plate enlarges the bounds; solids are still added and all six
			// surfaces are still built.
			if (plates == null)
			{
				plates = new Dictionary<ICssCenterLineSegment, Plates>();
			}
			foreach (KeyValuePair<ICssCenterLineSegment, Plates> segmentPlates in plates)
			{
				// Only the first segment of the member line is used for the direction and the
				// endpoints.
				System.Windows.Vector direction = segmentPlates.Key.Memberline.Segments[0].EndPoint - segmentPlates.Key.Memberline.StartPoint;
				direction.Normalize();
				// The normal is the segment direction turned by 90 degrees, so it lies across the
				// plate's thickness in the section plane.
				normal = new System.Windows.Point(-1.0 * direction.Y, direction.X);
				double halfThickness = 0.5 * segmentPlates.Key.Thickness;
				// Section X maps to box Y and section Y maps to box Z. A vertical segment with
				// direction (0,1) gives normal (-1,0), so offsetY is half the thickness and
				// offsetZ is 0; a horizontal segment gives the reverse.
				double offsetY = Math.Abs(normal.X * halfThickness);
				double offsetZ = Math.Abs(normal.Y * halfThickness);
				LineSegment2D firstSegment = segmentPlates.Key.Memberline.Segments[0] as LineSegment2D;
				// Plates whose first segment is not a straight line are skipped and do not enlarge
				// the box.
				if (firstSegment != null)
				{
					IdaComPoint2D startPoint = segmentPlates.Key.Memberline.StartPoint;
					foreach (IPlate plate in segmentPlates.Value)
					{
						// This is the tie case: a vertical plate whose outer face sits exactly on
						// the current minimum Y is added without clearing the list, so several
						// plates on the same face are collected.
						if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10) && (MinimumValue.Y + offsetY).IsEqual(startPoint.X, 1E-10))
						{
							rightPlates.Add(plate);
						}
						else
						{
							// Both endpoints are tested. A new lower bound clears the list, and
							// the plate joins it only if it is vertical, that is, parallel to the
							// face. For example, thickness 10 at X=-100 gives a minimum Y of -105.
							if (MinimumValue.Y > startPoint.X - offsetY)
							{
								rightPlates.Clear();
								MinimumValue.Y = startPoint.X - offsetY;
								if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10))
								{
									rightPlates.Add(plate);
								}
							}
							if (MinimumValue.Y > firstSegment.EndPoint.X - offsetY)
							{
								rightPlates.Clear();
								MinimumValue.Y = firstSegment.EndPoint.X - offsetY;
								if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10))
								{
									rightPlates.Add(plate);
								}
							}
						}
						// This mirrors the right-face logic for the maximum Y face, which is the
						// left surface.
						if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10) && (MaximumValue.Y - offsetY).IsEqual(startPoint.X, 1E-10))
						{
							leftPlates.Add(plate);
						}
						else
						{
							if (MaximumValue.Y < startPoint.X + offsetY)
							{
								leftPlates.Clear();
								MaximumValue.Y = startPoint.X + offsetY;
								if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10))
								{
									leftPlates.Add(plate);
								}
							}
							if (MaximumValue.Y < firstSegment.EndPoint.X + offsetY)
							{
								leftPlates.Clear();
								MaximumValue.Y = firstSegment.EndPoint.X + offsetY;
								if (startPoint.X.IsEqual(firstSegment.EndPoint.X, 1E-10))
								{
									leftPlates.Add(plate);
								}
							}
						}
						// The same pattern on section Y fills the bottom face, where only
						// horizontal segments can lie flat.
						if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10) && (MinimumValue.Z + offsetZ).IsEqual(startPoint.Y, 1E-10))
						{
							bottomPlates.Add(plate);
						}
						else
						{
							if (MinimumValue.Z > startPoint.Y - offsetZ)
							{
								bottomPlates.Clear();
								MinimumValue.Z = startPoint.Y - offsetZ;
								if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10))
								{
									bottomPlates.Add(plate);
								}
							}
							if (MinimumValue.Z > firstSegment.EndPoint.Y - offsetZ)
							{
								bottomPlates.Clear();
								MinimumValue.Z = firstSegment.EndPoint.Y - offsetZ;
								if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10))
								{
									bottomPlates.Add(plate);
								}
							}
						}
						if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10) && (MaximumValue.Z - offsetZ).IsEqual(startPoint.Y, 1E-10))
						{
							topPlates.Add(plate);
							// Top is the last check, so continue only skips the two bound updates
							// below once the plate is matched as a tie.
							continue;
						}
						if (MaximumValue.Z < startPoint.Y + offsetZ)
						{
							topPlates.Clear();
							MaximumValue.Z = startPoint.Y + offsetZ;
							if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10))
							{
								topPlates.Add(plate);
							}
						}
						if (MaximumValue.Z < firstSegment.EndPoint.Y + offsetZ)
						{
							topPlates.Clear();
							MaximumValue.Z = firstSegment.EndPoint.Y + offsetZ;
							if (startPoint.Y.IsEqual(firstSegment.EndPoint.Y, 1E-10))
							{
								topPlates.Add(plate);
							}
						}
					}
				}
			}
			// Solid points are added after the plate pass, so they can move a face without
			// changing which plates were assigned to it.
			if (solids != null && solids.Any())
			{
				IMatrix44 matrix = beam.SectionMatrix;
				foreach (ISolidBlock solid in solids)
				{
					foreach (IPoint3D point in solid.Triangulation.PointList.Points)
					{
						// Each triangulation vertex is converted into the beam's local system
						// before it widens the box.
						Add(matrix.TransformToLCS(point));
					}
				}
			}
			// Faces are built from the final bounds. Left is the maximum Y face and right is the
			// minimum Y face.
			topSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(0.0, 0.0, MaximumValue.Z), new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, 1.0), topPlates);
			bottomSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(0.0, 0.0, MinimumValue.Z), new System.Windows.Media.Media3D.Vector3D(0.0, 0.0, -1.0), bottomPlates);
			leftSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(0.0, MaximumValue.Y, 0.0), new System.Windows.Media.Media3D.Vector3D(0.0, 1.0, 0.0), leftPlates);
			rightSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(0.0, MinimumValue.Y, 0.0), new System.Windows.Media.Media3D.Vector3D(0.0, -1.0, 0.0), rightPlates);
			// The two end faces carry no plates.
			frontSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(MinimumValue.X, 0.0, 0.0), new System.Windows.Media.Media3D.Vector3D(-1.0, 0.0, 0.0), new List<IPlate>());
			backSurface = new VirtualSurface(new System.Windows.Media.Media3D.Point3D(MaximumValue.X, 0.0, 0.0), new System.Windows.Media.Media3D.Vector3D(1.0, 0.0, 0.0), new List<IPlate>());
		}

		/// <summary>
		/// These getters expose the fields set by CalculateBounds or by a copy constructor; nothing
		/// else in the class reassigns them.
		/// </summary>
		public IVirtualSurface TopSurface
		{
			get
			{
				return topSurface;
			}
		}

		public IVirtualSurface BottomSurface
		{
			get
			{
				return bottomSurface;
			}
		}

		public IVirtualSurface LeftSurface
		{
			get
			{
				return leftSurface;
			}
		}

		public IVirtualSurface RightSurface
		{
			get
			{
				return rightSurface;
			}
		}

		public IVirtualSurface FrontSurface
		{
			get
			{
				return frontSurface;
			}
		}

		public IVirtualSurface BackSurface
		{
			get
			{
				return backSurface;
			}
		}

		public IVirtualSurface[] GetIntersectedSurfaces(System.Windows.Media.Media3D.Point3D point, System.Windows.Media.Media3D.Vector3D direction)
		{
			// The query is done in the beam's local frame, where the box is axis-aligned.
			System.Windows.Media.Media3D.Point3D localPoint = beam.SectionMatrix.GlobToLoc(point);
			System.Windows.Media.Media3D.Vector3D localDirection = beam.SectionMatrix.GlobToLoc(direction);
			Ray ray = new Ray(localPoint, localDirection);
			// After the call, ray.Tmin and ray.Tmax are read as the entry and exit parameters
			// along localDirection.
			if (this.HasIntersection(ref ray))
			{
				// Index 0 is the entry face and index 1 is the exit face. Either can be null if
				// GetSurfaceAt matches no face within tolerance.
				IVirtualSurface[] surfaces = new IVirtualSurface[2];
				System.Windows.Media.Media3D.Point3D entryPoint = System.Windows.Media.Media3D.Point3D.Add(localPoint, System.Windows.Media.Media3D.Vector3D.Multiply(ray.Tmin, localDirection));
				surfaces[0] = GetSurfaceAt(ref entryPoint);
				System.Windows.Media.Media3D.Point3D exitPoint = System.Windows.Media.Media3D.Point3D.Add(localPoint, System.Windows.Media.Media3D.Vector3D.Multiply(ray.Tmax, localDirection));
				surfaces[1] = GetSurfaceAt(ref exitPoint);
				return surfaces;
			}
			// A miss returns null rather than an empty array.
			return null;
		}

		public IVirtualSurface[] GetIntersectedSurfaces(StraightLine straighLine)
		{
			// This does the same work as the point/direction overload, using the line's point and
			// direction.
			System.Windows.Media.Media3D.Point3D localPoint = beam.SectionMatrix.GlobToLoc(straighLine.Point);
			System.Windows.Media.Media3D.Vector3D localDirection = beam.SectionMatrix.GlobToLoc(straighLine.Direction);
			Ray ray = new Ray(localPoint, localDirection);
			if (this.HasIntersection(ref ray))
			{
				IVirtualSurface[] surfaces = new IVirtualSurface[2];
				System.Windows.Media.Media3D.Point3D entryPoint = System.Windows.Media.Media3D.Point3D.Add(localPoint, System.Windows.Media.Media3D.Vector3D.Multiply(ray.Tmin, localDirection));
				surfaces[0] = GetSurfaceAt(ref entryPoint);
				System.Windows.Media.Media3D.Point3D exitPoint = System.Windows.Media.Media3D.Point3D.Add(localPoint, System.Windows.Media.Media3D.Vector3D.Multiply(ray.Tmax, localDirection));
				surfaces[1] = GetSurfaceAt(ref exitPoint);
				return surfaces;
			}
			return null;
		}

		public void Translate(System.Windows.Media.Media3D.Vector3D vect)
		{
			// Only the two corner points move; the six surfaces keep the positions they were built
			// with.
			MaximumValue.Translate(ref vect);
			MinimumValue.Translate(ref vect);
		}

		public void InflateInLocalX(double extension = 5.0)
		{
			// The probe point keeps the minimum corner's Y and Z, so only its X differs from the
			// box. With X from 0 to 300 and the default of 5, points at -5 and 305 are added.
			Point3D point = new Point3D(MinimumValue);
			point.X = point.X - extension;
			Add(point);
			// MaximumValue.X is read after the first Add, which only moved the minimum side.
			point.X = MaximumValue.X + extension;
			Add(point);
		}

		/// <summary>
		/// Y faces are tested before Z and X, so a point on an edge or corner resolves to a side
		/// face. A point at minimum Y and maximum Z returns the right surface. The tolerance is an
		/// absolute 1E-10.
		/// </summary>
		private IVirtualSurface GetSurfaceAt(ref System.Windows.Media.Media3D.Point3D point)
		{
			if (point.Y.IsEqual(MinimumValue.Y, 1E-10))
			{
				return rightSurface;
			}
			if (point.Y.IsEqual(MaximumValue.Y, 1E-10))
			{
				return leftSurface;
			}
			if (point.Z.IsEqual(MaximumValue.Z, 1E-10))
			{
				return topSurface;
			}
			if (point.Z.IsEqual(MinimumValue.Z, 1E-10))
			{
				return bottomSurface;
			}
			if (point.X.IsEqual(MinimumValue.X, 1E-10))
			{
				return frontSurface;
			}
			if (point.X.IsEqual(MaximumValue.X, 1E-10))
			{
				return backSurface;
			}
			// A point on no face, within tolerance, yields null.
			return null;
		}

		/// <summary>
		/// These explicit interface members forward to the base box, so callers using
		/// ICircumscribedBox see the same dimensions and corners.
		/// </summary>
		double ICircumscribedBox.Width
		{
			get
			{
				return base.Width;
			}
		}

		double ICircumscribedBox.Height
		{
			get
			{
				return base.Height;
			}
		}

		double ICircumscribedBox.Length
		{
			get
			{
				return base.Length;
			}
		}

		IPoint3D ICircumscribedBox.MinimumValue
		{
			get
			{
				return base.MinimumValue;
			}
		}

		IPoint3D ICircumscribedBox.MaximumValue
		{
			get
			{
				return base.MaximumValue;
			}
		}
	}
}
