using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CI.StructModel.Libraries.Material;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.OpenModelLink;
using SyneLin.BimToConnections.Service;
using SyneLin.Connections.Data;
using SyneLin.Connections.Model;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.LibraryEntities;
using SyneLin.WsLibCssService.Mat;

namespace ConModeler.DataProviderService
{
  /// <summary>
  /// Makes the connection modeller's project of a described connection, for a design code.
  /// </summary>
  public class IdeaConProjFactory
  {
    private readonly CodeType codeType;

    public IdeaConProjFactory(CodeType codeType)
    {
      this.codeType = codeType;
    }

    /// <summary>The subcode of the American code's connections (the AISC 360-16 edition unless set).</summary>
    public AmericanSubcode AmericanDesignSubCode { get; set; } = AmericanSubcode.AISC_16;

    /// <summary>A new folder name under the temp folder for a project being written.</summary>
    public static string GetProjTempDir()
    {
      return Path.Combine(Path.GetTempPath(), "IdeaConProj", Guid.NewGuid().ToString("N"));
    }

    /// <summary>
    /// A project of the code with the connection alone (key 1): its header names the connection
    /// point (its name, else Conn-{id}) and takes the code and the first material; its members
    /// become the connection's beams and the connection model's members; each plate becomes an
    /// imported operation (ids from 1) with its name, and its thickness and material where the general
    /// plate command keeps them (PlateDataSubLib); each material keeps
    /// its id and the structural model's values.
    /// </summary>
    public ConDataContract Create(ConnectionDescriptor connectionDescriptor, out IConnectionModel connectionModel, ILibEntityRepository libEntityRepository)
    {
      var contract = new ConDataContract();
      contract.ProjectData.CountryCode = codeType;
      foreach (var material in connectionDescriptor.Materials)
      {
        AddMaterial(contract, material);
      }

      var connection = new ConnData();
      var header = connection.Header;
      header.ConnectionID = Guid.NewGuid();
      header.NodeId = connectionDescriptor.ConnectionPoint.Id;
      header.Name = string.IsNullOrEmpty(connectionDescriptor.ConnectionPoint.Name) ? $"Conn-{header.NodeId}" : connectionDescriptor.ConnectionPoint.Name;
      header.DesignCode = codeType;
      header.DesignSubcode = codeType == CodeType.AISC ? AmericanDesignSubCode : AmericanSubcode.NoSubcode;
      header.DefaultMaterialID = connectionDescriptor.Materials.FirstOrDefault()?.IdeaId ?? 0;

      var model = new ConnectionModel();
      foreach (var beam in connectionDescriptor.CreateConnectedBeams())
      {
        connection.Beams.Add(beam.Id, new BeamData { Id = beam.Id, Name = beam.Name, IsBearing = beam.IsBearing, CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid });
        model.Beams.Add(beam.Id, beam);
      }

      int operationId = 0;
      foreach (var plate in connectionDescriptor.Plates)
      {
        operationId++;
        var data = new LibItemData { ShortName = plate.Plate.Name, Data = new Dictionary<int, DataRec>() };
        data.Data.Add(PlateDataSubLib.PlateId, new DataWrapper<PlateMprlData>(PlateDataSubLib.PlateId, new PlateMprlData { Thickness = plate.Plate.Thickness }).Data);
        int materialId = connectionDescriptor.Materials.FirstOrDefault(m => m.Name == plate.Plate.Material)?.IdeaId ?? 0;
        data.Data.Add(PlateDataSubLib.MaterialId, new DataWrapper<MaterialMprlData>(PlateDataSubLib.MaterialId, new MaterialMprlData { Id = materialId }).Data);
        connection.OpCommands.Add(operationId, new OpCommandData { Id = operationId, Name = plate.Plate.Name, CommandId = ConnectionCmdTypes.GeneralPlateCommandGuid, Imported = true, Data = data });
      }

      contract.Connections.Add(1, connection);
      connectionModel = model;
      return contract;
    }

    private void AddMaterial(ConDataContract contract, MaterialDescriptor material)
    {
      var mprlData = MaterialMprlData.DefaultMaterial(codeType, SyneLin.MprlModel.MaterialType.Steel);
      mprlData.Id = material.IdeaId;
      mprlData.Name = material.Name;
      var item = MaterialItemFactory.Create(mprlData, codeType == CodeType.AISC ? MaterialItem_GUID.SteelASTM : MaterialItem_GUID.SteelECEN);
      var data = item.Define().InitData;
      if (material.Material is IMatSteel steel)
      {
        item.UpdateFromSM(data, steel);
      }

      var materialData = new MaterialData { Id = material.IdeaId, IdMprl = mprlData };
      materialData.WriteData(data);
      contract.Material.Add(material.IdeaId, materialData);
      contract.MaterialForSerialization.Add(material.IdeaId, (MaterialData)materialData.Clone());
    }
  }
}
