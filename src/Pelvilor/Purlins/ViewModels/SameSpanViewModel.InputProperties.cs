/*
 * Exposes the input properties of SameSpanViewModel for binding, each stored in a private backing
 * field of the partial class. Every setter follows the same order. It compares the new value with
 * the field and returns early when they match. It then calls Set with the field by ref and a name
 * taken from StringTable.DecodeString. Last, it passes one or more PropertyChangeCache entries to
 * OnSourcePropertyChanged2. Setters that pass several entries let one input change signal the
 * values that depend on it, and no setter body here validates, clamps or copies the value itself.
 */
using Instances;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;
using Pelvilor.DataModel.Wind;
using System.Collections.Generic;

namespace Pelvilor.Purlins.ViewModels
{
  public sealed partial class SameSpanViewModel : ModuleViewModel<SameSpanData>
  {
    public Struts Struts
    {
      get => struts;
      set
      {
        // An equal value returns before Set, so assigning the current value again raises no entry
        // at all; the same guard opens every setter below.
        if (struts == value) return;
        Set(StringTable.DecodeString(13482), ref struts, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Struts);
      }
    }

    public double SupplementaryLoad
    {
      get => stiffenerValue;
      set
      {
        // Exact == on doubles means 0.1 + 0.2 against 0.3 counts as a change, and NaN never equals
        // itself, so assigning NaN passes the guard every time.
        if (stiffenerValue == value) return;
        Set(StringTable.DecodeString(10553), ref stiffenerValue, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SupplementaryLoad);
      }
    }

    public TalvedexSystem System
    {
      get => talvedexSystem;
      set
      {
        if (talvedexSystem == value) return;
        Set(StringTable.DecodeString(15909), ref talvedexSystem, value);
        // A system change passes nine cache entries, starting with ChangedArgs12 rather than an
        // entry named after System, so the profile, bracket, roof, weight and strut entries are
        // raised whenever the system differs.
        OnSourcePropertyChanged2(this, PropertyChangeCache.ChangedArgs12);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Profile);
        OnSourcePropertyChanged2(this, PropertyChangeCache.DefinitionOfJyLetter);
        OnSourcePropertyChanged2(this, PropertyChangeCache.LoadingTypeForm);
        OnSourcePropertyChanged2(this, PropertyChangeCache.BracketForm);
        OnSourcePropertyChanged2(this, PropertyChangeCache.BracketType);
        OnSourcePropertyChanged2(this, PropertyChangeCache.RoofType);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Weight);
        OnSourcePropertyChanged2(this, PropertyChangeCache.StrutsYesOrNo);
      }
    }

    public double WindPressure
    {
      get => displayPressure;
      set
      {
        if (displayPressure == value) return;
        Set(StringTable.DecodeString(11132), ref displayPressure, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindPressure);
      }
    }

    public double WindUplift
    {
      get => displaySuction;
      set
      {
        if (displaySuction == value) return;
        Set(StringTable.DecodeString(11188), ref displaySuction, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindUplift);
      }
    }

    public string ReinforceProfile
    {
      get => profileNameValue;
      set
      {
        // Static string.Equals compares ordinally and accepts null on either side, so null to null
        // returns early while null to an empty string counts as a change.
        if (string.Equals(profileNameValue, value)) return;
        Set(StringTable.DecodeString(15922), ref profileNameValue, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ReinforceProfile);
      }
    }

    public SameSpanDataExtended[] ExtendedData
    {
      get => extendedData;
      set
      {
        // Arrays do not override Equals, so this is a reference check. A new array with identical
        // elements passes and raises all seventeen entries. The same instance edited in place and
        // assigned back returns early and raises none.
        if (Equals(extendedData, value)) return;
        Set(StringTable.DecodeString(15955), ref extendedData, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedData);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent1);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent2);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent3);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent4);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent5);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent6);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent7);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent8);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent9);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent10);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent11);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent12);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent13);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent14);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent15);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ExtendedDataDependent16);
      }
    }

    public SameSpanDataCalculationSettings CalculationSettings
    {
      get => calculationSettings;
      set
      {
        // Static object.Equals treats two nulls as equal and otherwise defers to the instance
        // Equals, so whether an edited copy counts as a change depends on that type's own
        // override; the same holds for the other object-typed setters here.
        if (Equals(calculationSettings, value)) return;
        Set(StringTable.DecodeString(11259), ref calculationSettings, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.CalculationSettings);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Measure);
      }
    }

    public WindLoad WindData
    {
      get => windData;
      set
      {
        if (Equals(windData, value)) return;
        Set(StringTable.DecodeString(14907), ref windData, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindData);
      }
    }

    public SnowLoad SnowData
    {
      get => snowData;
      set
      {
        if (Equals(snowData, value)) return;
        Set(StringTable.DecodeString(10605), ref snowData, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SnowData);
        // Besides its own entry, a snow data change raises the snow zone entry and both deflection
        // entries, four in all.
        OnSourcePropertyChanged2(this, PropertyChangeCache.SnowZone);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Deflection_FundamentalValue);
        OnSourcePropertyChanged2(this, PropertyChangeCache.Deflection_SlippedForm);
      }
    }

    public bool IsWindCalculated
    {
      get => calculateWindLoad;
      set
      {
        if (calculateWindLoad == value) return;
        Set(StringTable.DecodeString(15980), ref calculateWindLoad, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsWindCalculated);
        // Toggling this flag also raises PressureCheck, which no other setter in this file raises.
        OnSourcePropertyChanged2(this, PropertyChangeCache.PressureCheck);
      }
    }

    public bool IsValidWindCalculated
    {
      get => isValidWindCalculated;
      set
      {
        if (isValidWindCalculated == value) return;
        Set(StringTable.DecodeString(16013), ref isValidWindCalculated, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsValidWindCalculated);
      }
    }

    public SandwichPanelData SandwichPanelDataPUR
    {
      get => sandwichPanelData1;
      set
      {
        // The PUR and MW panel data live in separate fields with separate entries, so assigning
        // one leaves the other's entry unraised.
        if (Equals(sandwichPanelData1, value)) return;
        Set(StringTable.DecodeString(11329), ref sandwichPanelData1, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SandwichPanelDataPUR);
      }
    }

    public SandwichPanelData SandwichPanelDataMW
    {
      get => sandwichPanelData2;
      set
      {
        if (Equals(sandwichPanelData2, value)) return;
        Set(StringTable.DecodeString(11370), ref sandwichPanelData2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SandwichPanelDataMW);
      }
    }

    public string ProjectNote
    {
      get => panelNote;
      set
      {
        if (string.Equals(panelNote, value)) return;
        Set(StringTable.DecodeString(11236), ref panelNote, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.ProjectNote);
      }
    }

    public FireResistanceData FireResistanceData
    {
      get => fireResistanceData;
      set
      {
        if (Equals(fireResistanceData, value)) return;
        Set(StringTable.DecodeString(13689), ref fireResistanceData, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.FireResistanceData);
        // A fire resistance change raises three entries, including the left loaded field flag.
        OnSourcePropertyChanged2(this, PropertyChangeCache.FireResistance);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsFireResistanceOnLeftLoadedField);
      }
    }

    public bool IsSnowDrifts
    {
      get => isFireFlag;
      set
      {
        // The flag is stored in isFireFlag, and this setter does not assign SnowDrifts, so
        // switching it off leaves the drift data as it was.
        if (isFireFlag == value) return;
        Set(StringTable.DecodeString(14233), ref isFireFlag, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsSnowDrifts);
      }
    }

    public SnowDrifts SnowDrifts
    {
      get => snowDrifts;
      set
      {
        if (Equals(snowDrifts, value)) return;
        Set(StringTable.DecodeString(14258), ref snowDrifts, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SnowDrifts);
      }
    }

    public bool IsSnowDriftsAcc1
    {
      get => isDriftFlagA;
      set
      {
        // Each accidental drift flag pairs with its own SnowDrifts property but, like
        // IsSnowDrifts, never assigns it.
        if (isDriftFlagA == value) return;
        Set(StringTable.DecodeString(14279), ref isDriftFlagA, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsSnowDriftsAcc1);
      }
    }

    public SnowDrifts SnowDriftsAcc1
    {
      get => snowDrifts2;
      set
      {
        if (Equals(snowDrifts2, value)) return;
        Set(StringTable.DecodeString(14312), ref snowDrifts2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SnowDriftsAcc1);
      }
    }

    public bool IsSnowDriftsAcc2
    {
      get => isDriftFlagB;
      set
      {
        if (isDriftFlagB == value) return;
        Set(StringTable.DecodeString(14341), ref isDriftFlagB, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.IsSnowDriftsAcc2);
      }
    }

    public SnowDrifts SnowDriftsAcc2
    {
      get => snowDrifts3;
      set
      {
        if (Equals(snowDrifts3, value)) return;
        Set(StringTable.DecodeString(14374), ref snowDrifts3, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.SnowDriftsAcc2);
      }
    }

    public int NumberOfWindZonesUplift
    {
      get => numberOfWindZonesUplift;
      set
      {
        if (numberOfWindZonesUplift == value) return;
        Set(StringTable.DecodeString(16056), ref numberOfWindZonesUplift, value);
        // The zone count and WindZonesUplift are separate fields and this setter does not resize
        // the list. Setting 3 while the list holds 2 zones leaves both values as they are. Only
        // the header entry is raised alongside.
        OnSourcePropertyChanged2(this, PropertyChangeCache.NumberOfWindZonesUplift);
        OnSourcePropertyChanged2(this, PropertyChangeCache.UpliftCheckInputDataResultStatus_Header);
      }
    }

    public List<WindZone> WindZonesUplift
    {
      get => windZones1;
      set
      {
        // List<T> does not override Equals. Adding a zone to the current list and assigning it
        // back therefore returns early, and only a new list instance raises WindZonesUplift.
        if (Equals(windZones1, value)) return;
        Set(StringTable.DecodeString(16103), ref windZones1, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindZonesUplift);
      }
    }

    public bool CalculateWindLoad
    {
      get => calculateWindLoad3;
      set
      {
        // Backed by calculateWindLoad3, which is a different field from calculateWindLoad behind
        // IsWindCalculated, so setting one flag leaves the other unchanged.
        if (calculateWindLoad3 == value) return;
        Set(StringTable.DecodeString(16134), ref calculateWindLoad3, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.CalculateWindLoad);
      }
    }

    public bool CalculateWindLoad2
    {
      get => calculateWindLoad2;
      set
      {
        // A third independent wind flag; none of these setters keeps the three in step.
        if (calculateWindLoad2 == value) return;
        Set(StringTable.DecodeString(16169), ref calculateWindLoad2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.CalculateWindLoad2);
      }
    }

    public int NumberOfWindZonesUplift2
    {
      get => numberOfWindZonesUplift2;
      set
      {
        if (numberOfWindZonesUplift2 == value) return;
        // Mirrors NumberOfWindZonesUplift for the second uplift set, raising its own header entry,
        // and likewise does not touch WindZonesUplift2.
        Set(StringTable.DecodeString(16206), ref numberOfWindZonesUplift2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.NumberOfWindZonesUplift2);
        OnSourcePropertyChanged2(this, PropertyChangeCache.UpliftCheckInputDataResultStatus2_Header);
      }
    }

    public List<WindZone> WindZonesUplift2
    {
      get => windZones2;
      set
      {
        // Same reference check as WindZonesUplift: only a new list instance raises the entry.
        if (Equals(windZones2, value)) return;
        Set(StringTable.DecodeString(16255), ref windZones2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindZonesUplift2);
      }
    }

    public int NumberOfWindZonesPressure
    {
      get => numberOfWindZonesPressure;
      set
      {
        if (numberOfWindZonesPressure == value) return;
        // Raising the pressure header entry with the count means a count change from 2 to 4
        // signals both entries even when WindZonesPressure still holds 2 zones.
        Set(StringTable.DecodeString(16288), ref numberOfWindZonesPressure, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.NumberOfWindZonesPressure);
        OnSourcePropertyChanged2(this, PropertyChangeCache.PressureCheckInputDataResultStatus_Header);
      }
    }

    public List<WindZone> WindZonesPressure
    {
      get => windZones3;
      set
      {
        if (Equals(windZones3, value)) return;
        // Reference check on the list, so in-place edits need a fresh instance to be signalled.
        Set(StringTable.DecodeString(16339), ref windZones3, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.WindZonesPressure);
      }
    }

    public int NumberOfWindZonesPressure2
    {
      get => numberOfWindZonesPressure2;
      set
      {
        if (numberOfWindZonesPressure2 == value) return;
        // Second pressure count, raising its own header entry and kept apart from
        // NumberOfWindZonesPressure.
        Set(StringTable.DecodeString(16374), ref numberOfWindZonesPressure2, value);
        OnSourcePropertyChanged2(this, PropertyChangeCache.NumberOfWindZonesPressure2);
        OnSourcePropertyChanged2(this, PropertyChangeCache.PressureCheckInputDataResultStatus2_Header);
      }
    }
  }
}
