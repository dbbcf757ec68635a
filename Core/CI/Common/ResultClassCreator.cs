using CI.StructModel.Loading;
using GALVENO.Services.Common;

namespace CI.Common
{
  /// <summary>
  /// Makes the result classes that the checks of a structural model read.
  /// </summary>
  public static class ResultClassCreator
  {
    /// <summary>
    /// Where the model has load cases and no result class of combinations (CO), adds one under the
    /// name that holds every load case; the model is left as it is otherwise.
    /// </summary>
    public static void PrepareCheckResultClasses(IServiceInputParam serviceInputParam, bool evaluateCriticalEffects, string name)
    {
      var storage = serviceInputParam.StructuralModel.ContainerStorage;
      if (!storage.TryGetContainer<ILoadCase>(out var loadCases) || loadCases.Count == 0
        || new ResultClassProviderData(serviceInputParam.StructuralModel).GetResultsClass(TypeResultsClass.CO) != null)
      {
        return;
      }

      var resultClasses = storage.GetContainer<IResultClass>();
      var resultClass = new ResultClass { Name = name, Type = TypeResultsClass.CO, EvaluateCriticalEffects = evaluateCriticalEffects };
      foreach (var loadCase in loadCases)
      {
        resultClass.Items.Add(loadCase);
      }

      resultClasses.Add(resultClass);
    }
  }
}
