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
  /// Call proxy: the stiffener command's run.
  /// </summary>
  internal static class InstanceHolder0037
  {
    internal static object Invoke(IScriptExecutionContext context, object param, IConnectionModel model) => SyneLin.Connections.Commands.StiffenerCommand.Execute(context, param, model);
  }
}
