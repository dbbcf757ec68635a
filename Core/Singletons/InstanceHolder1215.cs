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
  /// Call proxy: a segment of a list.
  /// </summary>
  internal static class InstanceHolder1215
  {
    internal static ISegment3D InvokeMember(IList<ISegment3D> segments, int index) => segments[index];
  }
}
