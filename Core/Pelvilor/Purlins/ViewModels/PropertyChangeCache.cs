using System.ComponentModel;

namespace Pelvilor.Purlins.ViewModels
{
    /// <summary>
    /// The change arguments the same-span view model's setters hand to OnSourcePropertyChanged2, one per
    /// property. The ExtendedDataDependent entries stand for the values read from the extended data, which
    /// no piece names apart: they carry ExtendedData itself, so what is bound to it reads it again. Names that no
    /// property of this version holds and nothing binds are announced by name.
    /// </summary>
    internal static class PropertyChangeCache
    {
        internal static readonly PropertyChangedEventArgs BracketForm = new PropertyChangedEventArgs("BracketForm");
        internal static readonly PropertyChangedEventArgs BracketType = new PropertyChangedEventArgs("BracketType");
        internal static readonly PropertyChangedEventArgs CalculateWindLoad = new PropertyChangedEventArgs(nameof(SameSpanViewModel.CalculateWindLoad));
        internal static readonly PropertyChangedEventArgs CalculateWindLoad2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.CalculateWindLoad2));
        internal static readonly PropertyChangedEventArgs CalculationSettings = new PropertyChangedEventArgs(nameof(SameSpanViewModel.CalculationSettings));
        internal static readonly PropertyChangedEventArgs ChangedArgs1 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.Profile0));
        internal static readonly PropertyChangedEventArgs ChangedArgs2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.Profile1));
        internal static readonly PropertyChangedEventArgs ChangedArgs3 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.Profile2));
        internal static readonly PropertyChangedEventArgs ChangedArgs4 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ProfileDepth));
        internal static readonly PropertyChangedEventArgs ChangedArgs12 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.TalvedexSystem));
        internal static readonly PropertyChangedEventArgs CombinationsAndLoadCases = new PropertyChangedEventArgs(nameof(SameSpanViewModel.CombinationsAndLoadCases));
        internal static readonly PropertyChangedEventArgs CombinationsAndLoadCasesDependent = new PropertyChangedEventArgs(nameof(SameSpanViewModel.UserCombinationUsed));
        internal static readonly PropertyChangedEventArgs DefinitionOfJyLetter = new PropertyChangedEventArgs("DefinitionOfJyLetter");
        internal static readonly PropertyChangedEventArgs Deflection_FundamentalValue = new PropertyChangedEventArgs("Deflection_FundamentalValue");
        internal static readonly PropertyChangedEventArgs Deflection_SlippedForm = new PropertyChangedEventArgs("Deflection_SlippedForm");
        internal static readonly PropertyChangedEventArgs ExtendedData = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent1 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent3 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent4 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent5 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent6 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent7 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent8 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent9 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent10 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent11 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent12 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent13 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent14 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent15 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs ExtendedDataDependent16 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ExtendedData));
        internal static readonly PropertyChangedEventArgs FireResistance = new PropertyChangedEventArgs("FireResistance");
        internal static readonly PropertyChangedEventArgs FireResistanceData = new PropertyChangedEventArgs(nameof(SameSpanViewModel.FireResistanceData));
        internal static readonly PropertyChangedEventArgs FirstStartExtendedInput = new PropertyChangedEventArgs(nameof(SameSpanViewModel.FirstStartExtendedInput));
        internal static readonly PropertyChangedEventArgs IsExtenededOptimization = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsExtenededOptimization));
        internal static readonly PropertyChangedEventArgs IsFireResistanceOnLeftLoadedField = new PropertyChangedEventArgs("IsFireResistanceOnLeftLoadedField");
        internal static readonly PropertyChangedEventArgs IsLoadForces = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsLoadForces));
        internal static readonly PropertyChangedEventArgs IsSnowDrifts = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsSnowDrifts));
        internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc1 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsSnowDriftsAcc1));
        internal static readonly PropertyChangedEventArgs IsSnowDriftsAcc2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsSnowDriftsAcc2));
        internal static readonly PropertyChangedEventArgs IsValidWindCalculated = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsValidWindCalculated));
        internal static readonly PropertyChangedEventArgs IsWindCalculated = new PropertyChangedEventArgs(nameof(SameSpanViewModel.IsWindCalculated));
        internal static readonly PropertyChangedEventArgs LoadForces = new PropertyChangedEventArgs(nameof(SameSpanViewModel.LoadForces));
        internal static readonly PropertyChangedEventArgs LoadingTypeForm = new PropertyChangedEventArgs("LoadingTypeForm");
        internal static readonly PropertyChangedEventArgs Measure = new PropertyChangedEventArgs("Measure");
        internal static readonly PropertyChangedEventArgs NumberOfWindZonesPressure = new PropertyChangedEventArgs(nameof(SameSpanViewModel.NumberOfWindZonesPressure));
        internal static readonly PropertyChangedEventArgs NumberOfWindZonesPressure2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.NumberOfWindZonesPressure2));
        internal static readonly PropertyChangedEventArgs NumberOfWindZonesUplift = new PropertyChangedEventArgs(nameof(SameSpanViewModel.NumberOfWindZonesUplift));
        internal static readonly PropertyChangedEventArgs NumberOfWindZonesUplift2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.NumberOfWindZonesUplift2));
        internal static readonly PropertyChangedEventArgs PressureCheck = new PropertyChangedEventArgs("PressureCheck");
        internal static readonly PropertyChangedEventArgs PressureCheckInputDataResultStatus2_Header = new PropertyChangedEventArgs("PressureCheckInputDataResultStatus2_Header");
        internal static readonly PropertyChangedEventArgs PressureCheckInputDataResultStatus_Header = new PropertyChangedEventArgs("PressureCheckInputDataResultStatus_Header");
        internal static readonly PropertyChangedEventArgs Profile = new PropertyChangedEventArgs("Profile");
        internal static readonly PropertyChangedEventArgs ProjectNote = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ProjectNote));
        internal static readonly PropertyChangedEventArgs ReferencedWindData = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ReferencedWindData));
        internal static readonly PropertyChangedEventArgs ReinforceProfile = new PropertyChangedEventArgs(nameof(SameSpanViewModel.ReinforceProfile));
        internal static readonly PropertyChangedEventArgs RoofType = new PropertyChangedEventArgs(nameof(SameSpanViewModel.RoofType));
        internal static readonly PropertyChangedEventArgs SandwichPanelDataMW = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SandwichPanelDataMW));
        internal static readonly PropertyChangedEventArgs SandwichPanelDataPUR = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SandwichPanelDataPUR));
        internal static readonly PropertyChangedEventArgs SnowData = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SnowData));
        internal static readonly PropertyChangedEventArgs SnowDrifts = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SnowDrifts));
        internal static readonly PropertyChangedEventArgs SnowDriftsAcc1 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SnowDriftsAcc1));
        internal static readonly PropertyChangedEventArgs SnowDriftsAcc2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SnowDriftsAcc2));
        internal static readonly PropertyChangedEventArgs SnowZone = new PropertyChangedEventArgs("SnowZone");
        internal static readonly PropertyChangedEventArgs Struts = new PropertyChangedEventArgs(nameof(SameSpanViewModel.Struts));
        internal static readonly PropertyChangedEventArgs StrutsYesOrNo = new PropertyChangedEventArgs("StrutsYesOrNo");
        internal static readonly PropertyChangedEventArgs SupplementaryLoad = new PropertyChangedEventArgs(nameof(SameSpanViewModel.SupplementaryLoad));
        internal static readonly PropertyChangedEventArgs UpliftCheckInputDataResultStatus2_Header = new PropertyChangedEventArgs("UpliftCheckInputDataResultStatus2_Header");
        internal static readonly PropertyChangedEventArgs UpliftCheckInputDataResultStatus_Header = new PropertyChangedEventArgs("UpliftCheckInputDataResultStatus_Header");
        internal static readonly PropertyChangedEventArgs Weight = new PropertyChangedEventArgs("Weight");
        internal static readonly PropertyChangedEventArgs WindData = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindData));
        internal static readonly PropertyChangedEventArgs WindPressure = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindPressure));
        internal static readonly PropertyChangedEventArgs WindUplift = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindUplift));
        internal static readonly PropertyChangedEventArgs WindZonesPressure = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindZonesPressure));
        internal static readonly PropertyChangedEventArgs WindZonesPressure2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindZonesPressure2));
        internal static readonly PropertyChangedEventArgs WindZonesUplift = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindZonesUplift));
        internal static readonly PropertyChangedEventArgs WindZonesUplift2 = new PropertyChangedEventArgs(nameof(SameSpanViewModel.WindZonesUplift2));
    }
}
