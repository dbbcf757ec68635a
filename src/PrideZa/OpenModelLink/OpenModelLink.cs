/*
 * Converts an open-model description of one connection point into a connection project data
 * contract, and can write that contract to a project file. Import builds a temporary structural
 * model from the open model and its results, then derives a connection descriptor and topology
 * from it. A project factory creates the contract, results are filled in, and the temporary
 * project is closed. ImportAndStore wraps Import with telemetry and file output. When a previous
 * contract holding exactly one connection is supplied, its user operations, bolt assemblies and
 * materials are merged into the new contract. Every structural-model edit runs inside a read-write
 * transaction that is committed and ended in a finally block.
 */
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Result;
using SyneLin.WsLibCssService;
using SyneLin.WsLibCssService.LibraryEntities;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Common;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using SyneLin.BimToConnections.Service;
using SyneLin.IdeaProject;
using SyneLin.WsCommon;
using ConModeler.DataProviderService;
using ConModeler.Data;
using SyneLin.ConnectionHelper;
using ConModeler.ConnectionPlugIn;
using PrideZa.Diagnostics;
using System.IO;

namespace PrideZa.OpenModelLink
{
  /// <summary>
  /// The numeric values run from the end (0), through the middle (1), to the start (2).
  /// </summary>
  public enum BeamEnd { eEnd = 0, eMid = 1, eStart = 2 }

  /// <summary>
  /// Keeps only a logger. Each Import call builds and closes its own structural model, so no model
  /// state survives between calls.
  /// </summary>
  public class OpenModelLink
  {
    private readonly IIdeaLogger ideaLogger;

    public OpenModelLink()
    {
      ideaLogger = IdeaDiagnostics.GetLogger("openModelLink");
    }

    /// <summary>
    /// Imports one connection point and writes the resulting contract to projectPath. The library
    /// repository and design subcode are read from projectCCM, so unlike Import this method needs a
    /// non-null project. Continuity flags are written back to that same project.
    /// </summary>
    public void ImportAndStore(OpenModel openModel, OpenModelResult openModelResult, string projectPath, int modelIndex, SyneLin.IIdeaProject projectCCM, string appName, ConDataContract existingDataContract)
    {
      ILibEntityRepository libEntityRepository = projectCCM.LibraryEntityRepository;
      ideaLogger.LogDebug($"ImportAndStore projectPath:{projectPath} modelIndex:{modelIndex} appName{appName}");
      var dataContract = Import(openModel, openModelResult, modelIndex, libEntityRepository, projectCCM.ProjectInfo.DesignSubcode, projectCCM, existingDataContract);

      // Import returns null when creating the contract threw. In that case nothing is written and
      // no telemetry is recorded.
      if (dataContract == null)
      {
        ideaLogger.LogDebug("ConDataContract are null");
        return;
      }

      // The temporary directory is fetched even when telemetry is skipped, because WriteProjToFile
      // also receives it.
      var tempDir = IdeaConProjFactory.GetProjTempDir();
      // Telemetry is recorded only when an application name is given and the target file does not
      // exist yet, so overwriting an existing project records nothing.
      if (!string.IsNullOrEmpty(appName) && !File.Exists(projectPath))
      {
        // The directory must exist before the telemetry file stream is opened inside it.
        Directory.CreateDirectory(tempDir);
        var provider = new TelemetryFileStreamProvider(Path.Combine(tempDir, ProjItemsTelemetryStorage.TelemetryFileName));
        IProjItemsTelemetryStorage projItemsStorage = new ProjItemsTelemetryStorage(provider);
        IProjectTelemetryLogger projectTelemetryLogger = new ProjectTelemetryLogger(null);
        IProjItemTelemetryReporter reporter = new ProjItemTelemetryReporter(projItemsStorage, projectTelemetryLogger);

        // Reports one import event per connection, identified by its connection id and design
        // code.
        foreach (var item in dataContract.Connections)
        {
          reporter.Import(item.Value.Header.ConnectionID.ToString(), PrideZa.Diagnostics.ProjectType.CONNECTION, item.Value.Header.DesignCode.ToString(), appName);
        }
      }
      ConProjectTools.WriteProjToFile(dataContract, tempDir, projectPath, true, appName);
      ideaLogger.LogDebug("WriteProjToFile done");
    }

    /// <summary>
    /// For both the working and the serialization dictionaries, this adds each source material
    /// whose Id is not yet present in the target. Matching is done on the value's Id, not on the
    /// dictionary key, and existing target entries are never replaced. For example, if the source
    /// holds Ids 1 and 2 and the target holds Id 2, only Id 1 is added.
    /// </summary>
    public void AddUsedMaterials(ConDataContract sourceDataContract, ConDataContract updatedDataContract)
    {
      foreach (var material in sourceDataContract.Material)
      {
        bool materialDoesNotExist = !updatedDataContract.Material.Values.Exists(b => b.Id == material.Value.Id);
        if (materialDoesNotExist)
        {
          updatedDataContract.Material.Add(material.Key, material.Value);
        }
      }
      foreach (var material in sourceDataContract.MaterialForSerialization)
      {
        bool materialDoesNotExist = !updatedDataContract.MaterialForSerialization.Values.Exists(b => b.Id == material.Value.Id);
        if (materialDoesNotExist)
        {
          updatedDataContract.MaterialForSerialization.Add(material.Key, material.Value);
        }
      }
    }

    /// <summary>
    /// Applies the same Id-based add-if-missing merge as AddUsedMaterials, but to bolt assemblies
    /// and their serialization copies.
    /// </summary>
    public void AddUsedBoltAssembly(ConDataContract sourceDataContract, ConDataContract updatedDataContract)
    {
      foreach (var boltAssembly in sourceDataContract.BoltAssembly)
      {
        bool boltAssemblyDoesNotExist = !updatedDataContract.BoltAssembly.Values.Exists(b => b.Id == boltAssembly.Value.Id);
        if (boltAssemblyDoesNotExist)
        {
          updatedDataContract.BoltAssembly.Add(boltAssembly.Key, boltAssembly.Value);
        }
      }
      foreach (var boltAssembly in sourceDataContract.BoltAssemblyForSerialization)
      {
        bool boltAssemblyDoesNotExist = !updatedDataContract.BoltAssemblyForSerialization.Values.Exists(b => b.Id == boltAssembly.Value.Id);
        if (boltAssemblyDoesNotExist)
        {
          updatedDataContract.BoltAssemblyForSerialization.Add(boltAssembly.Key, boltAssembly.Value);
        }
      }
    }

    /// <summary>
    /// Copies the user operations of sourceConnection into updatedConnection under their original
    /// keys. It returns how many were copied, or 0 when GetExistingUserOperations rejects them.
    /// </summary>
    public int AddUserOperationsToConnection(ConnData sourceConnection, ConnData updatedConnection)
    {
      ideaLogger.LogDebug("AddUserOperationsToConnection");
      int addedOperations = 0;
      var existingUserOperations = GetExistingUserOperations(sourceConnection, updatedConnection);
      if (existingUserOperations != null)
      {
        foreach (var existingOperation in existingUserOperations)
        {
          updatedConnection.OpCommands.Add(existingOperation.Key, existingOperation.Value);
          ideaLogger.LogDebug("AddUserOperationsToConnection added operation " + existingOperation.Value.Name);
        }
        addedOperations = existingUserOperations.Count;
      }
      return addedOperations;
    }

    /// <summary>
    /// Returns the user operations (those not marked Imported) of existingCon, or null in any of
    /// three cases: existingCon has no operations, none of its operations is a user operation, or
    /// its number of imported operations differs from updatedCon's total operation count. In the
    /// Import flow, updatedCon holds only freshly imported operations at this point. For example,
    /// with 5 imported and 2 user operations in existingCon and 5 operations in updatedCon, the 2
    /// user operations are returned. If updatedCon had 6 operations, null is returned.
    /// </summary>
    public Dictionary<int, OpCommandData> GetExistingUserOperations(ConnData existingCon, ConnData updatedCon)
    {
      Dictionary<int, OpCommandData> existingUserOperations = null;

      int sourceImportedOp = 0;
      int sourceUserOp = 0;
      var sourceCommands = existingCon.OpCommands;
      if (sourceCommands.Count < 1)
      {
        ideaLogger.LogTrace("No operation in the existing " + existingCon?.Header?.Name);
        return null;
      }

      existingUserOperations = new Dictionary<int, OpCommandData>();
      foreach (var existingOpCommand in sourceCommands)
      {
        // Imported operations are only counted. The new import regenerates them, so only user
        // operations are candidates for carrying over.
        if (existingOpCommand.Value.Imported)
        {
          sourceImportedOp++;
          continue;
        }

        existingUserOperations.Add(existingOpCommand.Key, existingOpCommand.Value);
        sourceUserOp++;
      }
      ideaLogger.LogTrace($"In '{existingCon?.Header?.Name}' {sourceImportedOp} imported operations, {sourceUserOp} users operations");

      if (sourceUserOp < 1)
      {
        ideaLogger.LogTrace($"existing users operations in '{existingCon?.Header?.Name}' can not be used, numberOfUsersOperations = {sourceUserOp}");
        existingUserOperations = null;
      }

      // This check also runs when the list was already nulled above, in which case it only adds a
      // trace message.
      if (sourceImportedOp != updatedCon.OpCommands.Count)
      {
        ideaLogger.LogTrace($"existing users operations in '{existingCon?.Header?.Name}' there is a differnt number of imported operations {sourceImportedOp} vs {updatedCon.OpCommands.Count}");
        // If a new beam wasn't exported from BIM in the new model structure, the imported operations in new dlf will be dirrerent from num in old model structure, so don't import users ops.
        existingUserOperations = null;
      }
      return existingUserOperations;
    }

    /// <summary>
    /// Builds a structural model from the open model and its results, using a fresh material
    /// database and project, with the wizard and application launch switched off. Then, inside one
    /// read-write transaction, it makes sure design members exist, refreshes the materials and
    /// configures the combination result class. The returned parameter still holds an open project,
    /// which the caller must close.
    /// </summary>
    private IServiceInputParam GenerateStructureModel(OpenModel openModel, OpenModelResult openModelResults)
    {
      ideaLogger.LogDebug("GenerateStructureModel");
      var conImportSettings = new IdeaConImportSettings()
      {
        UseWizard = false,
        OnePageWizard = false,
        StartPrideZaApp = false,
        CanChangeDesignCodeInWizard = false
      };

      // The design code falls back to EU when the open model or its origin settings are null.
      conImportSettings.DesignCode = openModel?.OriginSettings?.CountryCode.ToString() ?? CountryCode.EU.ToString();

      var mprlDb = new SyneLin.MprlManager.MprlManager();
      var ideaProject = new SyneLin.IdeaProject.IdeaProject(mprlDb);

      ideaLogger.LogDebug("GenerateStructureModel SyneLin.ConnectionHelper.ConnectionHelp.GenerateStructureModel");
      IServiceInputParam serviceInputParam = SyneLin.ConnectionHelper.ConnectionHelp.GenerateStructureModel(mprlDb, ideaProject, openModel, openModelResults, conImportSettings);

      serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.READ_WRITE);
      try
      {
        var structuralModel = serviceInputParam.StructuralModel;
        ideaLogger.LogDebug("GenerateStructureModel GetContainer CI.Common.CheckMember.IDesignMember");
        var designMembers = structuralModel.ContainerStorage.GetContainer<CI.Common.CheckMember.IDesignMember>();
        ideaLogger.LogDebug("GenerateStructureModel container CI.Common.CheckMember.IDesignMember GetElements");
        var members = designMembers.GetElements();
        // A model without design members gets one design member created per 1D member, and the
        // result is committed before the materials are processed.
        if (members.Count == 0)
        {
          ideaLogger.LogDebug($"GenerateStructureModel container CI.Common.CheckMember.IDesignMember Elements:{members.Count}");
          var memberContainer = structuralModel.ContainerStorage.GetContainer<CI.StructModel.Structure.IMember1D>();
          foreach (var item in memberContainer.GetElements())
          {
            ideaLogger.LogDebug($"GenerateStructureModel CreateDesignMember{item.Key}");
            structuralModel.CheckStructMemberFactory.CreateDesignMember(item.Key).AddMember(item.Value, structuralModel.ContainerStorage);
          }
          structuralModel.Commit();
        }

        var containerOfMat = structuralModel.ContainerStorage.GetContainer<CI.StructModel.Libraries.Material.IMaterial>();

        foreach (var iMat in containerOfMat as IEnumerable<CI.StructModel.Libraries.Material.IMaterial>)
        {
          // Each material is first refreshed from the material database for the model's country
          // code, which defaults to EU. Afterwards, any steel material whose name matches an
          // open-model steel entry is rewritten from that entry, so the entry's values are applied
          // last.
          MaterialProvider.TryRewriteMaterialFromDB(mprlDb, iMat, (CI.CountryCode)Enum.Parse(typeof(CI.CountryCode), CountryCodeAdapter.CountryCodeAdapt(openModel?.OriginSettings?.CountryCode ?? CountryCode.EU)));
          iMat.NotifyAllChanges();
          if (iMat as CI.StructModel.Libraries.Material.IMatSteel is var iMatSteel && iMatSteel != null)
          {
            foreach (var matSteel in openModel.MatSteel)
            {
              if (matSteel.Name == iMatSteel.Name)
              {
                ideaLogger.LogDebug($"GenerateStructureModel TryRewriteMaterial{iMatSteel.Name}");
                MaterialProvider.TryRewriteMaterial(iMatSteel, matSteel);
              }
            }
          }
        }

        var resultsClass = (new CI.Common.ResultClassProviderData(structuralModel)).GetResultsClass(CI.StructModel.Loading.TypeResultsClass.CO);
        if (resultsClass != null)
        {
          // Critical effects are evaluated only when not every linear combination is exported.
          resultsClass.EvaluateCriticalEffects = !conImportSettings.ExportAllLinearCombination;
          resultsClass.Modify();
        }
        structuralModel.Commit();
      }
      finally
      {
        // Runs even if an exception occurred above, so the transaction opened before the try is
        // always ended.
        serviceInputParam.StructuralModel.Commit();
        serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
      }

      ideaLogger.LogDebug("GenerateStructureModel return serviceInputParam");
      return serviceInputParam;
    }

    /// <summary>
    /// Finds the connection descriptor for the connection point at modelIndex and returns its
    /// topology. It returns null when no descriptor is found.
    /// </summary>
    private IConnectionTopology GetConnectionTopology(
      OpenModel openModel,
      int modelIndex,
      IServiceInputParam serviceInputParam)
    {
      ideaLogger.LogDebug("GetConnectionTopology");
      IConDescriptorProvider conDescriptorProvider = new ConDescriptorProviderSM(serviceInputParam);
      ideaLogger.LogDebug("GetConnectionTopology - GetConnectionDescriptor");
      conDescriptorProvider.GetConnectionDescriptor(openModel.ConnectionPoint[modelIndex].Id, out var connectionDescriptor, out _);
      ideaLogger.LogDebug("GetConnectionTopology - GetTopology");
      var connectionTopology = connectionDescriptor?.GetTopology();

      return connectionTopology;
    }

    /// <summary>
    /// modelIndex selects which connection point of the open model is imported. Exceptions thrown
    /// while the contract is created and filled are logged and swallowed, and the method then
    /// returns whatever contract exists so far, possibly null. Exceptions from
    /// GenerateStructureModel, the descriptor factory or the topology lookup are not caught here.
    /// </summary>
    public ConDataContract Import(
          OpenModel openModel,
          OpenModelResult openModelResult,
          int modelIndex = 0,
          ILibEntityRepository libEntityRepository = null,
          AmericanSubcode designSubcode = AmericanSubcode.NoSubcode,
          SyneLin.IIdeaProject projectCCM = null,
          ConDataContract existingDataContract = null)
    {
      ideaLogger.LogDebug("Import");
      IConnectionModel connectionModel = null;

      ConnectionDescriptorFactory connectionDescriptorFactory = new ConnectionDescriptorFactory();

      ideaLogger.LogDebug("Import - GenerateStructureModel");
      IServiceInputParam serviceInputParam = GenerateStructureModel(openModel, openModelResult);

      ideaLogger.LogDebug("Import - ConnectionDescriptor Create");
      // The descriptor and the topology both come from the same structural model, before its
      // transaction is opened.
      var connectionDes = connectionDescriptorFactory.Create(
        openModel,
        modelIndex,
        serviceInputParam);

      ideaLogger.LogDebug("Import - GetConnectionTopology");
      IConnectionTopology connectionTopo = GetConnectionTopology(openModel, modelIndex, serviceInputParam);

      ConDataContract conDataContract = null;
      try
      {
        serviceInputParam.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.READ_WRITE);
        // Maps the country code to the factory's code type, defaulting to EU when no origin
        // settings are present.
        var codeType = (CodeType)Enum.Parse(typeof(CodeType), CountryCodeAdapter.CountryCodeAdapt(openModel?.OriginSettings?.CountryCode ?? CountryCode.EU));

        ideaLogger.LogDebug("Import - create IdeaConProjFactory");
        var ideaProjFactory = new IdeaConProjFactory(codeType);
        // The subcode is applied only when one was given, so the factory default stays otherwise.
        if (designSubcode != AmericanSubcode.NoSubcode)
        {
          ideaProjFactory.AmericanDesignSubCode = designSubcode;
        }

        ideaLogger.LogDebug("Import - IdeaConProjFactory Create");
        // connectionModel is returned through the out parameter and is later passed to
        // FillDataContract.
        conDataContract = ideaProjFactory.Create(connectionDes, out connectionModel, libEntityRepository);

        if (serviceInputParam != null)
        {
          ideaLogger.LogDebug("Import - PrepareCheckResultClasses");
          // Prepares the check result classes, then switches off critical-effect evaluation on
          // every result class before results are filled into the contract.
          CI.Common.ResultClassCreator.PrepareCheckResultClasses(serviceInputParam, true, "IDEA_Wizard");
          if (serviceInputParam.StructuralModel.ContainerStorage.TryGetContainer<CI.StructModel.Loading.IResultClass>(out var resCont) && resCont.Count > 0)
          {
            foreach (var item in resCont.GetElements())
            {
              item.Value.EvaluateCriticalEffects = false;
              item.Value.Modify();
            }
          }
          IdeaConProjFactoryResults ideaConProjFactoryResults = new IdeaConProjFactoryResults();

          ideaLogger.LogDebug("Import - IdeaConProjFactoryResults FillDataContract");
          ideaConProjFactoryResults.FillDataContract(conDataContract, serviceInputParam, connectionModel, connectionTopo, connectionDes);
        }
        foreach (var conData in conDataContract.Connections)
        {
          ideaLogger.LogDebug($"Import - set CheckEquilibrium connection{conData.Value.Header.Name} set CheckEquilibrium value {openModel?.OriginSettings?.CheckEquilibrium ?? true}");
          // CheckEquilibrium defaults to true when the open model carries no origin settings.
          conData.Value.Header.CheckEquilibrium = openModel?.OriginSettings?.CheckEquilibrium ?? true;
        }
      }
      catch (Exception ex)
      {
        ideaLogger.LogError("Import - Error " + ex.Message, ex);
      }
      finally
      {
        // Runs whether or not the import succeeded. It commits, ends the transaction and closes
        // the temporary project, so serviceInputParam must not be used after this point.
        serviceInputParam.StructuralModel.Commit();
        serviceInputParam.StructuralModel.ContainerStorage.EndTransaction();
        IdeaProjectTools.CloseOpenedProject(serviceInputParam, true);
      }

      // Copies each connected member's continuity flag from the descriptor beam with the same
      // design-member id into the caller's project, matching the connection point by id. Members
      // with no matching beam keep their current flag.
      if (projectCCM != null)
      {
        projectCCM.ServiceInputParam.StructuralModel.ContainerStorage.BeginTransaction(CI.DataModel.TransactionType.READ_WRITE);
        try
        {
          var structuralModel = projectCCM.ServiceInputParam.StructuralModel;
          var conPointsContainer = structuralModel.ContainerStorage.GetContainer<CI.StructModel.Structure.IConnectionPoint>();
          foreach (var item in conPointsContainer as IEnumerable<CI.StructModel.Structure.IConnectionPoint>)
          {
            if (item.Id == connectionDes.ConnectionPoint.Id)
            {
              foreach (var connectedMemberMem in item.ConnectedMembers())
              {
                var foundBeam = connectionDes.Beams.Find(b => b.Beam.Id == connectedMemberMem.DesignMember.Id);
                if (foundBeam != null)
                {
                  connectedMemberMem.IsContinuous = foundBeam.IsContinuous;
                }
              }
            }
          }
          structuralModel.Commit();
        }
        finally
        {
          // Ends the project's transaction even if the update threw.
          projectCCM.ServiceInputParam.StructuralModel.Commit();
          projectCCM.ServiceInputParam.StructuralModel.ContainerStorage.EndTransaction();
        }
      }

      // Previous user work is merged only when both contracts hold exactly one connection. The two
      // single connections are paired without comparing their ids. All three merges only add
      // entries and never replace existing ones.
      if (existingDataContract != null &&
        conDataContract != null &&
        conDataContract.Connections.Count == existingDataContract.Connections.Count &&
        conDataContract.Connections.Count == 1)
      {

        var existingCon = existingDataContract.Connections.First().Value;
        var updatedCon = conDataContract.Connections.First().Value;

        AddUserOperationsToConnection(existingCon, updatedCon);

        AddUsedBoltAssembly(existingDataContract, conDataContract);

        AddUsedMaterials(existingDataContract, conDataContract);
      }

      ideaLogger.LogDebug("Import - return ConDataContract");
      return conDataContract;
    }
  }
}
