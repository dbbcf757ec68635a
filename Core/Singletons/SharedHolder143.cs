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
  /// Call proxy: the member a stiffener's parameters stiffen.
  /// </summary>
  internal static class SharedHolder143
  {
    internal static IConnectedBeam InvokeMember(IStiffenerParam param) => param.RootObject;
  }
}
