namespace Pelvilor.ClimaLoads
{
    /// <summary>
    /// Keys of the wind report: the resource keys of its labels (the report's GetString shows a key
    /// without a string as is), chapter ids, unit suffixes and the image file name parts.
    /// </summary>
    public static class Constants
    {
        public const string ChapterTitleSeparator = " - ";
        public const string ReportChaperKeyAtic = "ReportChaperKeyAtic";
        public const string ReportChaperKeyGutterOverhang = "ReportChaperKeyGutterOverhang";
        public const string ReportChaperKeyMoObi = "ReportChaperKeyMoObi";
        public const string ReportChaperKeyMoSvahuZadni = "ReportChaperKeyMoSvahuZadni";
        public const string ReportChaperKeyWind_0 = "ReportChaperKeyWind_0";
        public const string SummTableANEXE = "SummTableANEXE";
        public const string SummTableAltitude = "SummTableAltitude";
        public const string SummTableCategoryTerrain = "SummTableCategoryTerrain";
        public const string SummTableCategoryTerrain2 = "SummTableCategoryTerrain2";
        public const string SummTableCategoryTerrain3 = "SummTableCategoryTerrain3";
        public const string SummTableClass = "SummTableClass";
        public const string SummTableCountryDepentRef = "SummTableCountryDepentRef";
        public const string SummTableEN = "SummTableEN";
        public const string SummTableGoverning = "SummTableGoverning";
        public const string SummTableNAD = "SummTableNAD";
        public const string SummTableParam = "SummTableParam";
        public const string SummTableProject = "SummTableProject";
        public const string SummTableRow = "SummTableRow";
        public const string SummTableSymbol = "SummTableSymbol";
        public const string SummTableTerrain = "SummTableTerrain";
        public const string SummTableUnits = "SummTableUnits";
        public const string SummTableValue = "SummTableValue";
        public const string UnitsArcHeight = " m";
        public const string UnitsDeg = " °";
        public const string UnitsKilopascal = " kPa";
        public const string UnitsMeter = " m";
        public const string WindRoofType = "WindRoofType";
        public const string Wind_AticPressureA = "Wind_AticPressureA";
        public const string Wind_AticPressureB = "Wind_AticPressureB";
        public const string Wind_AticPressureC = "Wind_AticPressureC";
        public const string Wind_AticPressureD = "Wind_AticPressureD";
        public const string Wind_AticPressureMax = "Wind_AticPressureMax";
        public const string Wind_AticType = "Wind_AticType";
        public const string Wind_AticTypeGable = "Wind_AticTypeGable";
        public const string Wind_AticTypePent = "Wind_AticTypePent";
        public const string Wind_ChapterAtic = "Wind_ChapterAtic";
        public const string Wind_ChapterCpe = "Wind_ChapterCpe";
        public const string Wind_ChapterCpeIntern = "Wind_ChapterCpeIntern";
        public const string Wind_ChapterCpiIntern = "Wind_ChapterCpiIntern";
        public const string Wind_ChapterCpiInternW10 = "Wind_ChapterCpiInternW10";
        public const string Wind_ChapterGutterOverhang = "Wind_ChapterGutterOverhang";
        public const string Wind_ChapterInputParameters = "Wind_ChapterInputParameters";
        public const string Wind_ChapterWindRoof = "Wind_ChapterWindRoof";
        public const string Wind_ChapterWindWall = "Wind_ChapterWindWall";
        public const string Wind_ConicityCoefficientEpsilon = "Wind_ConicityCoefficientEpsilon";
        public const string Wind_Height1 = "Wind_Height1";
        public const string Wind_Height2 = "Wind_Height2";
        public const string Wind_HeightH = "Wind_HeightH";
        public const string Wind_HeightR = "Wind_HeightR";
        public const string Wind_InternalPressure = "Wind_InternalPressure";
        public const string Wind_LengthAtic = "Wind_LengthAtic";
        public const string Wind_LengthL = "Wind_LengthL";
        public const string Wind_LengthOverhang = "Wind_LengthOverhang";
        public const string Wind_Name = "Wind_Name";
        public const string Wind_OverhangParameters = "Wind_OverhangParameters";
        public const string Wind_OverhangPressureFront = "Wind_OverhangPressureFront";
        public const string Wind_OverhangPressureMaximum = "Wind_OverhangPressureMaximum";
        public const string Wind_OverhangPressureOverhang = "Wind_OverhangPressureOverhang";
        public const string Wind_OverhangPressureRoof = "Wind_OverhangPressureRoof";
        public const string Wind_OverhangPressureRoofCornerOrV = "Wind_OverhangPressureRoofCornerOrV";
        public const string Wind_OverhangPressureRoofCornerOrX = "Wind_OverhangPressureRoofCornerOrX";
        public const string Wind_OverhangPressureRoofSide = "Wind_OverhangPressureRoofSide";
        public const string Wind_OverhangType = "Wind_OverhangType";
        public const string Wind_OverhangTypeGutter = "Wind_OverhangTypeGutter";
        public const string Wind_OverhangTypeRoof = "Wind_OverhangTypeRoof";
        public const string Wind_PressureCoefficientInternalOverpressure = "Wind_PressureCoefficientInternalOverpressure";
        public const string Wind_PressureCoefficientInternalUnderpressure = "Wind_PressureCoefficientInternalUnderpressure";
        public const string Wind_RoofInclination = "Wind_RoofInclination";
        public const string Wind_Slope = "Wind_Slope";
        public const string Wind_WideW = "Wind_WideW";
        public const string Windrose_Fileextension = ".png";
        public const string Windrose_Fileprefix = "windrose";
    }
}
