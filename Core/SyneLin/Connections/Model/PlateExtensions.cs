using System;
using System.Collections.Generic;
using System.Linq;
using CI.Geometry3D;
using SyneLin.Connections.Data;

namespace SyneLin.Connections.Model
{
  /// <summary>
  /// Relations between a connection's plates, and what a plate is.
  /// </summary>
  public static class PlateExtensions
  {
    /// <summary>
    /// True when the planes of the two plates are parallel: their normals (the systems' z axes)
    /// make an angle of at most angleTolerance (rad) or of at least pi less it.
    /// </summary>
    public static bool IsParallelTo(this IPlate plate, IPlate other, double angleTolerance = 1e-6)
    {
      Vector3D a = plate.LCS.AxisZ, b = other.LCS.AxisZ;
      double cx = (a.DirectionY * b.DirectionZ) - (a.DirectionZ * b.DirectionY);
      double cy = (a.DirectionZ * b.DirectionX) - (a.DirectionX * b.DirectionZ);
      double cz = (a.DirectionX * b.DirectionY) - (a.DirectionY * b.DirectionX);
      double dot = (a.DirectionX * b.DirectionX) + (a.DirectionY * b.DirectionY) + (a.DirectionZ * b.DirectionZ);
      double angle = Math.Atan2(Math.Sqrt((cx * cx) + (cy * cy) + (cz * cz)), Math.Abs(dot));
      return angle <= angleTolerance;
    }

    /// <summary>Orders plates by their ids.</summary>
    public static int ComparePlatesById(IPlate x, IPlate y) => x.Id.CompareTo(y.Id);

    /// <summary>
    /// Names the plates made by one operation: each unnamed plate gets its kind's letter (or the
    /// suffix given) and its id, and is marked valid for the analysis.
    /// </summary>
    public static void Accept(IEnumerable<IPlate> plates, char? suffix)
    {
      foreach (IPlate plate in plates)
      {
        if (string.IsNullOrEmpty(plate.Name))
        {
          plate.Name = (suffix?.ToString() ?? (plate.PartType == ConnectionPartType.Stiffener ? "STIFF" : "P")) + plate.Id;
        }
        plate.IsValidForAnalysis = true;
      }
    }

    public static bool IsTimberPart(this IPlate plate) => (plate.PartType & (ConnectionPartType.TimberBase | ConnectionPartType.TimberGusset | ConnectionPartType.TimberConnectingPlate)) != 0;

    public static bool IsFlange(this IPlate plate) => plate.PartType == ConnectionPartType.Flange || plate.PartType == ConnectionPartType.Column_TopFlange || plate.PartType == ConnectionPartType.Column_BottomFlange;

    public static bool IsStiffener(this IPlate plate) => plate.PartType == ConnectionPartType.Stiffener || plate.PartType == ConnectionPartType.Rib;

    /// <summary>The plate's name with its member's (for a plate of a member).</summary>
    public static string GetFriendlyName(this IPlate plate) => plate.Beam == null ? plate.Name : plate.Beam.Name + " " + plate.Name;

    public static string NameForClashLog(this IPlate plate) => plate?.GetFriendlyName() ?? string.Empty;

    /// <summary>Sets the plates' owner (the rib's parent part); none makes them plates of the connection.</summary>
    public static void SetRibParent(this IEnumerable<IPlate> plates, IConnectionPart parent)
    {
      foreach (IPlate plate in plates)
      {
        plate.Owner = parent;
      }
    }
  }
}
