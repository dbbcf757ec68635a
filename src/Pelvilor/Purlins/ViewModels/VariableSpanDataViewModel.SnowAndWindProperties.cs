/*
 * Exposes the snow, wind, drift, load-force, panel and calculation inputs of the variable-span
 * view model as bindable properties. Each property is a getter over one private field and a setter
 * that follows a single sequence. The setter compares the incoming value with the stored one and
 * returns with no effect when they match. Otherwise it passes a name taken from StringTable, the
 * field by reference and the value to the inherited Set, then raises cached notifications from
 * PropertyChangeCache. Several setters also raise shared dependent notifications, so bound values
 * derived from snow inputs refresh when any of those inputs changes.
 */
using System;
using System.Collections.Generic;
using Instances;
using Pelvilor.Common;
using Pelvilor.DataModel;
using Pelvilor.DataModel.Purlins;
using Pelvilor.DataModel.Snow;

#nullable enable
namespace Pelvilor.Purlins.ViewModels;

public sealed partial class VariableSpanDataViewModel : ModuleViewModel<VariableSpanData>
{
    /// <summary>
    /// Reads and writes the field snowAcExsfAccuRight, so any member that touches that field sees
    /// the same value as this property.
    /// </summary>
    public double SnowAcExsfAccuLeftLength
    {
        get => snowAcExsfAccuRight;
        set
        {
            // Doubles compare with ==, so an unchanged value skips Set and every notification. NaN
            // never equals itself, so assigning NaN always runs the full setter.
            if (snowAcExsfAccuRight == value)
                return;

            // The number selects, through StringTable, the name handed to Set. The field is passed
            // by ref, so Set receives the storage itself rather than a copy of it.
            Set(StringTable.DecodeString(19081), ref snowAcExsfAccuRight, value);

            // Raised only after Set has run and only when the value differed, so an unchanged
            // assignment produces no event.
            RaisePropertyChanged(PropertyChangeCache.SnowAcExsfAccuLeftLengthChangedArgs);
        }

    }

    /// <summary>
    /// Backed by spanStiffness; both the getter and the setter use only that field.
    /// </summary>
    public double SnowAcExsfAccuRight
    {
        get => spanStiffness;
        set
        {
            if (spanStiffness == value)
                return;

            Set(StringTable.DecodeString(19130), ref spanStiffness, value);

            RaisePropertyChanged(PropertyChangeCache.SnowAcExsfAccuRightChangedArgs);
        }

    }

    /// <summary>
    /// Backed by spanDeflection and follows the same guard, Set and notify sequence as the other
    /// double properties.
    /// </summary>
    public double SnowAcExsfAccuRightLength
    {
        get => spanDeflection;
        set
        {
            if (spanDeflection == value)
                return;

            Set(StringTable.DecodeString(19169), ref spanDeflection, value);

            RaisePropertyChanged(PropertyChangeCache.SnowAcExsfAccuRightLengthChangedArgs);
        }

    }

    /// <summary>
    /// Backed by the double field snowLoad, which is distinct from the snowLoad2 object behind
    /// SnowData.
    /// </summary>
    public double SnowLoad
    {
        get => snowLoad;
        set
        {
            if (snowLoad == value)
                return;

            Set(StringTable.DecodeString(10588), ref snowLoad, value);

            // The two shared snow-dependent notifications are raised first. They are also raised
            // by the four IsSnowDriftsAcc flags and by SnowLoadAcc1 and SnowLoadAcc2, seven
            // setters in all, so anything bound to them refreshes when any of these inputs
            // changes.
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            // The property's own notification comes last, after both dependent notifications have
            // been raised.
            RaisePropertyChanged(PropertyChangeCache.SnowLoadChangedArgs);
        }

    }

    /// <summary>
    /// Backed by bayWidth and raises only its own notification.
    /// </summary>
    public double SnowLoadAcExsf
    {
        get => bayWidth;
        set
        {
            if (bayWidth == value)
                return;

            Set(StringTable.DecodeString(19220), ref bayWidth, value);

            RaisePropertyChanged(PropertyChangeCache.SnowLoadAcExsfChangedArgs);
        }

    }

    /// <summary>
    /// Enum values compare with == on their underlying numbers, so a value cast from an undefined
    /// number is stored like any other.
    /// </summary>
    public StiffnessesType StiffForDefl
    {
        get => stiffnessesType;
        set
        {
            if (stiffnessesType == value)
                return;

            Set(StringTable.DecodeString(8979), ref stiffnessesType, value);

            RaisePropertyChanged(PropertyChangeCache.StiffForDeflChangedArgs);
        }

    }

    /// <summary>
    /// Backed by strutsInputType; a change raises two notifications.
    /// </summary>
    public StrutsInputType StrutsInput
    {
        get => strutsInputType;
        set
        {
            if (strutsInputType == value)
                return;

            Set(StringTable.DecodeString(19249), ref strutsInputType, value);

            // Unlike the snow setters, this setter raises its own notification before the single
            // dependent one.
            RaisePropertyChanged(PropertyChangeCache.StrutsInputChangedArgs);
            RaisePropertyChanged(PropertyChangeCache.StrutsInputDependentChangedArgs);
        }

    }

    /// <summary>
    /// Backed by bayLength and raises only its own notification.
    /// </summary>
    public double SupplementaryLoad
    {
        get => bayLength;
        set
        {
            if (bayLength == value)
                return;

            Set(StringTable.DecodeString(10553), ref bayLength, value);

            RaisePropertyChanged(PropertyChangeCache.SupplementaryLoadChangedArgs);
        }

    }

    /// <summary>
    /// Backed by bayHeight and raises only its own notification.
    /// </summary>
    public double WindPressure
    {
        get => bayHeight;
        set
        {
            if (bayHeight == value)
                return;

            Set(StringTable.DecodeString(11132), ref bayHeight, value);

            RaisePropertyChanged(PropertyChangeCache.WindPressureChangedArgs);
        }

    }

    /// <summary>
    /// Backed by bayInertia and raises only its own notification.
    /// </summary>
    public double WindUplift
    {
        get => bayInertia;
        set
        {
            if (bayInertia == value)
                return;

            Set(StringTable.DecodeString(11188), ref bayInertia, value);

            RaisePropertyChanged(PropertyChangeCache.WindUpliftChangedArgs);
        }

    }

    public double [ ] TestValues
    {
        get => valueArray;
        set
        {
            // Static Equals on arrays is reference equality. A new array with identical contents
            // passes the guard. Editing the stored array's elements and assigning the same array
            // back is skipped and raises nothing. Two nulls count as equal.
            if (Equals( valueArray, value))
                return;

            Set(StringTable.DecodeString(19272), ref valueArray, value);

            RaisePropertyChanged(PropertyChangeCache.TestValuesChangedArgs);
        }

    }

    /// <summary>
    /// Backed by bayArea. Its only notification is the ChangedArgs7 entry.
    /// </summary>
    public double BayForcesExtremeCoeff
    {
        get => bayArea;
        set
        {
            if (bayArea == value)
                return;

            Set(StringTable.DecodeString(4955), ref bayArea, value);

            RaisePropertyChanged(PropertyChangeCache.ChangedArgs7);
        }

    }

    public SandwichPanelData SandwichPanelDataPUR
    {
        get => sandwichPanel;
        set
        {
            // Static Equals treats two nulls as equal. In every other case it defers to
            // SandwichPanelData's own Equals, which is reference equality unless that type
            // overrides it.
            if (Equals( sandwichPanel, value))
                return;

            Set(StringTable.DecodeString(11329), ref sandwichPanel, value);

            RaisePropertyChanged(PropertyChangeCache.SandwichPanelDataPURChangedArgs);
        }

    }

    /// <summary>
    /// Uses its own field, so the two panel properties can hold different instances and be set
    /// independently.
    /// </summary>
    public SandwichPanelData SandwichPanelDataMW
    {
        get => sandwichPanelAlt;
        set
        {
            if (Equals( sandwichPanelAlt, value))
                return;

            Set(StringTable.DecodeString(11370), ref sandwichPanelAlt, value);

            RaisePropertyChanged(PropertyChangeCache.SandwichPanelDataMWChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isCalculationReady and raises only its own notification.
    /// </summary>
    public bool Condition_ForSP
    {
        get => isCalculationReady;
        set
        {
            if (isCalculationReady == value)
                return;

            Set(StringTable.DecodeString(5160), ref isCalculationReady, value);

            RaisePropertyChanged(PropertyChangeCache.ConditionForSPChangedArgs);
        }

    }

    public string ProjectNote
    {
        get => statusText;
        set
        {
            // Ordinal comparison is exact and case-sensitive, so replacing "A" with "a" counts as
            // a change, while null replacing null does not.
            if (string.Equals( statusText, value, StringComparison.Ordinal))
                return;

            Set(StringTable.DecodeString(11236), ref statusText, value);

            RaisePropertyChanged(PropertyChangeCache.ProjectNoteChangedArgs);
        }

    }

    /// <summary>
    /// Backed by fireResistance. The guard uses the same null-safe static Equals as the other
    /// object properties.
    /// </summary>
    public FireResistanceData FireResistanceData
    {
        get => fireResistance;
        set
        {
            if (Equals( fireResistance, value))
                return;

            Set(StringTable.DecodeString(13689), ref fireResistance, value);

            RaisePropertyChanged(PropertyChangeCache.FireResistanceDataChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isFireCheckEnabled. It raises only its own notification, unlike the Acc1 and Acc2
    /// drift flags, which also raise the shared snow-dependent ones.
    /// </summary>
    public bool IsSnowDriftsLeft
    {
        get => isFireCheckEnabled;
        set
        {
            if (isFireCheckEnabled == value)
                return;

            Set(StringTable.DecodeString(19293), ref isFireCheckEnabled, value);

            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsLeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isLoadCaseActive and raises only its own notification, like IsSnowDriftsLeft.
    /// </summary>
    public bool IsSnowDriftsRight
    {
        get => isLoadCaseActive;
        set
        {
            if (isLoadCaseActive == value)
                return;

            Set(StringTable.DecodeString(19326), ref isLoadCaseActive, value);

            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsRightChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isResultsValid. Toggling it also raises the two shared snow-dependent
    /// notifications before its own.
    /// </summary>
    public bool IsSnowDriftsAcc1Left
    {
        get => isResultsValid;
        set
        {
            if (isResultsValid == value)
                return;

            Set(StringTable.DecodeString(19361), ref isResultsValid, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsAcc1LeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isDesignChecked and follows the same three-notification order as
    /// IsSnowDriftsAcc1Left.
    /// </summary>
    public bool IsSnowDriftsAcc2Left
    {
        get => isDesignChecked;
        set
        {
            if (isDesignChecked == value)
                return;

            Set(StringTable.DecodeString(19402), ref isDesignChecked, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsAcc2LeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isInputModified and raises the shared snow-dependent notifications before its own.
    /// </summary>
    public bool IsSnowDriftsAcc1Right
    {
        get => isInputModified;
        set
        {
            if (isInputModified == value)
                return;

            Set(StringTable.DecodeString(19443), ref isInputModified, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsAcc1RightChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isExportAllowed and is the last of the four Acc drift flags sharing the
    /// snow-dependent notifications.
    /// </summary>
    public bool IsSnowDriftsAcc2Right
    {
        get => isExportAllowed;
        set
        {
            if (isExportAllowed == value)
                return;

            Set(StringTable.DecodeString(19486), ref isExportAllowed, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.IsSnowDriftsAcc2RightChangedArgs);
        }

    }

    /// <summary>
    /// Replacing the drift data raises only its own notification. Toggling the matching flag is
    /// what refreshes the shared snow-dependent values.
    /// </summary>
    public SnowDrifts SnowDriftsLeft
    {
        get => leftSnowDrifts;
        set
        {
            if (Equals( leftSnowDrifts, value))
                return;

            Set(StringTable.DecodeString(19529), ref leftSnowDrifts, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsLeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by rightSnowDrifts, a field separate from leftSnowDrifts, so left and right drifts
    /// change independently.
    /// </summary>
    public SnowDrifts SnowDriftsRight
    {
        get => rightSnowDrifts;
        set
        {
            if (Equals( rightSnowDrifts, value))
                return;

            Set(StringTable.DecodeString(19558), ref rightSnowDrifts, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsRightChangedArgs);
        }

    }

    public SnowLoad SnowData
    {
        get => snowLoad2;
        set
        {
            if (Equals( snowLoad2, value))
                return;

            Set(StringTable.DecodeString(10605), ref snowLoad2, value);

            // Three snow-data dependents are raised before the property's own notification. The
            // first two are shared with IsSnowLoadAcc_1, and the third is raised only here.
            RaisePropertyChanged(PropertyChangeCache.SnowDataDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDataDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.SnowDataDependentChangedArgs3);
            RaisePropertyChanged(PropertyChangeCache.SnowDataChangedArgs);
        }

    }

    /// <summary>
    /// Backed by windZoneIndex. Setting this count neither resizes nor checks WindZonesUplift, and
    /// zero or negative values are stored as given.
    /// </summary>
    public int NumberOfWindZonesUplift
    {
        get => windZoneIndex;
        set
        {
            if (windZoneIndex == value)
                return;

            Set(StringTable.DecodeString(16056), ref windZoneIndex, value);

            RaisePropertyChanged(PropertyChangeCache.NumberOfWindZonesUpliftChangedArgs);
        }

    }

    public IList<WindZone> WindZonesUplift
    {
        get => windZones;
        set
        {
            // The guard compares list references through static Equals. Adding or removing items
            // in the current list raises nothing, so a different list must be assigned to notify,
            // unless the list type overrides Equals.
            if (Equals( windZones, value))
                return;

            Set(StringTable.DecodeString(16103), ref windZones, value);

            RaisePropertyChanged(PropertyChangeCache.WindZonesUpliftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by windZoneCount and, like the uplift count, is independent of the matching zone
    /// list.
    /// </summary>
    public int NumberOfWindZonesPressure
    {
        get => windZoneCount;
        set
        {
            if (windZoneCount == value)
                return;

            Set(StringTable.DecodeString(16288), ref windZoneCount, value);

            RaisePropertyChanged(PropertyChangeCache.NumberOfWindZonesPressureChangedArgs);
        }

    }

    /// <summary>
    /// Backed by windZonesCopy. Assigning one list instance to both zone properties makes them
    /// share it, so edits through either reference show in both.
    /// </summary>
    public IList<WindZone> WindZonesPressure
    {
        get => windZonesCopy;
        set
        {
            if (Equals( windZonesCopy, value))
                return;

            Set(StringTable.DecodeString(16339), ref windZonesCopy, value);

            RaisePropertyChanged(PropertyChangeCache.WindZonesPressureChangedArgs);
        }

    }

    /// <summary>
    /// Backed by windPressure. A change raises the shared snow-dependent notifications before its
    /// own.
    /// </summary>
    public double SnowLoadAcc1
    {
        get => windPressure;
        set
        {
            if (windPressure == value)
                return;

            Set(StringTable.DecodeString(14125), ref windPressure, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.SnowLoadAcc1ChangedArgs);
        }

    }

    /// <summary>
    /// Backed by snowLoadFactor and follows the same three-notification order as SnowLoadAcc1.
    /// </summary>
    public double SnowLoadAcc2
    {
        get => snowLoadFactor;
        set
        {
            if (snowLoadFactor == value)
                return;

            Set(StringTable.DecodeString(14179), ref snowLoadFactor, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.SnowLoadAcc2ChangedArgs);
        }

    }

    /// <summary>
    /// Backed by snowDriftOne and raises only its own notification.
    /// </summary>
    public SnowDrifts SnowDriftsAcc1Left
    {
        get => snowDriftOne;
        set
        {
            if (Equals( snowDriftOne, value))
                return;

            Set(StringTable.DecodeString(19589), ref snowDriftOne, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsAcc1LeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by snowDriftTwo and raises only its own notification.
    /// </summary>
    public SnowDrifts SnowDriftsAcc2Left
    {
        get => snowDriftTwo;
        set
        {
            if (Equals( snowDriftTwo, value))
                return;

            Set(StringTable.DecodeString(19626), ref snowDriftTwo, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsAcc2LeftChangedArgs);
        }

    }

    /// <summary>
    /// Backed by snowDriftThree and raises only its own notification.
    /// </summary>
    public SnowDrifts SnowDriftsAcc1Right
    {
        get => snowDriftThree;
        set
        {
            if (Equals( snowDriftThree, value))
                return;

            Set(StringTable.DecodeString(19663), ref snowDriftThree, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsAcc1RightChangedArgs);
        }

    }

    /// <summary>
    /// Backed by snowDriftFour and raises only its own notification.
    /// </summary>
    public SnowDrifts SnowDriftsAcc2Right
    {
        get => snowDriftFour;
        set
        {
            if (Equals( snowDriftFour, value))
                return;

            Set(StringTable.DecodeString(19702), ref snowDriftFour, value);

            RaisePropertyChanged(PropertyChangeCache.SnowDriftsAcc2RightChangedArgs);
        }

    }

    public bool IsSnowLoadAcc_1
    {
        get => isSnowCheckPassed;
        set
        {
            if (isSnowCheckPassed == value)
                return;

            Set(StringTable.DecodeString(15826), ref isSnowCheckPassed, value);

            // Raises the first two snow-data dependents shared with SnowData, but not the third,
            // which only SnowData raises.
            RaisePropertyChanged(PropertyChangeCache.SnowDataDependentChangedArgs1);
            RaisePropertyChanged(PropertyChangeCache.SnowDataDependentChangedArgs2);
            RaisePropertyChanged(PropertyChangeCache.IsSnowLoadAcc1ChangedArgs);
        }

    }

    public bool IsSnowLoadAcc_2
    {
        get => isWindCheckPassed;
        set
        {
            if (isWindCheckPassed == value)
                return;

            Set(StringTable.DecodeString(15857), ref isWindCheckPassed, value);

            // Unlike IsSnowLoadAcc_1, this flag raises only its own notification, so the snow-data
            // dependents do not refresh when it changes.
            RaisePropertyChanged(PropertyChangeCache.IsSnowLoadAcc2ChangedArgs);
        }

    }

    /// <summary>
    /// Backed by isLoadDataLoaded. It has no link in this setter to LoadForces, so toggling it does
    /// not notify that list.
    /// </summary>
    public bool IsLoadForces
    {
        get => isLoadDataLoaded;
        set
        {
            if (isLoadDataLoaded == value)
                return;

            Set(StringTable.DecodeString(16558), ref isLoadDataLoaded, value);

            RaisePropertyChanged(PropertyChangeCache.IsLoadForcesChangedArgs);
        }

    }

    public List<LoadForce> LoadForces
    {
        get => loadForces;
        set
        {
            // List<T> does not override Equals, so this guard is pure reference equality. Edits
            // made inside the current list are not reported.
            if (Equals( loadForces, value))
                return;

            Set(StringTable.DecodeString(16583), ref loadForces, value);

            RaisePropertyChanged(PropertyChangeCache.LoadForcesChangedArgs);
        }

    }

    public CombinationsAndLoadCases CombinationsAndLoadCases
    {
        get => combinationsAndLoadCases;
        set
        {
            if (Equals( combinationsAndLoadCases, value))
                return;

            // Backed by combinationsAndLoadCases. A change raises two notifications.
            Set(StringTable.DecodeString(11513), ref combinationsAndLoadCases, value);

            RaisePropertyChanged(PropertyChangeCache.CombinationsAndLoadCasesChangedArgs);
            // The dependent notification follows the property's own, the same order as in
            // StrutsInput.
            RaisePropertyChanged(PropertyChangeCache.CombinationsAndLoadCasesDependentChangedArgs);
        }

    }

    /// <summary>
    /// Backed by sameSpanCalculationSettings; the guard uses the type's Equals through the
    /// null-safe static call.
    /// </summary>
    public SameSpanDataCalculationSettings CalculationSettings
    {
        get => sameSpanCalculationSettings;
        set
        {
            if (Equals( sameSpanCalculationSettings, value))
                return;

            Set(StringTable.DecodeString(11259), ref sameSpanCalculationSettings, value);

            RaisePropertyChanged(PropertyChangeCache.CalculationSettingsChangedArgs);
        }
    }

}
