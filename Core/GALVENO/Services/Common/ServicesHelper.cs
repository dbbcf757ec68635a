using CI.StructModel;
using CI.StructModel.Loading;

namespace GALVENO.Services.Common
{
  /// <summary>
  /// Opens and closes the structural model that a purlin analysis is built in.
  /// </summary>
  public static class ServicesHelper
  {
    /// <summary>
    /// A new, empty structural model in the working folder, with the load groups that the purlin
    /// builders put their load cases in: permanent (AG), imposed (InstAst), climatic
    /// (KlimatickeZatizeni) and wind (VetruZatizeni), and the facade builder's Dead and Temporary.
    /// </summary>
    public static IServiceInputParam GetServiceInputParam(string projectWorkingPath)
    {
      var structuralModel = new StructuralModel();
      structuralModel.ContainerStorage.BeginTransaction();
      AddLoadGroup(structuralModel, "AG", LoadGroupType.Permanent);
      AddLoadGroup(structuralModel, "InstAst", LoadGroupType.Variable);
      AddLoadGroup(structuralModel, "KlimatickeZatizeni", LoadGroupType.Variable);
      AddLoadGroup(structuralModel, "VetruZatizeni", LoadGroupType.Variable);
      AddLoadGroup(structuralModel, "Dead", LoadGroupType.Permanent);
      AddLoadGroup(structuralModel, "Temporary", LoadGroupType.Variable);
      structuralModel.ContainerStorage.EndTransaction();
      return new ServiceInputParam(structuralModel, projectWorkingPath);
    }

    /// <summary>
    /// The built model is stored.
    /// </summary>
    public static void FinalizeStructuralModel(IStructuralModel structuralModel)
    {
      structuralModel.Commit();
    }

    private static void AddLoadGroup(IStructuralModel structuralModel, string name, LoadGroupType type)
    {
      var group = (ILoadGroupEC)structuralModel.LoadingFactory.CreateLoadGroup();
      group.Name = name;
      group.GroupType = type;
    }
  }
}
