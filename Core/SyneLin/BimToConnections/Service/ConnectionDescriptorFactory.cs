using System;
using System.Linq;
using CI.StructModel.Libraries.Material;
using GALVENO.Services.Common;
using PrideZa.OpenModelLink;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// Describes the connection at a connection point of an open model, from the structural model
  /// built of it: its members, and the open model's plates there with their steels.
  /// </summary>
  public class ConnectionDescriptorFactory
  {
    /// <summary>
    /// The connection at the open model's connection point of the index. Throws when the structural
    /// model cannot describe it. A plate's steel is the open model's steel of its name, and each
    /// steel a plate uses is a material of the connection once, with the structural model's values.
    /// </summary>
    public ConnectionDescriptor Create(OpenModel.OpenModel openModel, int modelIndex, IServiceInputParam serviceInputParam)
    {
      var openPoint = openModel.ConnectionPoint[modelIndex];
      if (!new ConDescriptorProviderSM(serviceInputParam).GetConnectionDescriptor(openPoint.Id, out var descriptor, out string message))
      {
        throw new InvalidOperationException(message);
      }

      var steels = serviceInputParam.StructuralModel.ContainerStorage.GetContainer<IMaterial>();
      var connection = openModel.Connections.FirstOrDefault(c => c.ConenctionPointId == openPoint.Id);
      foreach (var plate in connection?.Plates ?? Enumerable.Empty<OpenModel.Connection.PlateData>())
      {
        descriptor.Plates.Add(new PlateDescriptor { Plate = plate, Material = openModel.MatSteel.FirstOrDefault(m => m.Name == plate.Material) });
        var steel = steels.FirstOrDefault(m => m.Name == plate.Material);
        if (steel != null && !descriptor.Materials.Any(m => m.Material == steel))
        {
          descriptor.Materials.Add(new MaterialDescriptor { IdeaId = steel.Id, Name = steel.Name, Material = steel, MaterialType = steel.MaterialType });
        }
      }

      return descriptor;
    }
  }
}
