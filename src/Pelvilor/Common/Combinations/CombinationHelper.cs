/*
 * Builds display names, report resource keys, a user file path and log data for load combinations.
 * The naming methods share one rule: a QsurED formula is labelled fire when the load situation is
 * an effective or ineffective down-slope, and snow otherwise. For Iceland (IS), default names
 * leave out the formula display name. A non-empty stored name on a critical combination takes
 * precedence over a generated one. The user combination file path is built from the local app data
 * folder and is null when its folder is absent.
 */
using Pelvilor.CalcController.Checks;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using System;
using System.IO;

namespace Pelvilor.Common.Combinations
{
  public static class CombinationHelper
  {
    /// <summary>
    /// For IS the name is the combination resource text, a space and the index; other countries
    /// also append " - " and the formula display name, so index 3 gives "&lt;combination text&gt; 3
    /// - &lt;formula display name&gt;".
    /// </summary>
    public static string GetDefaulCombinationName(this Combination data, CountryCode countryCode)
    {
      string defaultName = string.Empty;
      if(countryCode == CountryCode.IS)
      {
        defaultName = Resources.Properties.Resources.REPORT_Combination + " " + data.Index.ToString();
      }
      else
      {
        defaultName = Resources.Properties.Resources.REPORT_Combination + " " + data.Index.ToString() + " - " + data.CombinationFormula.GetDisplayName();
      }

      // QsurED names get one more suffix chosen by load situation: the two down-slope situations
      // take the fire text, and every other situation takes the snow text.
      if (data.CombinationFormula == CombinationFormula.QsurED)
      {
        if (data.LoadSituation == LoadSituationType.IneffectiveDownSlope || data.LoadSituation == LoadSituationType.EffectiveDownSlope)
        {
          defaultName = defaultName + " - " + Resources.Properties.Resources.COMBI_Fire;
        }
        else
        {
          defaultName = defaultName + " - " + Resources.Properties.Resources.COMBI_Snow;
        }
      }

      return defaultName;
    }

    /// <summary>
    /// Returns resource key names through nameof, not localized text, so the caller looks the key
    /// up itself. QsurED maps to COMBI_Fire or COMBI_Snow by load situation, ULS and SLS map to
    /// their SSR keys, and any other type maps to its enum name.
    /// </summary>
    public static string GetCombinationReportType(this CombinationCritical data)
    {
      if (data.CombinationFormula == CombinationFormula.QsurED)
      {
        if (data.LoadSituation == LoadSituationType.IneffectiveDownSlope || data.LoadSituation == LoadSituationType.EffectiveDownSlope)
        {
          return nameof(Resources.Properties.Resources.COMBI_Fire);
        }
        else
        {
          return nameof(Resources.Properties.Resources.COMBI_Snow);
        }
      }
      else
      {
        switch (data.CombinationType)
        {
          case CombinationType.ULS: return nameof(Resources.Properties.Resources.SSR_ULS);
          case CombinationType.SLS: return nameof(Resources.Properties.Resources.SSR_SLS);
          default: return data.CombinationType.ToString();
        }
      }
    }

    /// <summary>
    /// Unlike GetCombinationReportType, this returns the localized fire or snow text for QsurED,
    /// and the raw enum name, such as "ULS", for every other formula.
    /// </summary>
    public static string GetCombinationType(this CombinationCritical data)
    {
      if (data.CombinationFormula == CombinationFormula.QsurED)
      {
        if (data.LoadSituation == LoadSituationType.IneffectiveDownSlope || data.LoadSituation == LoadSituationType.EffectiveDownSlope)
        {
          return Resources.Properties.Resources.COMBI_Fire;
        }
        else
        {
          return Resources.Properties.Resources.COMBI_Snow;
        }
      }
      else
      {
        return data.CombinationType.ToString();
      }
    }

    /// <summary>
    /// Gets the defaul name of the combination.
    /// </summary>
    /// <param name="data">The data.</param>
    /// <returns></returns>
    public static string GetDefaulCombinationName(this CombinationCritical data, string name, CountryCode countryCode)
    {
      // A non-empty stored name always wins, so the passed prefix and country only shape names for
      // unnamed combinations.
      if(!string.IsNullOrEmpty(data.Name))
      {
        return data.Name;
      }

      string defaultName = string.Empty;
      if(countryCode == CountryCode.IS)
      {
        defaultName = name + " " + data.Index.ToString();
      }
      else
      {
        defaultName = name + " " + data.Index.ToString() + " - " + data.CombinationFormula.GetDisplayName();
      }
      return defaultName;
    }

    /// <summary>
    /// Gets the default name of the combination.
    /// </summary>
    /// <param name="data">The data.</param>
    public static string GetDefaulCombinationName(this CombinationCritical data)
    {
      if(!string.IsNullOrEmpty(data.Name))
      {
        return data.Name;
      }

      string defaultName = string.Empty;
      // No separator is inserted, so index 5 yields the short-name text directly followed by "5".
      return Resources.Properties.Resources.CombinationShortName + data.Index.ToString();
    }

    /// <summary>
    /// Gets the name of the user combination file.
    /// </summary>
    /// <param name="combinationStructure">The combination structure.</param>
    /// <param name="combinationGroup">The combination group.</param>
    /// <param name="countryCode">The country code.</param>
    /// <returns></returns>
    public static string GetUserCombinationFileName(CombinationStructure combinationStructure, CombinationGroup combinationGroup, CountryCode countryCode)
    {
      string combFolder = "Combinations";

      // Uses the parent of the app's local data folder, so the file sits beside it in a fixed
      // "ZalveVan" folder.
      string combinationPath = Path.Combine(Path.GetDirectoryName(PathHelper.GetLocalAppDataFolderDir()), "ZalveVan", combFolder);

      // Null means the user combination folder does not exist, so callers must handle a null path
      // as well as a missing file.
      if (!Directory.Exists(combinationPath))
      {
        return null;
      }
      // The file name joins the three enum names with no separators, so structure X, group Y and
      // country FI give "CombinationsXYFI.xml".
      return Path.Combine(combinationPath, ("Combinations" + combinationStructure.ToString() + combinationGroup.ToString() + countryCode.ToString() + ".xml"));
    }

    public static CLogEventInformationCombination GetCLogEventInformationCombination(CountryCode countryCode, CombinationsAndLoadCases combinationsAndLoadCases)
    {
      CLogEventInformationCombination cLogEventInformationCombination = new CLogEventInformationCombination();
      // The single-storey SK flag is copied only for Finland.
      if(countryCode == CountryCode.FI)
      {
        cLogEventInformationCombination.CombiSingleStoreySK = combinationsAndLoadCases.OneRoofBuilding_SK;
      }
      cLogEventInformationCombination.CombiArticle = combinationsAndLoadCases.CombinationsULS.CombinationsFormula.ToString();
      // Iceland replaces the ULS formula name with the fixed article "Br".
      if(countryCode == CountryCode.IS)
      {
        cLogEventInformationCombination.CombiArticle = "Br";
      }
      cLogEventInformationCombination.UserCombinations = combinationsAndLoadCases.UserCombinations;
      return cLogEventInformationCombination;
    }
  }
}
