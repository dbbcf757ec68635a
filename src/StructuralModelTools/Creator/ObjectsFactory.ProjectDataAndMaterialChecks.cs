/*
 * Copies project metadata from an open-model object onto a structural-model project data object,
 * maps national annex codes, resolves referenced structural-model objects and checks material
 * data. Each converter or check receives the creator, the source open object, the target object,
 * the model and the message list, and returns a bool. Messages are added to the shared list and
 * the methods do not throw, so the caller decides what to do with the collected warnings. A
 * material check first runs the common property checks, then a polygon diagram check only for
 * polygon diagrams, and then the inelastic data check.
 */
using CI.Common;
using CI.Geometry3D;
using GALVENO.Services.Setup;
using CI.StructModel.Libraries.Crs.Plane;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Concrete;
using SyneLin.OpenModel.Geometry2D;
using SyneLin.OpenModel.Geometry3D;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Material;
using SyneLin.OpenModel.Message;
using SyneLin.OpenModel.Result;
using SyneLin.OpenModel.Steel;
using SyneLin.OpenModel.StructModel;
using SyneLin.OpenModel.StructModel.Shell;
using PrideZa.Diagnostics;
using CI.CrossSection;
using CI.DataModel;
using CI.Geometry2D;
using CI.ReinforcedSection;
using CI.StructModel;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Libraries.SlsServiceStress.Plane;
using CI.StructModel.Loading;
using CI.StructModel.Results;
using CI.StructuralElements;
using LanguageExt;
using Newtonsoft.Json;
using StructuralModelTools.Creator;
using StructuralModelTools.Creator.Factory;
using StructuralModelTools.Creator.Factory.Section;
using StructuralModelTools.Creator.Factory.SlsConcreteSectionPhase;
using StructuralModelTools.Creator.Factory.SlsServiceStress;
using StructuralModelTools.Helpers;
using System;
using System.Runtime.CompilerServices;

namespace StructuralModelTools.Creator
{
  public partial class ObjectsFactory
  {
    /// <summary>
    /// Shared logger that annex mapping and reference resolution write their errors to.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger;
    /// <summary>
    /// Returns true both after copying and when either object has another type, so a type mismatch
    /// is skipped rather than reported.
    /// </summary>
    private bool ConvertProjectData(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      if (!(smObj is CI.ProjectData.ProjectData projectData))
        return true;
      if (!(openObj is ProjectData openObject))
        return true;
      // The five text fields are copied as they are, including null values.
      projectData.ProjectAuthor = openObject.ProjectAuthor;
      projectData.ProjectTitle = openObject.ProjectTitle;
      projectData.ProjectDescription = openObject.ProjectDescription;
      projectData.ProjectComments = openObject.ProjectComments;
      projectData.ProjectName = openObject.ProjectName;
      // A new Eurocode data object is built on every call, so the target never shares this
      // instance with the source.
      if (openObject.ProjectDataEcGet is ProjectDataEc projectDataEcGet)
      {
        CI.ProjectData.ProjectDataEc projectDataEc = new CI.ProjectData.ProjectDataEc();
        projectDataEc.NationalAnnexCode = this.GetAnnexCode(projectDataEcGet.NationalAnnexCode);
        projectDataEc.StructuralClass = projectDataEcGet.StructuralClass;
        projectDataEc.WorkingLife = projectDataEcGet.WorkingLife;
        projectData.ProjectDataEc = projectDataEc;
      }
      else
        projectData.ProjectDataEc = (CI.ProjectData.ProjectDataEc) null;
      return true;
    }

    /// <summary>
    /// Maps each listed source annex to the target member with the same name. Any other value falls
    /// back to UserDefined.
    /// </summary>
    private GALVENO.Services.Setup.NationalAnnexCode GetAnnexCode(
      SyneLin.OpenModel.Concrete.NationalAnnexCode iomAnnex)
    {
      switch (iomAnnex)
      {
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.CEN:
          return GALVENO.Services.Setup.NationalAnnexCode.CEN;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.BE:
          return GALVENO.Services.Setup.NationalAnnexCode.BE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.CZ:
          return GALVENO.Services.Setup.NationalAnnexCode.CZ;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.FI:
          return GALVENO.Services.Setup.NationalAnnexCode.FI;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.DE:
          return GALVENO.Services.Setup.NationalAnnexCode.DE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.IE:
          return GALVENO.Services.Setup.NationalAnnexCode.IE;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.DK:
          return GALVENO.Services.Setup.NationalAnnexCode.DK;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.PT:
          return GALVENO.Services.Setup.NationalAnnexCode.PT;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.GB:
          return GALVENO.Services.Setup.NationalAnnexCode.GB;
        case SyneLin.OpenModel.Concrete.NationalAnnexCode.UserDefined:
          return GALVENO.Services.Setup.NationalAnnexCode.UserDefined;
        // For example, an annex that is not in the list above gets an error logged, returns
        // UserDefined, and conversion goes on without a message being added.
        default:
          ObjectsFactory.ideaLogger.Error("The selected national annex is not supported, using default.", (object) null);
          return GALVENO.Services.Setup.NationalAnnexCode.UserDefined;
      }
    }

    /// <summary>
    /// These base versions convert nothing and report success. Because they are virtual, a subclass
    /// can supply the real conversion.
    /// </summary>
    protected virtual bool ConvertConcreteStandardCheckSectionBase(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      return true;
    }

    protected virtual bool ConvertConcreteStagedCheckSectionBase(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      return true;
    }

    protected virtual bool ConvertConcreteMemberDataEc2Base(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      return true;
    }

    /// <summary>
    /// Resolves a reference to its structural-model object. It checks the reference map first and
    /// asks the creator to build the object only when the map has none.
    /// </summary>
    protected object GetSmReferenceObject(
      StructuralModelCreator creator,
      OpenObject openObject,
      string propertyName,
      ReferenceElement re,
      OpenModel openModel,
      ReferenceElementMap refMap,
      OpenMessages messages)
    {
      // A missing reference is allowed here and yields null without any message.
      if (re == null)
        return (object) null;
      OpenElementId smId = openModel.GetSmId(re);
      CI.DataModel.IModelItem smObj;
      // An id that the model cannot resolve produces a nested message. The inner one names the
      // referenced element and the outer one names the owning object and property.
      if (smId == null)
      {
        ObjectsFactory.ideaLogger.Error(string.Format("BAD_ID {0} {1}", re.TypeName, re.Id), (object) null);
        OpenMessage innerMessage = OpenMessage.Create(MessageNumber.ErContGetSM, re.Element, "object can not exist (bad id)", string.Empty, (OpenMessage) null);
        messages.Add(OpenMessage.Create(MessageNumber.ErContGetSMReference, openObject, propertyName, string.Empty, innerMessage));
        return (object) null;
      }
      // Reusing the mapped object avoids building a second copy of an object that is already
      // converted.
      refMap.Get(smId, out smObj);
      if (smObj != null)
        return smObj;
      object smReferenceObject1 = creator.CreateSmReferenceObject(smId, openModel, true, refMap, messages);
      if (smReferenceObject1 != null)
        return smReferenceObject1;
      // A failed creation is only logged and adds no message, so callers see just a null result.
      ObjectsFactory.ideaLogger.Error(string.Format("ERR_CONVERSION_OBJ_TO_SM", Array.Empty<object>()), (object) null);
      return (object) null;
    }

    /// <summary>
    /// Returns false when either object is not the expected concrete type, and true after the
    /// checks have run. The results of the checks themselves are ignored.
    /// </summary>
    private bool CheckDataMatConcreteEc2(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      OpenMessages messages)
    {
      if (!(smObj is CI.StructModel.Libraries.Material.ECEN.IMatConcreteECEN matConcreteEcen))
        return false;
      if (!(openObj is MatConcreteEc2))
        return false;
      this.CheckMaterialBase((CI.StructModel.Libraries.Material.IMaterial) matConcreteEcen, openObj as OpenObject, messages);
      // The polygon is checked only for polygon diagrams, under the property name "Points".
      if (matConcreteEcen.ConcreteDiagramType == ConcDiagramType.Polygon)
      {
        IPolygon2D smObjFromOpenId = matConcreteEcen.DiagramPolygon;
        this.CheckPolygonDataDefined(smObjFromOpenId, openObj as OpenObject, messages, "Points", (string) null);
      }
      this.CheckDataMatFibInelasticEc2((CI.StructModel.Libraries.Material.IMatFibInelasticEC) matConcreteEcen, openObj as OpenObject, messages);
      return true;
    }

    /// <summary>
    /// Same sequence as the concrete check, applied to reinforcement material.
    /// </summary>
    private bool CheckDataMatReinforcementEc2(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      OpenMessages messages)
    {
      if (!(smObj is CI.StructModel.Libraries.Material.ECEN.IMatReinforcementECEN reinforcementEcen))
        return false;
      if (!(openObj is MatReinforcementEc2))
        return false;
      this.CheckMaterialBase((CI.StructModel.Libraries.Material.IMaterial) reinforcementEcen, openObj as OpenObject, messages);
      if (reinforcementEcen.ReinfDiagramType == ReinfDiagramType.Polygon)
      {
        IPolygon2D smObjFromOpenId = reinforcementEcen.DiagramPolygon;
        this.CheckPolygonDataDefined(smObjFromOpenId, openObj as OpenObject, messages, "Points", (string) null);
      }
      this.CheckDataMatFibInelasticEc2((CI.StructModel.Libraries.Material.IMatFibInelasticEC) reinforcementEcen, openObj as OpenObject, messages);
      return true;
    }

    /// <summary>
    /// Same sequence as the concrete check, applied to steel material.
    /// </summary>
    private bool CheckDataMatSteelEc2(
      StructuralModelCreator creator,
      object openObj,
      object smObj,
      OpenModel openModel,
      OpenMessages messages)
    {
      if (!(smObj is CI.StructModel.Libraries.Material.ECEN.IMatSteelECEN matSteelEcen))
        return false;
      if (!(openObj is MatSteelEc2))
        return false;
      this.CheckMaterialBase((CI.StructModel.Libraries.Material.IMaterial) matSteelEcen, openObj as OpenObject, messages);
      if (matSteelEcen.SteelDiagramType == SteelDiagramType.Polygon)
      {
        IPolygon2D smObjFromOpenId = matSteelEcen.DiagramPolygon;
        this.CheckPolygonDataDefined(smObjFromOpenId, openObj as OpenObject, messages, "Points", (string) null);
      }
      this.CheckDataMatFibInelasticEc2((CI.StructModel.Libraries.Material.IMatFibInelasticEC) matSteelEcen, openObj as OpenObject, messages);
      return true;
    }

    /// <summary>
    /// Checks each thermal property only when its state is Expression, against a fixed interval
    /// such as 0.1 to 1000 for conductivity. Always returns true.
    /// </summary>
    private bool CheckMaterialThermalBase(
      CI.StructModel.Libraries.Material.IMaterial material,
      OpenObject openObj,
      OpenMessages messages)
    {
      if (material.ThermalConductivityState == ThermalConductivityState.Expression)
        this.CheckValueInInterval(material.ThermalConductivity, openObj, messages, "thermal conductivity", Tuple.Create<double, double>(0.1, 1000.0), 0.001, false, "thermal conductivity hint");
      if (material.ThermalExpansionState == ThermalExpansionState.Expression)
        this.CheckValueInInterval(material.ThermalExpansion, openObj, messages, "thermal expansion", Tuple.Create<double, double>(1E-06, 0.0001), 1E-08, false, "thermal expansion hint");
      if (material.ThermalSpecificHeatState == ThermalSpecificHeatState.Expression)
        this.CheckValueInInterval(material.ThermalSpecificHeat, openObj, messages, "thermal specific heat", Tuple.Create<double, double>(100.0, 20000.0), 0.1, false, "thermal specific heat hint");
      if (material.ThermalStrainState == ThermalStrainState.Expression)
        this.CheckValueInInterval(material.ThermalStrain, openObj, messages, "thermal strain", Tuple.Create<double, double>(0.0, 0.1), 0.001, true, "thermal strain hint");
      // The stress-strain relation has no interval and is passed only to the expression check.
      if (material.ThermalStressStrainState == ThermalStressStrainState.Expression)
        this.CheckExpression(material.ThermalStressStrain, openObj, messages, "thermal stress-strain relation");
      return true;
    }

    /// <summary>
    /// Warns about suspicious basic properties and always returns true, so a material is never
    /// rejected here.
    /// </summary>
    private bool CheckMaterialBase(
      CI.StructModel.Libraries.Material.IMaterial material,
      OpenObject openObj,
      OpenMessages messages)
    {
      // Elasticity equal to 1e9 or 1e12 within the 1e6 tolerance adds a warning that names 30e6MPa
      // as the default. For example, 1.0005e9 differs from 1e9 by 5e5 and is flagged.
      if (CI.Common.Utilities.IsEq(material.Elasticity, 1000000000.0, 1000000.0) || CI.Common.Utilities.IsEq(material.Elasticity, 1000000000000.0, 1000000.0))
        messages.Add(OpenMessage.Create(MessageNumber.WrMconUsingdefaultValue, openObj, "elasticity", "30e6MPa", (OpenMessage) null));
      // Poisson ratio of 0 or 0.5 within 0.001 is flagged, with 0.2 named as the default.
      if (CI.Common.Utilities.IsEq(material.PoissonRatio, 0.0, 0.001) || CI.Common.Utilities.IsEq(material.PoissonRatio, 0.5, 0.001))
        messages.Add(OpenMessage.Create(MessageNumber.WrMconUsingdefaultValue, openObj, "poisson ratio", "0.2", (OpenMessage) null));
      // E/(2(1+ν)) is the shear modulus, so the value is sqrt(1 − G/ρ), compared with 0.1 within
      // 0.001. For example, E = 2.574, ν = 0.3 and ρ = 1 give G = 0.99 and sqrt(0.01) = 0.1, which
      // is flagged. If G/ρ exceeds 1, Math.Sqrt returns NaN.
      if (CI.Common.Utilities.IsEq(Math.Sqrt(1.0 - material.Elasticity / (2.0 * (1.0 + material.PoissonRatio) * material.Density)), 0.1, 0.001))
        messages.Add(OpenMessage.Create(MessageNumber.WrMconUsingdefaultValue, openObj, "dilation angle", "0.0001", (OpenMessage) null));
      return true;
    }
  }
}
