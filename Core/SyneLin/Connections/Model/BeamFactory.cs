using System.Linq;
using CI.Geometry2D;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Makes a connection's members with their plates.
  /// </summary>
  public static class BeamFactory
  {
    /// <summary>
    /// A member of the section placed by its parameters' system (x along the member away from the
    /// joint's node), its length in the joint from them, with a plate for each rectangular
    /// component of its section: a component wider than high is a flange (its plate in the
    /// member's x-y plane, its height the thickness), one higher than wide a web (in the x-z
    /// plane). The plates are keyed from 1 in the section's order (1 top flange, 2 bottom flange,
    /// 3 web for a welded I). The member is added to the connection when asked.
    /// </summary>
    public static IConnectedBeam CreateSteelBeamWithLcsCore(IScriptExecutionContext context, IConnectionModel model, ICssCenterLine centerLine, IBeamProperties beamParams, ICrossSection crossSection, bool isBothFlangeSymetry, bool addToModel)
    {
      var beam = new ConnectedBeam(model)
      {
        CrossSection = crossSection,
        LCS = beamParams.GetPlacementLcs(),
        Length = beamParams.Length,
        IsBearing = beamParams.IsBearing,
        RelativePosition = beamParams.RelativePosition,
        Position = beamParams.IsContinuous ? ConnectedBeamPosition.Continuous : ConnectedBeamPosition.Ended,
        Properties = beamParams,
        Params = beamParams,
        Operation = beamParams,
      };
      if (addToModel)
      {
        int id = model.Beams.Count == 0 ? 1 : model.Beams.Keys.Max() + 1;
        beam.Id = id;
        beam.UniqueId = id;
        model.Beams[id] = beam;
      }
      int key = 1;
      foreach (var component in crossSection.Components.Items)
      {
        if (component.Geometry is Rectangle2D rectangle)
        {
          beam.Plates[key] = MakePlate(model, beam, rectangle, component.Material, key, centerLine);
          key++;
        }
      }
      return beam;
    }

    private static IPlate MakePlate(IConnectionModel model, ConnectedBeam beam, Rectangle2D rectangle, CI.StructModel.Libraries.Material.IMaterial material, int key, ICssCenterLine centerLine)
    {
      double y = rectangle.OffsetY - centerLine.CenterY, z = rectangle.OffsetZ - centerLine.CenterZ;
      bool flange = rectangle.Width >= rectangle.Height;
      double length = beam.Length;
      Vector3D ax = beam.LCS.AxisX, ay = beam.LCS.AxisY, az = beam.LCS.AxisZ;
      var plate = new Plate
      {
        Owner = beam,
        Material = material,
        CrossSection = beam.CrossSection,
        Template = beam.CrossSection,
        Thickness = flange ? rectangle.Height : rectangle.Width,
        PartType = flange ? (z >= 0 ? ConnectionPartType.Column_TopFlange : ConnectionPartType.Column_BottomFlange) : ConnectionPartType.Column_Web,
        Name = beam.Name + " " + (flange ? (z >= 0 ? "TF" : "BF") : "W"),
      };
      // The plate's system: x along the member, z its normal (the member's z for a flange, its y for a web).
      IPoint3D origin = beam.LCS.TransformToGCS(new CI.Geometry3D.Point3D(0, y, z));
      plate.LCS = flange ? new Matrix44(origin, ax, ay, az) : new Matrix44(origin, ax, az, -ay);
      double half = (flange ? rectangle.Width : rectangle.Height) / 2.0;
      IPoint3D P(double u, double v) => plate.LCS.TransformToGCS(new CI.Geometry3D.Point3D(u, v, 0));
      var corners = new[] { P(0, -half), P(length, -half), P(length, half), P(0, half) };
      for (int i = 0; i < 4; i++)
      {
        plate.Region.Outline.Add(new LineSegment3D(corners[i], new CI.Geometry3D.Point3D(corners[(i + 1) % 4])));
      }
      int id = model.Plates.Count == 0 && model.Beams.Count == 0 ? 1000 + key : model.Plates.Keys.Concat(model.Beams.Keys).DefaultIfEmpty(0).Max() + 1;
      plate.Id = id;
      plate.UniqueId = id;
      model.Plates[id] = plate;
      return plate;
    }
  }
}
