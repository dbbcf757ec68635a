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
  /// The material of the given name among the connection's plates and members (an error when there is none).
  /// </summary>
  internal static class ConnectionMaterials
  {
    internal static IMaterial GetByName(IScriptExecutionContext context, string name)
    {
      var model = context.Model;
      var material = model?.Plates.Values.Select(p => p.Material).Concat(model.Beams.Values.Select(b => b.Material)).FirstOrDefault(m => m != null && m.Name == name);
      return material ?? throw new ArgumentException(string.Format("The material {0} is not a material of the connection.", name));
    }
  }
}
