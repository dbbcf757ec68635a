using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Model
{
    /// <summary>
    /// A concrete block that anchors are cast in: its id, material, depth and system; its top face
    /// lies in the system's XY plane.
    /// </summary>
    public interface IConcreteBlock : IConnectionPart
    {
        double Depth { get; }

        CI.StructModel.Libraries.Material.IMatConcrete Material { get; }

        /// <summary>The block's top face, in the global system.</summary>
        IRegion3D Geometry { get; }

        IMatrix44 LCS { get; }

        /// <summary>The system of the block's surface that anchors are set in: its top (0) or its bottom (1, facing down).</summary>
        IMatrix44 GetSelectedSurfaceLCS(int surfaceId)
        {
            if (surfaceId != 1)
            {
                return LCS;
            }
            var bottom = new Matrix44(LCS);
            bottom.Origin = LCS.TransformToGCS(new Point3D(0, 0, -Depth));
            bottom.AxisY = bottom.AxisY * -1.0;
            bottom.AxisZ = bottom.AxisZ * -1.0;
            return bottom;
        }

        /// <summary>The block's depth below the selected surface.</summary>
        double GetDepthForSelectedSurface(int surfaceId) => Depth;

        /// <summary>The number of the block's surfaces an anchor grid may stand on (its top and, as surface 1, its bottom).</summary>
        int GetSurfaceCount() => 2;

        /// <summary>The outline of the selected surface (the top's outline, or the same outline at the bottom).</summary>
        IPolyLine3D GetConcretePolylineAccordingSurface(int surfaceId)
        {
            if (surfaceId != 1)
            {
                return Geometry.Outline;
            }
            var down = LCS.AxisZ * -Depth;
            var points = GeomOperation.GetPoints(Geometry.Outline).Select(p => (IPoint3D)new Point3D(p.X + down.DirectionX, p.Y + down.DirectionY, p.Z + down.DirectionZ)).ToList();
            var outline = new PolyLine3D();
            for (int i = 0; i < points.Count; i++)
            {
                outline.Add(new LineSegment3D(points[i], points[(i + 1) % points.Count]));
            }
            return outline;
        }
    }
}
