/*
 * Represents a side rail project item: it fixes the product category, file extension and data
 * type, and upgrades loaded SideRailsData2 to the current format. OnDeserialized applies numbered
 * version steps in order, fills in missing load combinations, then stamps version 4. It exposes
 * the calculation settings and their defaults to callers, and OnResetMetSetData can switch off the
 * normal force.
 */
using Pelvilor.CalcController;
using Pelvilor.CalcController.Combinations;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.SideRails;
using Pelvilor.SideRails.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.ExceptionServices;

namespace Pelvilor.SideRails
{
  public class SideRailsProjectItem : ProjectItemBase
  {
    public SideRailsProjectItem()
    {
      Info = new ProjectInfo { Product = ProductCategory.SideRails };
    }

    public Modules Module
    {
      // Enum.Parse throws if Info.Module is null or not a Modules name; the setter stores the
      // enum's name, so a later get parses it back.
      get => (Modules)Enum.Parse(typeof(Modules), Info.Module);
      set => Info.Module = value.ToString();
    }

    public override Type GetDataType()
    {
      return typeof(SideRailsData2);
    }

    public override string GetExtension()
    {
      return ".pfdsr";
    }

    public override void OnDeserialized()
    {
      base.OnDeserialized();
      // Data of any other type is left untouched, including its version.
      if (Data is SideRailsData2 d)
      {
        if (d.Version < 1)
        {
          if (d.CalculationSettings?.SlendernessLimLower != null)
          {
            d.CalculationSettings.SlendernessLimLower[0] = 1;
          }
        }
        if (d.Version < 2 && d.CalculationSettings != null)
        {
          var defaultSettings = SideRailsCalculationSettings.Default;
          // ToArray gives the data its own array rather than the array held by the defaults
          // object.
          d.CalculationSettings.Eta = defaultSettings.Eta.ToArray();
        }
        if (d.Version < 3 && d.CalculationSettings != null)
        {
          var defaultSettings = SideRailsCalculationSettings.Default;
          d.CalculationSettings.SlendernessLimLower = defaultSettings.SlendernessLimLower.ToArray();
        }
        // This step runs regardless of version, so any file without combinations gets the wall
        // combinations for its country code.
        if (d.CombinationsAndLoadCases == null)
        {
          CombinationGenerator.UpdateCombinationSettings(d.CountryCode);
          d.CombinationsAndLoadCases = CombinationGenerator.InitCombinationsAndLoadCases(d.CountryCode, CombinationStructure.Wall);
        }

        // Version 4
        if (d.Version < 4 && d.CalculationSettings != null)
        {
          if (d.OuterFlangeStability == StabilityRestriction.NonRestrained)
          {
            d.CalculationSettings.Distorsion = true;
          }
        }

        // After this line, every version check above is false for this data.
        d.Version = 4;
      }
    }

    public override object CalculationSettings()
    {
      // The cast throws InvalidCastException when Data holds another type.
      return ((SideRailsData2)Data).CalculationSettings;
    }

    public override object CalculationSettingsDefault()
    {
      return SideRailsCalculationSettings.Default;
    }

    /// <summary>
    /// Without the "talvedex" argument, an enabled non-zero normal force is switched off. Only the
    /// flag is cleared; the force value is kept. Returns the names of the properties it reset, or
    /// an empty list.
    /// </summary>
    public override IList<string> OnResetMetSetData()
    {
      if (!CommandLineArgs.Contains("talvedex"))
      {
        var d = Data as SideRailsData2;
        if (d != null)
        {
          if (d.IsNormalForceEnabled && d.NormalForce != 0)
          {
            d.IsNormalForceEnabled = false;
            return new string[] { nameof(SideRailsData2.NormalForce) };
          }
        }
      }

      return new string[0];
    }
  }
}
