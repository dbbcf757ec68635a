/*
 * Turns an open-model cross-section parameter into a structural-model cross-section, and provides
 * helpers that build a CssFactory. CreatorCrossSectionParameter first checks the input type. It
 * then loads a library storage, creates a fresh factory and resolves the referenced material, and
 * after that dispatches on CrossSectionType to one converter per shape family. Library-backed
 * shapes try a unique library name through SingletonHolder0976 before anything else, and the
 * simple rolled shapes fall back to parametric construction when no name resolves. Whatever
 * converter produced the result, the label is always copied from the source, and the name is
 * copied only when the converter left it empty.
 */
namespace StructuralModelTools.Creator;

using System;
using System.Collections.Generic;
using SyneLin.OpenModel;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Message;
using SyneLin.MprlModel;
using SyneLin.MprlManager;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using PrideZa.Diagnostics;
using Singletons;
using InputData = CI.StructModel.InputData;

public partial class ObjectsFactory
{
    /// <summary>
    /// Logger shared by every ObjectsFactory instance. Being static readonly, it is assigned
    /// exactly once, in the static constructor.
    /// </summary>
    private static readonly IIdeaLogger ideaLogger;

    /// <summary>
    /// Set of types filled by the static constructor with two interface types. Because the field is
    /// not readonly, code elsewhere in the assembly may replace it after initialization.
    /// </summary>
    internal static HashSet<Type> UseFromSMClass;

    /// <summary>
    /// Runs once per application domain before the first access to any static member or the first
    /// instance is created, so both static fields are set before any factory method can use them.
    /// </summary>
    static ObjectsFactory()
    {
        // The logger name is a key obtained from ParameterKeys rather than a literal, and the
        // creation options are left at their default value.
        ideaLogger = IdeaDiagnostics.GetLogger(ParameterKeys.GetParameterKey(50786), default(LoggerCreationOptions));
        // The collection expression builds a HashSet holding exactly these two interface types, so
        // lookups by Type are constant-time and duplicates are not possible.
        UseFromSMClass = [typeof(CI.Common.CheckMember.IDesignMember), typeof(CI.StructModel.Structure.IConnectionPoint)];
    }

    /// <summary>
    /// Each call creates its own MprlManager, so no manager state is shared between factories.
    /// InputData.GetContainerStorage chooses the storage from the given container storage (null by
    /// default) and the new manager. The original argument is then also passed on unchanged as the
    /// second parameter of CreateCssFactory.
    /// </summary>
    public static CssFactory GetCssFactory(CI.DataModel.IContainerStorage containerStorage = null)
    {
        var myManager = new MprlManager();
        return CreateCssFactory(InputData.GetContainerStorage(containerStorage, myManager), containerStorage, myManager);
    }

    /// <summary>
    /// With a model, its container storage and material storage are handed to CreateCssFactory
    /// together with a new MprlManager. A null model skips manager creation entirely and falls back
    /// to the one-argument CreateCssFactory(null).
    /// </summary>
    public static CssFactory GetCssFactory(CI.StructModel.IStructuralModel structuralModel)
    {
        if (structuralModel != null)
        {
            var myManager = new MprlManager();
            return CreateCssFactory(structuralModel.ContainerStorage, structuralModel.MaterialStorage, myManager);
        }

        return CreateCssFactory(null);
    }

    /// <summary>
    /// The creator cross section parameter.
    /// </summary>
    /// <param name="creator">The creator.</param>
    /// <param name="openObj">The open obj.</param>
    /// <param name="openModel">The open model.</param>
    /// <param name="refMap">The ref map.</param>
    /// <param name="messages">The messages.</param>
    /// <returns>The <see cref="object"/>.</returns>
    private object CreatorCrossSectionParameter(StructuralModelCreator creator, object openObj, OpenModel openModel, ReferenceElementMap refMap, OpenMessages messages)
    {
        // Any object that is not a CrossSectionParameter, including null, yields null, so callers
        // can route arbitrary open objects here and test the result.
        if (!(openObj is CrossSectionParameter openObj1))
        {
            return null;
        }

        // The library storage is loaded from the library file on every call. It is only consumed
        // by the UniqueName and simple rolled branches; every other shape ignores it.
        var storageMPRL = OpenModelConverter.GetStorageWithLib(OpenModelExtensions.GetLibraryFile());
        // Each conversion gets its own factory built with a null argument rather than one tied to
        // a model storage.
        var myCssFactory = CreateCssFactory(null);
        // The material is resolved before the switch because almost every converter needs it. The
        // "as" cast gives null when the resolved object is not an IMaterial, and converters then
        // receive a null material rather than an exception being thrown here.
        var material = GetOrCreateReferencedObject(creator, openObj1, ParameterKeys.GetParameterKey(18666), openObj1.Material, openModel, refMap, messages) as CI.StructModel.Libraries.Material.IMaterial;

        // Stays null for any CrossSectionType value that has no case below, which makes the method
        // return null further down.
        CI.StructModel.Libraries.CrossSection.ICrossSection rv_ics = null;
        // Cases fall into groups by what they need. Library-backed shapes get the model and MPRL
        // storage. Composite and built-up shapes also get creator, refMap and messages so they can
        // resolve further referenced objects. Purely parametric shapes get only the factory, the
        // source object and the material.
        switch (openObj1.CrossSectionType)
        {
            // Resolved purely by library name. If no name can be resolved the result is null, and
            // so is the return value of this method.
            case CrossSectionType.UniqueName:
                rv_ics = ConvertUniqueName(openModel, storageMPRL, myCssFactory, openObj1, material);
                break;
            // These six rolled types share one converter, which switches on the same type again to
            // pick the parametric fallback.
            case CrossSectionType.RolledI:
            case CrossSectionType.RolledAngle:
            case CrossSectionType.RolledT:
            case CrossSectionType.RolledU:
            case CrossSectionType.RolledCHS:
            case CrossSectionType.RolledRHS:
                rv_ics = ConvertSimpleRolled(openModel, storageMPRL, myCssFactory, openObj1, material);
                break;
            // The double and combined rolled shapes take the open model but not the MPRL storage,
            // so they do not go through the unique-name lookup used above.
            case CrossSectionType.RolledDoubleUo:
                rv_ics = ConvertRolledDoubleUo(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RolledDoubleUc:
                rv_ics = ConvertRolledDoubleUc(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RolledDoubleLt:
                rv_ics = ConvertRolledDoubleLt(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RolledTI:
                rv_ics = ConvertRolledTI(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RolledIU:
                rv_ics = ConvertRolledIU(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Iw:
                rv_ics = ConvertIw(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Tw:
                rv_ics = ConvertTw(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Iwn:
                rv_ics = ConvertIwn(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.BoxFl:
                rv_ics = ConvertBoxFl(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.BoxWeb:
                rv_ics = ConvertBoxWeb(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Rect:
                rv_ics = ConvertRect(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Box2I:
                rv_ics = ConvertBox2I(openModel, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Circle:
                rv_ics = ConvertCircle(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CircTube:
                rv_ics = ConvertCircTube(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Ellipse:
                rv_ics = ConvertEllipse(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Trapezoid:
                rv_ics = ConvertTrapezoid(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Polygon:
                rv_ics = ConvertPolygon(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Ln:
                rv_ics = ConvertLn(myCssFactory, openObj1, material);
                break;
            // The BeamShape converters and ConvertSheet take the material first and the factory
            // last, unlike the other converters; keep this argument order when editing these
            // calls.
            case CrossSectionType.BeamShapeI:
                rv_ics = ConvertBeamShapeI(material, openObj1, myCssFactory);
                break;
            case CrossSectionType.BeamShapeIRev:
                rv_ics = ConvertBeamShapeIRev(material, openObj1, myCssFactory);
                break;
            case CrossSectionType.BeamShapeTrev:
                rv_ics = ConvertBeamShapeTrev(material, openObj1, myCssFactory);
                break;
            case CrossSectionType.BeamShapeT:
                rv_ics = ConvertBeamShapeT(material, openObj1, myCssFactory);
                break;
            case CrossSectionType.CFC:
                rv_ics = ConvertCFC(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFZ:
                rv_ics = ConvertCFZ(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFL:
                rv_ics = ConvertCFL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFOmega:
                rv_ics = ConvertCFOmega(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFU:
                rv_ics = ConvertCFU(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFRHS:
                rv_ics = ConvertCFRHS(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFCHS:
                rv_ics = ConvertCFCHS(myCssFactory, openObj1, material);
                break;
            // Composite sections pass creator, refMap and messages so the converter can create or
            // look up other referenced open objects, and report problems, through the same
            // machinery used for the material above.
            case CrossSectionType.CompositeBeamBox:
                rv_ics = ConvertCompositeBeamBox(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamIPE:
                rv_ics = ConvertCompositeBeamIPE(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamPlate:
                rv_ics = ConvertCompositeBeamPlate(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamRHS:
                rv_ics = ConvertCompositeBeamRHS(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamTrapezoid:
                rv_ics = ConvertCompositeBeamTrapezoid(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamTrapezoidPlate:
                rv_ics = ConvertCompositeBeamTrapezoidPlate(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamTube:
                rv_ics = ConvertCompositeBeamTube(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamL:
                rv_ics = ConvertCompositeBeamL(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamT:
                rv_ics = ConvertCompositeBeamT(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamU:
                rv_ics = ConvertCompositeBeamU(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeBeamIPEPlate:
                rv_ics = ConvertCompositeBeamIPEPlate(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeColumnCHS:
                rv_ics = ConvertCompositeColumnCHS(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeColumnRHS:
                rv_ics = ConvertCompositeColumnRHS(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeColumnI:
                rv_ics = ConvertCompositeColumnI(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CompositeColumnCross:
                rv_ics = ConvertCompositeColumnCross(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoIOpened:
                rv_ics = ConvertTwoIOpened(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoIClosed:
                rv_ics = ConvertTwoIClosed(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoUOpened:
                rv_ics = ConvertTwoUOpened(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoUClosed:
                rv_ics = ConvertTwoUClosed(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoLOpened:
                rv_ics = ConvertTwoLOpened(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoLClosed:
                rv_ics = ConvertTwoLClosed(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.FourL:
                rv_ics = ConvertFourL(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.TwoICross:
                rv_ics = ConvertTwoICross(creator, openModel, refMap, messages, myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Sheet:
                rv_ics = ConvertSheet(material, openObj1, myCssFactory);
                break;
            case CrossSectionType.Tg:
                rv_ics = ConvertTg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Ign:
                rv_ics = ConvertIgn(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Igh:
                rv_ics = ConvertIgh(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Tgreb:
                rv_ics = ConvertTgreb(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Tgn:
                rv_ics = ConvertTgn(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Igi:
                rv_ics = ConvertIgi(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Ugn:
                rv_ics = ConvertUgn(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Oval:
                rv_ics = ConvertOval(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Sg:
                rv_ics = ConvertSg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CHSg:
                rv_ics = ConvertCHSg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RHSg:
                rv_ics = ConvertRHSg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Lg:
                rv_ics = ConvertLg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Zg:
                rv_ics = ConvertZg(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Cross:
                rv_ics = ConvertCross(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Hexagon:
                rv_ics = ConvertHexagon(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFCL:
                rv_ics = ConvertCFCL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFZL:
                rv_ics = ConvertCFZL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFSigmaL:
                rv_ics = ConvertCFSigmaL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFSigma:
                rv_ics = ConvertCFSigma(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFUL:
                rv_ics = ConvertCFUL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFOmegaL:
                rv_ics = ConvertCFOmegaL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.CFLL:
                rv_ics = ConvertCFLL(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.RolledZ:
                rv_ics = ConvertRolledZ(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.Octagon:
                rv_ics = ConvertOctagon(myCssFactory, openObj1, material);
                break;
            // Crane rail and the general sections use the plain parametric signature, like the
            // cold-formed and welded shapes above.
            case CrossSectionType.CraneRail:
                rv_ics = ConvertCraneRail(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.GeneralSteel:
                rv_ics = ConvertGeneralSteel(myCssFactory, openObj1, material);
                break;
            case CrossSectionType.General:
                rv_ics = ConvertGeneral(myCssFactory, openObj1, material);
                break;
        }

        // Null here means either the type had no case or the chosen converter itself returned
        // null, for example a UniqueName whose name could not be resolved.
        if (rv_ics == null)
        {
            return null;
        }

        // The label is copied unconditionally. The name is copied only when empty, so a name
        // already set by the converter wins. For example, a converter that leaves Name as "" or
        // null ends up with openObj1.Name, while one that sets Name keeps it.
        rv_ics.SetLabel(openObj1.Label);
        if (string.IsNullOrEmpty(rv_ics.Name))
        {
            rv_ics.Name = openObj1.Name;
        }

        return rv_ics;
    }

    /// <summary>
    /// The convert unique name.
    /// </summary>
    /// <param name="myCssFactory">The my css factory.</param>
    /// <param name="openObj1">The open obj 1.</param>
    /// <param name="material">The material.</param>
    /// <returns>The <see cref="ICrossSection"/>.</returns>
    private static ICrossSection ConvertUniqueName(OpenModel openModel, IStorage mprlStorage, CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
        // TryResolveFileName decides, from the parameter and the open model, whether a library
        // name is available; on failure this returns null without adding any message. On success
        // the section is fetched from the library storage by that name with the given material.
        if (SingletonHolder0976.TryResolveFileName(openObj1, openModel, out string uniqueName))
        {
            return GetUniqueCrossSection(mprlStorage, myCssFactory, material, openObj1, uniqueName);
        }

        return null;
    }

    /// <summary>
    /// The convert simple rolled.
    /// </summary>
    /// <param name="myCssFactory">The my css factory.</param>
    /// <param name="openObj1">The open obj 1.</param>
    /// <param name="material">The material.</param>
    /// <returns>The <see cref="ICrossSection"/>.</returns>
    private static ICrossSection ConvertSimpleRolled(OpenModel openModel, IStorage mprlStorage, CI.StructModel.Libraries.CrossSection.CssFactory myCssFactory, CrossSectionParameter openObj1, IMaterial material)
    {
        // Library lookup takes precedence over parametric construction. For example, a RolledI
        // whose name resolves is taken from the library, and its parametric dimensions are never
        // read. Only when resolution fails does the type-specific converter build the section from
        // its parameters.
        CI.StructModel.Libraries.CrossSection.ICrossSection rv = null;
        if (SingletonHolder0976.TryResolveFileName(openObj1, openModel, out string uniqueName))
        {
            rv = GetUniqueCrossSection(mprlStorage, myCssFactory, material, openObj1, uniqueName);
        }
        else
        {
            // The cases match exactly the six rolled types that the caller routes here, so every
            // call through CreatorCrossSectionParameter reaches one of them. A type outside this
            // set would leave rv null.
            switch (openObj1.CrossSectionType)
            {
                case CrossSectionType.RolledI:
                    rv = ConvertRolledI(myCssFactory, openObj1, material);
                    break;
                case CrossSectionType.RolledAngle:
                    rv = ConvertRolledAngle(myCssFactory, openObj1, material);
                    break;
                case CrossSectionType.RolledT:
                    rv = ConvertRolledT(myCssFactory, openObj1, material);
                    break;
                case CrossSectionType.RolledU:
                    rv = ConvertRolledU(myCssFactory, openObj1, material);
                    break;
                case CrossSectionType.RolledCHS:
                    rv = ConvertRolledCHS(myCssFactory, openObj1, material);
                    break;
                case CrossSectionType.RolledRHS:
                    rv = ConvertRolledRHS(myCssFactory, openObj1, material);
                    break;
            }
        }

        // Can still be null if the library lookup or the parametric converter produces nothing;
        // the caller treats that as a failed conversion.
        return rv;
    }
}
