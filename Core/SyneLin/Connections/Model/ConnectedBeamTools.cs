using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections.Data;
using WM = System.Windows.Media.Media3D;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Checks and makings of a connection's members.
  /// </summary>
  public static class ConnectedBeamTools
  {
    /// <summary>
    /// The eccentricity of a member aligned to a plate of another member (of the members given): the member and its
    /// plates move along its z axis until its axis stands level with the other member's. A member not aligned stays.
    /// </summary>
    public static void SetEccentricity(this IConnectedBeam beam, IDictionary<int, IConnectedBeam> beams)
    {
      ICreateSegmentParam param = beam.GetParameters();
      IConnectedBeam target = param == null || param.Alignment == AlignmentType.Unknown ? null : beams.Values.FirstOrDefault(b => b != beam && b.OperationId == param.AlignedToPlate.MemberId);
      if (target == null)
      {
        return;
      }

      Vector3D z = beam.LCS.AxisZ, offset = target.LCS.Origin - beam.LCS.Origin;
      Vector3D shift = z * (offset.DirectionX * z.DirectionX + offset.DirectionY * z.DirectionY + offset.DirectionZ * z.DirectionZ);
      IMatrix44 Moved(IMatrix44 m) => new Matrix44(new CI.Geometry3D.Point3D(m.Origin.X + shift.DirectionX, m.Origin.Y + shift.DirectionY, m.Origin.Z + shift.DirectionZ), m.AxisX, m.AxisY, m.AxisZ);
      foreach (IPlate plate in beam.Plates.Values)
      {
        plate.LCS = Moved(plate.LCS);
      }

      beam.LCS = Moved(beam.LCS);
    }

    /// <summary>Every member given (none skipped) must have a cross-section.</summary>
    public static void CheckBeams(IEnumerable<IConnectedBeam> beams)
    {
      foreach (var beam in beams.Where(b => b != null))
      {
        if (beam.CrossSection == null)
        {
          throw new ArgumentException(string.Format("Member {0} has no cross-section.", beam.Name));
        }
      }
    }

    /// <summary>The plate's kind and name, as a message names it.</summary>
    /// <summary>The member's plates whose planes are parallel to the normal (their unit normals' cross product within the precision); false if none.</summary>
    public static bool GetParallelPlates(IConnectedBeam beam, WM.Vector3D normal, out List<IPlate> plates, double precision)
    {
      normal.Normalize();
      plates = beam.Plates.Values.Where(p => { var n = p.Plane.Normal; n.Normalize(); return WM.Vector3D.CrossProduct(n, normal).Length <= precision; }).ToList();
      return plates.Count > 0;
    }

    public static string GetPartTypeNameWithSequence(IPlate plate) => $"{plate.PartType} {plate.Name}";

    public static void CheckBeamSection(IEnumerable<IConnectedBeam> beams) => CheckBeams(beams);

    /// <summary>True for a member of circular hollow section.</summary>
    public static bool IsHollowCircular(IConnectedBeam beam) => beam.CrossSection?.Components?.Items.Any(c => c.Geometry is CI.Geometry2D.Shapes.Steel.CssSteelCircularHollow) == true || (beam.IsHollowSection() && beam.UncoiledSegments.Count > 4);

    /// <summary>True when the section has characteristics given for its elastic design.</summary>
    public static bool IsElasticSectionAvailable(ICrossSection crossSection) => crossSection?.CssCharact != null;

    /// <summary>
    /// The centre line of the section the operation names (the section itself goes out): the line
    /// through the centre of its components' extent.
    /// </summary>
    public static ICssCenterLine GetOriginalCenterLine(IScriptExecutionContext context, ICreateSegmentParam param, out ICrossSection originalCrossSection)
    {
      originalCrossSection = param.CrossSection;
      return new CssCenterLine(originalCrossSection);
    }

    /// <summary>A member of the whole section (a concrete or composite one) placed by its parameters.</summary>
    public static IConnectedBeam CreateCrossSectionBeamWithLcsCore(IScriptExecutionContext context, IConnectionModel model, IBeamProperties beamParams, ICrossSection crossSection, bool addToModel)
    {
      return BeamFactory.CreateSteelBeamWithLcsCore(context, model, new CssCenterLine(crossSection), beamParams, crossSection, false, addToModel);
    }

    /// <summary>
    /// The welds the operation made, split into those on the member (a part they weld is the member, or with
    /// includeBeamPlates a plate of it) and the others.
    /// </summary>
    public static (List<IWeld> OnMember, List<IWeld> Others) GetWeldsForOperationAndMember(this IConnectionModel model, int operationId, IWeldable member, bool includeBeamPlates = false)
    {
      var onMember = new List<IWeld>();
      var others = new List<IWeld>();
      foreach (IWeld weld in model.Welds.Values.Where(w => w.OperationId == operationId))
      {
        bool on = member != null && (weld.Welded ?? new IWeldable[0]).Any(p => p == member || (includeBeamPlates && (p as IPlate)?.ParentConnectedBeam == member));
        (on ? onMember : others).Add(weld);
      }

      return (onMember, others);
    }

    /// <summary>Cuts of the member by its box: the member's plates are kept within its length in the joint.</summary>
    public static void AddCutByBoxes(IConnectedBeam beam)
    {
      if (!beam.CutOperations.Contains(beam.CircumscribedBox))
      {
        beam.CutOperations.Add(beam.CircumscribedBox);
      }
    }

    /// <summary>
    /// The indices of the plate's outline edges at which the member meets it: the first edge that
    /// the member's axis plane crosses, and the next one.
    /// </summary>
    public static void GetConnectedEdgesIndex(IConnectedBeam beam, IPlate plate, out int connectionIndex, out int startBoltIndex)
    {
      connectionIndex = -1;
      startBoltIndex = -1;
      var plane = new Plane3D(beam.LCS.Origin.ToPoint3D(), beam.LCS.AxisX.ToMediaVector3D());
      var segments = plate.Region.Outline.Segments;
      for (int i = 0; i < segments.Count; i++)
      {
        double d1 = plane.GetDistanceToPoint(segments[i].StartPoint), d2 = plane.GetDistanceToPoint(segments[i].EndPoint);
        if (d1 * d2 <= 0)
        {
          if (connectionIndex < 0)
          {
            connectionIndex = i;
          }
          else
          {
            startBoltIndex = i;
            return;
          }
        }
      }
    }
  }
}
