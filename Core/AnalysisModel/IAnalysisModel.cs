using System;
using System.Collections.Generic;

namespace AnalysisModel
{
  /// <summary>
  /// The analysis model that a structural model is turned into and that a solver solves.
  /// </summary>
  public interface IAnalysisModel : IDisposable
  {
    /// <summary>
    /// FEM elements of each structural 1D element, by the element's id.
    /// </summary>
    IDictionary<int, IList<IFemElement1D>> MapStructuralElem1D { get; }

    MeshSetupData MeshSetupData { get; }

    string NameSolverInputFileNoExt { get; }

    /// <summary>The folder of the solver's files.</summary>
    string Directory { get; set; }

    /// <summary>The solver files' name, without folder and extension.</summary>
    string FileNameNoExt { get; }

    void Clear();

    void ClearMaps();

    void AddReferencies(IAnalysisModel model);

    void RemoveNonlinearity();

    void WriteExchangeFile(bool theoriII);

    bool SolverStatus(out ISolverStatus status);

    void DeleteSolverFiles();

    /// <summary>Keeps the model's changes (a connection's stress model once its input is written).</summary>
    void Commit();

    // The finite-element model of a connection (plates as shells, bolts and anchors as springs, welds and
    // contacts), as ConnectionAnalysisDispatch builds it for the joint's solver.

    SolverAnalysisType AnalysisType { get; set; }

    /// <summary>The nodes; a node's id is its place in MapedNodes.</summary>
    IList<CI.Geometry3D.IPoint3D> Nodes { get; }

    /// <summary>The nodes by their ids, as RefreshMappedNodes last gathered them.</summary>
    IDictionary<int, CI.Geometry3D.IPoint3D> MapedNodes { get; }

    void RefreshMappedNodes();

    List<IFemElement1D> FemElements1D { get; }

    IList<IFemElement2D> FemElements2D { get; }

    IList<IFemElement1D> CBushs { get; }

    IList<ICGap> CGaps { get; }

    IList<IPGap> PGaps { get; }

    IList<IPBush> PBushs { get; }

    IList<IPBush20> PBushs20 { get; }

    IList<IPBush21> PBushs21 { get; }

    IList<IContactElement> ContactElements { get; }

    IList<ICord2R> Cord2Rs { get; }

    IList<IElementsList> ElementsLists { get; }

    IElementsList EigbIgnoreList { get; set; }

    IList<SolverLoadCase> LoadCases { get; }

    IList<IMaterialNonlinearity> MaterialsNel { get; }

    IList<IMaterialNonlinearity> MaterialsNelWelds { get; }

    IList<IMaterialDiagram> MaterialsDiagram { get; }

    IList<IMaterial30> MaterialsFoundation { get; }

    IList<MaterialIso> MaterialsIso { get; }

    IList<IMpc> Mpcs { get; }

    IList<INlparm6> NlParm6s { get; }

    IList<IRbe3> Rbes3 { get; }

    IList<ISinglePointConstraint> SinglePointsConstraint { get; }

    IList<ISpring> Springs { get; }

    /// <summary>The shell elements of each plate, by the plate's id.</summary>
    IDictionary<int, IList<IFemElement2D>> MapStructuralElem2D { get; }

    IDictionary<int, HashSet<int>> MapBasePlateAnchorNodeIds { get; }

    IDictionary<int, Node> MapBeamReferenceNode { get; }

    IDictionary<int, IList<int>> MapConnectorElement { get; }

    IList<Tuple<int, int>> MapContactPairs { get; }

    IDictionary<int, int> MapCrtBlock { get; }

    IDictionary<CI.Geometry3D.ISegment3D, IList<CI.Geometry3D.IPoint3D>> MapLineNodes { get; }

    IDictionary<int, (Node, Node)> MapPinElementNodes { get; }

    IDictionary<int, IList<int>> MapShearSprings { get; }

    IDictionary<int, IList<int>> MapSubsoil { get; }

    IDictionary<int, IList<int>> MapSupportSprings { get; }

    IDictionary<int, IList<IFemElement2D>> MapWeldElements { get; }

    IDictionary<int, IList<CI.Geometry3D.IPoint3D>> MapWeldPoints { get; }
  }
}
