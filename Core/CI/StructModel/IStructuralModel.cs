using System;
using CI.DataModel;
using CI.Geometry3D;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Loading;
using CI.StructModel.Structure;

namespace CI.StructModel
{
  /// <summary>
  /// A structural model: its containers of items and the factories that create them.
  /// </summary>
  public interface IStructuralModel : IAnalysisModelManagerProvider, IDisposable
  {
    IContainerStorage ContainerStorage { get; }

    IGeomItemFactory3D GeomItemFactory { get; }

    IStructureItemFactory StructureItemFactory { get; }

    ILoadingItemFactory LoadingFactory { get; }

    IMaterialFactory MaterialFactory { get; }

    /// <summary>Creates the design members that the checks take.</summary>
    CI.Common.CheckMember.ICheckStructMemberFactory CheckStructMemberFactory { get; }

    AnalysisModelSetupData AnalysisModelSetupData { get; }

    /// <summary>
    /// Keeps the changes made in the model's transactions.
    /// </summary>
    void Commit();

    /// <summary>
    /// Writes the model to its JSON file.
    /// </summary>
    void WriteJson();
  }
}
