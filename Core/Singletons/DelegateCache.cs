using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CI.Geometry3D;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using WM = System.Windows.Media.Media3D;

namespace Singletons
{
  /// <summary>
  /// The delegates the stiffener command hands on: a segment's end points, and the finishing of a
  /// plate it made (its outline cleaned, its region given the plate's axes).
  /// </summary>
  internal sealed class DelegateCache
  {
    internal static readonly DelegateCache Instance = new DelegateCache();

    internal readonly Func<ISegment3D, IEnumerable<IPoint3D>> GetSegmentPoints = segment => new[] { segment.StartPoint, segment.EndPoint };

    internal readonly Action<IPlate> ApplyPlateExtension = plate => plate.FinalizeComputing();
  }
}
