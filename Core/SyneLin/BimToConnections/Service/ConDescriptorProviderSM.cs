using System.Linq;
using CI.Common.CheckMember;
using CI.StructModel.Structure;
using GALVENO.Services.Common;

namespace SyneLin.BimToConnections.Service
{
  /// <summary>
  /// Describes connections from a structural model: each member at a connection point is given
  /// as the design member that holds it.
  /// </summary>
  public class ConDescriptorProviderSM : IConDescriptorProvider
  {
    private readonly IServiceInputParam serviceInputParam;

    public ConDescriptorProviderSM(IServiceInputParam serviceInputParam)
    {
      this.serviceInputParam = serviceInputParam;
    }

    /// <summary>
    /// False when the model has no such connection point, or a member there belongs to no design
    /// member.
    /// </summary>
    public bool GetConnectionDescriptor(int connectionPointId, out ConnectionDescriptor connectionDescriptor, out string message)
    {
      connectionDescriptor = null;
      var storage = serviceInputParam.StructuralModel.ContainerStorage;
      if (!storage.GetContainer<IConnectionPoint>().Items.TryGetValue(connectionPointId, out IConnectionPoint connectionPoint))
      {
        message = $"The structural model has no connection point {connectionPointId}";
        return false;
      }

      var designMembers = storage.GetContainer<IDesignMember>();
      var descriptor = new ConnectionDescriptor { ConnectionPoint = connectionPoint };
      foreach (var connectedMember in connectionPoint.ConnectedMembers())
      {
        var designMember = designMembers.FirstOrDefault(d => d.Members.Contains(connectedMember.Member));
        if (designMember == null)
        {
          message = $"The member {connectedMember.Member.Id} at connection point {connectionPointId} belongs to no design member";
          return false;
        }

        var beam = new ConnectedDesignMember
        {
          DesignMember = designMember,
          IsBearing = connectedMember.IsBearing,
          IsContinuous = connectedMember.IsContinuous,
          ConnectionPoint = connectionPoint.GetPoint3D(),
        };
        beam.Members.Add(new ConnectedElementDescriptor { Member1D = connectedMember.Member as IMember1D, IsInside = connectedMember.IsContinuous });
        descriptor.Beams.Add(beam);
      }

      connectionDescriptor = descriptor;
      message = null;
      return true;
    }
  }
}
