using System.Linq;
using CI.StructModel;
using CI.StructModel.Loading;

namespace CI.Common
{
  /// <summary>
  /// Finds the result classes of a structural model.
  /// </summary>
  public class ResultClassProviderData
  {
    private readonly IStructuralModel structuralModel;

    public ResultClassProviderData(IStructuralModel structuralModel)
    {
      this.structuralModel = structuralModel;
    }

    /// <summary>The model's first result class of the type; null when it has none.</summary>
    public IResultClass GetResultsClass(TypeResultsClass type)
    {
      return structuralModel.ContainerStorage.TryGetContainer<IResultClass>(out var resultClasses)
        ? resultClasses.FirstOrDefault(r => r.Type == type)
        : null;
    }
  }
}
