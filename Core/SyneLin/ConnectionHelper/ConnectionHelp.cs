using System;
using System.IO;
using System.Linq;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Structure;
using GALVENO.Services.Common;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Result;

namespace SyneLin.ConnectionHelper
{
  /// <summary>
  /// Builds the structural model of an open model that its connections are imported from.
  /// </summary>
  public static class ConnectionHelp
  {
    /// <summary>
    /// A new structural model in a working folder of its own, with the open model's points,
    /// steels (by name, then with its Id), members and connection points; the project is given
    /// the model. A connected member that the open model does not hold is left out of its point.
    /// </summary>
    public static IServiceInputParam GenerateStructureModel(MprlManager.MprlManager mprlDb, IdeaProject.IdeaProject ideaProject, OpenModel.OpenModel openModel, OpenModelResult openModelResult, IdeaConImportSettings settings)
    {
      var serviceInputParam = new ServiceInputParam(new StructuralModel(), Path.Combine(Path.GetTempPath(), "IdeaConImport", Guid.NewGuid().ToString("N")));
      var structuralModel = serviceInputParam.StructuralModel;
      var storage = structuralModel.ContainerStorage;
      storage.BeginTransaction(TransactionType.READ_WRITE);
      try
      {
        var points = storage.GetContainer<IPoint3D>();
        foreach (var point in openModel.Point3D)
        {
          points.Add(new CI.Geometry3D.Point3D(point.X, point.Y, point.Z) { Id = point.Id });
        }

        foreach (var steel in openModel.MatSteel)
        {
          structuralModel.MaterialFactory.CreateMatSteel(steel.Name).Id = steel.Id;
        }

        var members = storage.GetContainer<IMember1D>();
        foreach (var member in openModel.Member1D)
        {
          members.Add(new CI.StructModel.Structure.Member1D { Id = member.Id, Name = member.Name });
        }

        var connectionPoints = storage.GetContainer<IConnectionPoint>();
        foreach (var openPoint in openModel.ConnectionPoint)
        {
          var connectionPoint = Extension.CreateConnectionPoint(connectionPoints, openPoint.Id);
          connectionPoint.Name = openPoint.Name;
          if (openPoint.PointRef != null && points.Items.TryGetValue(openPoint.PointRef.Id, out IPoint3D node))
          {
            connectionPoint.SetPoint3D(node);
          }

          foreach (var openMember in openPoint.ConnectedMember)
          {
            if (!members.Items.TryGetValue(openMember.MemberRef.Id, out IMember1D member))
            {
              continue;
            }

            var connectedMember = new CI.StructModel.Structure.SteelStructure.ConnectedMember(connectionPoint)
            {
              Member = member,
              IsBearing = openPoint.BearingMember?.Id == member.Id,
              IsContinuous = openMember.IsContinuous,
            };
            connectedMember.SetLocationFlag(openMember.LocationFlag);
            connectionPoint.ConnectedMembers().Add(connectedMember);
          }

          connectionPoint.Update();
        }

        structuralModel.Commit();
      }
      finally
      {
        storage.EndTransaction();
      }

      ideaProject.ServiceInputParam = serviceInputParam;
      return serviceInputParam;
    }
  }
}
