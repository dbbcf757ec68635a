namespace Pelvilor.Resources
{
    /// <summary>
    /// The resource keys of the eaves report's texts, each named as its key; GetString gives the
    /// key itself where the resources hold no text for it.
    /// </summary>
    public static class Strings
    {
        public const string CaptionDataGE = nameof(CaptionDataGE);
        public const string CaptionDeflection = nameof(CaptionDeflection);
        public const string CaptionLength = nameof(CaptionLength);
        public const string CaptionLoad = nameof(CaptionLoad);
        public const string CaptionName = nameof(CaptionName);
        public const string CaptionResultsGE = nameof(CaptionResultsGE);
        public const string CaptionSnowDrift = nameof(CaptionSnowDrift);
        public const string CaptionSnowDriftLocated = nameof(CaptionSnowDriftLocated);
        public const string CaptionSnowDriftLocatedAcc = nameof(CaptionSnowDriftLocatedAcc);
        public const string CaptionSnowDriftLocatedAcc2 = nameof(CaptionSnowDriftLocatedAcc2);
        public const string CladdingTypeSandwichElements = nameof(CladdingTypeSandwichElements);
        public const string CladdingTypeSheetCladding = nameof(CladdingTypeSheetCladding);
        public const string EaveResults = nameof(EaveResults);
        public const string EavesCriteria = nameof(EavesCriteria);
        public const string EavesCriteriaProfile = nameof(EavesCriteriaProfile);
        public const string EavesCriteriaSelfweighIncluded = nameof(EavesCriteriaSelfweighIncluded);
        public const string EavesCriteriaSnowLoad = nameof(EavesCriteriaSnowLoad);
        public const string EavesCriteriaSnowLoadAccidental = nameof(EavesCriteriaSnowLoadAccidental);
        public const string EavesCriteriaUpliftLoad = nameof(EavesCriteriaUpliftLoad);
        public const string EavesProfileDimensions = nameof(EavesProfileDimensions);
        public const string EavesProfileDimensionsProperty = nameof(EavesProfileDimensionsProperty);
        public const string EavesSimpleViewCaption = nameof(EavesSimpleViewCaption);
        public const string EavesSnowLoadGEhl_NotStabilized = nameof(EavesSnowLoadGEhl_NotStabilized);
        public const string EavesSnowLoadUpliftBreakingrmTorq = nameof(EavesSnowLoadUpliftBreakingrmTorq);
        public const string MenuEaves = nameof(MenuEaves);
        public const string MenuWindPressureCoefficientForNoCladding = nameof(MenuWindPressureCoefficientForNoCladding);
        public const string NotesHeader = nameof(NotesHeader);
        public const string PropertyCladding = nameof(PropertyCladding);
        public const string PropertyFlange = nameof(PropertyFlange);
        public const string PropertyGutterSelfWeight = nameof(PropertyGutterSelfWeight);
        public const string PropertyImposedLoad2Qarea2 = nameof(PropertyImposedLoad2Qarea2);
        public const string PropertyJointSymbol1001 = nameof(PropertyJointSymbol1001);
        public const string PropertyLBGcheckForTensionEntireJoint = nameof(PropertyLBGcheckForTensionEntireJoint);
        public const string PropertyLengthD = nameof(PropertyLengthD);
        public const string PropertyOutsideDistance = nameof(PropertyOutsideDistance);
        public const string PropertyPressureWind = nameof(PropertyPressureWind);
        public const string PropertyRoofAngleAlpha = nameof(PropertyRoofAngleAlpha);
        public const string PropertySelfWeight = nameof(PropertySelfWeight);
        public const string PropertySnowLoadOccasional = nameof(PropertySnowLoadOccasional);
        public const string PropertySupplementaryLoad = nameof(PropertySupplementaryLoad);
        public const string PropertyUpliftWind = nameof(PropertyUpliftWind);
        public const string PropertyVerticalDeflectionLimit = nameof(PropertyVerticalDeflectionLimit);
        public const string PropertyVerticalDeflectionLimitMain = nameof(PropertyVerticalDeflectionLimitMain);
        public const string PropertyVerticalDeflectionLimitStr = nameof(PropertyVerticalDeflectionLimitStr);
        public const string PropertyWallLoadingWidthDwall = nameof(PropertyWallLoadingWidthDwall);
        public const string PropertyWeightOfSnowAccidental = nameof(PropertyWeightOfSnowAccidental);
        public const string PropertyWindLoadWidthDw = nameof(PropertyWindLoadWidthDw);
        public const string PurlPropertyNoSJO = nameof(PurlPropertyNoSJO);
        public const string SPPBucklingLateralToRigidr = nameof(SPPBucklingLateralToRigidr);

        /// <summary>The eaves screen's input messages: strut count, roof self weight, deflection limit.</summary>
        public const string SV = nameof(SV);
        public const string OON = nameof(OON);
        public const string NDLI = nameof(NDLI);
    }
}
