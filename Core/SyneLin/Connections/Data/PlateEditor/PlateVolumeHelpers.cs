using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;

namespace SyneLin.Connections.Data.PlateEditor
{
  /// <summary>
  /// The outlines plate editors give plates.
  /// </summary>
  public static class PlateVolumeHelpers
  {
    /// <summary>The plate's outline in its own system.</summary>
    public static IPolyLine3D GetPlateOutline(IRegion3D geometry, IMatrix44 lcs)
    {
      return new PolyLine3D(geometry.Outline.Segments.Select(s => (ISegment3D)new LineSegment3D(lcs.TransformToLCS(s.StartPoint), lcs.TransformToLCS(s.EndPoint))));
    }

    /// <summary>
    /// The region the editor of the plate's kind gives it (in the plate's system), with that
    /// editor's data; none when no editor of its kind has an outline.
    /// </summary>
    public static Tuple<IRegion3D, object> GetEditorRegion(IPolyLine3D outline, ConnectionPartType partType, List<int> connectedParts, List<PlateEditorData> editors, double offset, object settings)
    {
      var editor = editors.FirstOrDefault(e => e.PartType == partType && e.Outline.Count > 2) ?? editors.FirstOrDefault(e => e.Outline.Count > 2);
      if (editor == null)
      {
        return null;
      }
      var polyline = new PolyLine3D();
      for (int i = 0; i < editor.Outline.Count; i++)
      {
        double[] a = editor.Outline[i], b = editor.Outline[(i + 1) % editor.Outline.Count];
        polyline.Add(new LineSegment3D(new CI.Geometry3D.Point3D(a[0], a[1], 0), new CI.Geometry3D.Point3D(b[0], b[1], 0)));
      }
      return Tuple.Create((IRegion3D)new Region3D(polyline), (object)editor);
    }
  }
}
