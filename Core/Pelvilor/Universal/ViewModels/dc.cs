namespace Pelvilor.Universal.ViewModels
{
    /// <summary>
    /// The options view model's hidden string holder, read by name. Its encoded table is not held
    /// here, so nothing is decoded: every name gives null (a change raised for all properties).
    /// </summary>
    internal static class dc
    {
        internal static string AlphaZg => null;
        internal static string BackgroundItem => null;
        internal static string Bay => null;
        internal static string BayId => null;
        internal static string BayLayer => null;
        internal static string BayType => null;
        internal static string BendingCheck => null;
        internal static string C1 => null;
        internal static string C1D => null;
        internal static string C1U => null;
        internal static string C2 => null;
        internal static string C2D => null;
        internal static string C2U => null;
        internal static string C3 => null;
        internal static string C3D => null;
        internal static string C3U => null;
        internal static string C4D => null;
        internal static string C4U => null;
        internal static string C5D => null;
        internal static string C5U => null;
        internal static string C6D => null;
        internal static string C6U => null;
        internal static string C7D => null;
        internal static string C7U => null;
        internal static string Check => null;
        internal static string CheckCriticalTemperature => null;
        internal static string CheckedConditions => null;
        internal static string Color => null;
        internal static string ColorBrush => null;
        internal static string Comparing_Lcr_L => null;
        internal static string ConnectionCheck => null;
        internal static string CritFireResistance => null;
        internal static string CustomMcrCoef => null;
        internal static string Deflection => null;
        internal static string Deflection2 => null;
        internal static string DeflectionCheck => null;
        internal static string DeflectionD => null;
        internal static string DeflectionPresentationCheck => null;
        internal static string DeflectionU => null;
        internal static string Distorsion => null;
        internal static string DoubleProfile => null;
        internal static string DoubleProfileText => null;
        internal static string DownloadCheck => null;
        internal static string FireResistance => null;
        internal static string Index => null;
        internal static string IsEnabled => null;
        internal static string IsVisible => null;
        internal static string Length => null;
        internal static string Level => null;
        internal static string LimitDeflection2 => null;
        internal static string LimitDeflectionD => null;
        internal static string LimitDeflectionU => null;
        internal static string LoadWidth => null;
        internal static string Member => null;
        internal static string Name => null;
        internal static string PercentageIterationLimit => null;
        internal static string Profile => null;
        internal static string ProfileHeight => null;
        internal static string ProfileType => null;
        internal static string SelectedFirstSecondary => null;
        internal static string ShearCheck => null;
        internal static string Status => null;
        internal static string StiffForDefl => null;
        internal static string StrutsCount => null;
        internal static string StrutsType => null;
        internal static string ToReportVisibility => null;
        internal static string Tooltip => null;
        internal static string TooltipCheckCriticalTemperature => null;
        internal static string TotalWeight => null;
        internal static string UlsCheck => null;
        internal static string UnitWeight => null;
        internal static string UpliftCheck => null;
        internal static string WebCrashCheck => null;
    }
}
