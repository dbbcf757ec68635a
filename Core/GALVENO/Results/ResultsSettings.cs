using System.Collections.Generic;
using CI.DataModel;

namespace GALVENO.Results
{
  public interface IResultsSettings
  {
    TypeResults TypeResults { get; set; }

    ResultsSettingsGlobal ResultsSettingsGlobal { get; set; }

    SelectionItemList SelectionItemList { get; }

    IResultsProperty ActResultsProp { get; set; }
  }

  public class ResultsSettings : IResultsSettings
  {
    public TypeResults TypeResults { get; set; }

    public ResultsSettingsGlobal ResultsSettingsGlobal { get; set; }

    public SelectionItemList SelectionItemList { get; } = new SelectionItemList();

    public IResultsProperty ActResultsProp { get; set; }
  }

  /// <summary>
  /// The items whose results are asked for.
  /// </summary>
  public class SelectionItemList
  {
    public IList<IModelItem> ListUI { get; } = new List<IModelItem>();

    public void ClearUI(bool refresh)
    {
      ListUI.Clear();
    }

    public void AddItemToSelectionUI(IModelItem item)
    {
      ListUI.Add(item);
    }
  }

  public class ResultsSettingsGlobal
  {
    public InternalForcesSettings InternalForcesSettings { get; set; } = new InternalForcesSettings();

    public DeformationDirection DeformationDirection { get; set; }

    public Type2DScene3DScene Type2DScene3DScene { get; set; }

    public Results2DLocation Location { get; set; }

    public TypeForces TypeForces { get; set; }

    public bool MeshDeformed { get; set; }

    /// <summary>Whether the analysis mesh is drawn over 2D results.</summary>
    public bool DrawMesh { get; set; }

    /// <summary>
    /// The range of the colour scale the 2D results were last drawn with, which their legend shows.
    /// </summary>
    public double ColorScaleMin { get; set; }

    public double ColorScaleMax { get; set; }
  }

  /// <summary>Whether results are drawn on a sheet (2D) or in the 3D scene.</summary>
  public enum Type2DScene3DScene
  {
    ScheetView,
    Scene3D
  }

  /// <summary>Where in a shell's thickness 2D results are read.</summary>
  public enum Results2DLocation
  {
    Top,
    Middle,
    Bottom
  }

  /// <summary>The forces results show: as the solver gives them or as the code's checks take them.</summary>
  public enum TypeForces
  {
    Actual,
    Design
  }

  public class InternalForcesSettings
  {
    public InternalForceDirection InternalForceDirection { get; set; }

    public InternalForcesSolverDimensional InternalForcesSolverDimensional { get; set; }

    public bool UseUserDefinedForces { get; set; }
  }

  public enum InternalForceDirection
  {
    Local,
    Global,
    GlobalCoordSystem,
    /// <summary>
    /// A diagram drawn in the direction its force acts in.
    /// </summary>
    ForceDirection,
    /// <summary>
    /// A diagram drawn upright on its member.
    /// </summary>
    Vertical
  }

  public enum InternalForcesSolverDimensional
  {
    Drilled,
    D3,
    Dim2D,
    OneDimensional,
    Results1D,
    ThreeDimensional
  }

  public enum DeformationDirection
  {
    Local,
    Global,
    GlobalCoordSystem,
    Zplus,
    /// <summary>
    /// A deflection diagram drawn along the member's y axis.
    /// </summary>
    y
  }
}
