using System;
using System.Collections.Generic;
using Pelvilor.CalcController.Combinations;
using Pelvilor.DataModel;

namespace Pelvilor.Common.Combinations
{
  /// <summary>
  /// Combinations data
  /// </summary>
  public class CombinationsEditArgs
  {
    /// <summary>
    /// Keyed by structure; one entry per structure the editor shows.
    /// </summary>
    public IDictionary<CombinationStructure, CombinationsEditArgsStructure> CombinationsEditArgsStructure { get; set; } = new Dictionary<CombinationStructure, CombinationsEditArgsStructure>();

    public CountryCode CountryCode { get; set; }

    public int Page { get; set; }

    public int MasterPage { get; set; }

    /// <summary>
    /// Accidental combinations are shown unless turned off.
    /// </summary>
    public bool IsVisibleAccidental { get; set; } = true;

    public bool IsGlobalSettings { get; set; }

    public IDictionary<CombinationStructure, CombinationsAndLoadCases> DefaultCombination { get; set; }

    public ICombinationGenerator CombinationGenerator { get; set; }

    public LoadCaseSettings LoadCaseSettings { get; set; }

    public IList<TypeOfLoadCase> AvailableLoadCases { get; set; }

    /// <summary>
    /// Klic do resx souboru zavislych zdroju
    /// </summary>
    public string ResourceKey { get; set; }

    public IDialogService DialogService { get; set; }

    /// <summary>
    ///  Функция, вызываемая методом, который создает структуру CreateCombinationsAndLoadCasesDefaultAsync, 
    ///  после того, как функция создаст структуру. Она может установить свойства и создать CLog.
    /// </summary>
    public Action<CombinationsAndLoadCases> FcePostCreateDefaulAction { get; set; }
  }

  /// <summary>
  /// Combinations structure data
  /// </summary>
  public class CombinationsEditArgsStructure
  {
    /// <summary>
    /// ULS combinations
    /// </summary>
    public CombinationsData CombinationsULS { get; set; }

    /// <summary>
    /// SLS combinations
    /// </summary>
    public CombinationsData CombinationsSLS { get; set; }

    /// <summary>
    /// Accidental combinations
    /// </summary>
    public CombinationsData CombinationsAccidental { get; set; }

    /// <summary>
    /// Are user combinations
    /// </summary>
    public bool UserCombinations { get; set; }

    /// <summary>
    /// Load cases
    /// </summary>
    public List<LoadCase> LoadCases { get; set; } = new List<LoadCase>();
  }

  /// <summary>
  /// Combinations data
  /// </summary>
  public class CombinationsEditResults
  {
    public IDictionary<CombinationStructure, CombinationsEditArgsStructure> CombinationsEditArgsStructure { get; set; } = new Dictionary<CombinationStructure, CombinationsEditArgsStructure>();
  }
}
