using System.Collections.Generic;
using CI.Geometry3D;
using static Pelvilor.CalcController.Purlins.StructuralModelBuilder;

namespace Pelvilor.CalcController.Purlins.Extensions
{
  /// <summary>
  /// Fills the positions of a load that runs over several members, keyed by the position along the
  /// whole line, before the builder turns them into line loads.
  /// </summary>
  public static class MemberLoadMergeExtensions
  {
    public static void SetGeo(this MemberLoadMerge merge, IPolyLine3D polyline)
    {
      merge.Polyline = polyline;
    }

    public static void SetLength(this MemberLoadMerge merge, double length)
    {
      merge.Length = length;
    }

    /// <summary>
    /// Marks the position as the start of a member of the merged load.
    /// </summary>
    public static void SetIsPartOfMultiLoad(this MemberLoadMerge merge, bool start)
    {
      merge.Start = start;
    }

    public static void AddLoad(this SortedList<double, MemberLoadMerge> positions, double position, double value)
    {
      AddLoadAndPos(position, value, positions);
    }

    /// <summary>
    /// Gives each position without a load the value interpolated between its neighbours, and the
    /// member it lies on.
    /// </summary>
    public static void ConsolidateMemberLoadsContinuaousAndInstances(this SortedList<double, MemberLoadMerge> positions)
    {
      UpdateDataLoad(positions);
    }
  }
}
