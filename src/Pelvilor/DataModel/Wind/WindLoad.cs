using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Pelvilor.DataModel.Wind
{
    /// <summary>
    /// Модель
    /// </summary>
    [DataContract]
    public class WindLoad
    {
        /// <summary>
        /// Модель
        /// </summary>
        public WindLoad()
        {
            // The three coefficients start at 1.0 so that, until a user or loader sets them, they
            // leave any product they enter unchanged rather than zeroing it.
            WindDirectionCoefficient = 1.0;
            SeasonCoefficient = 1.0;
            OrographyCoefficient = 1.0;
            // The collections and nested results are created here so a fresh model never exposes
            // null for them; a deserializer that skips constructors will not run these lines.
            RegionResults = new Dictionary<TypeRegion, WLTRegionResult>();
            GrutterOverhang = new GrutterOverhangResult();
            // Simple is set explicitly so a new model does not depend on which member of the enum
            // has value zero.
            WindModelBR = WindModelBR.Simple;
            // Only the two roof lists are created; EvlatraPick, EvlatraPickWall, LongitudinalWallWind and
            // CrossWallWind start null, and code that reads them must allow for that.
            Evlatra = new EvlatraResult()
            {
                LongitudinalWind = new List<EvlatraZoneResult>(),
                CrossWind = new List<EvlatraZoneResult>(),
            };
            // A new model starts with the page 0 results flagged as calculated; the flag is reset
            // when the results table on that page is closed.
            CalculatedPage0ResultsValue = true;
        }
        /// <summary>
        /// Маркировка для зоны в СТО файле
        /// </summary>
        [DataMember]
        public string RoofWindZoneMark { get; set; }
        /// <summary>
        /// Маркировка для зоны в СТО файле
        /// </summary>
        [DataMember]
        public string WallWindZoneMark { get; set; }
        /// <summary>
        /// The navigator id is stored with the data, so a saved file restores the view that was
        /// open.
        /// </summary>
        [DataMember]
        public int CurrentNavigatorViewModelId { get; set; }
            #region первый лист
        /// <summary>
        /// Код страны
        /// </summary>
        [DataMember]
        public CountryCode CountryCode { get; set; }
        /// <summary>
        /// Высота над уровнем моря
        /// </summary>
        [DataMember]
        public double Altitude { get; set; }
        /// <summary>
        /// Дефолтная базовая скорость ветра
        /// </summary>
        [DataMember]
        public double DefaultBaseWindSpeed { get; set; }
        /// <summary>
        /// Базовая скорость ветра
        /// </summary>
        [DataMember]
        public double BaseWindSpeed { get; set; }
        /// <summary>
        /// Коэффициент направления ветра
        /// </summary>
        [DataMember]
        public double WindDirectionCoefficient { get; set; }
        /// <summary>
        /// Коэффициент сезона
        /// </summary>
        [DataMember]
        public double SeasonCoefficient { get; set; }
        /// <summary>
        /// Коэффициент рельефа
        /// </summary>
        [DataMember]
        public double OrographyCoefficient { get; set; }
        /// <summary>
        /// Высота конька и аттика
        /// </summary>
        [DataMember]
        public double RefHeightRidgeAndAtic { get; set; }
        /// <summary>
        /// Высота конька
        /// </summary>
        [DataMember]
        public double RefHeightRidge { get; set; }
        /// <summary>
        /// Высота стены
        /// </summary>
        [DataMember]
        public double RefHeightWall { get; set; }
        /// <summary>
        /// Высота козырька
        /// </summary>
        [DataMember]
        public double RefHeightShiel { get; set; }
        /// <summary>
        /// Категория местности
        /// </summary>
        [DataMember]
        public TypeTerrain TTerrain { get; set; }
        /// <summary>
        /// Тип кровли
        /// </summary>
        [DataMember]
        public RadioButtonsRoofType RoofType { get; set; }
        /// <summary>
        /// Многопролётное
        /// </summary>
        [DataMember]
        public RadioButtonsMultiSpanRoof SpanType { get; set; }
        /// <summary>
        /// Отображать Cpnet
        /// </summary>
        [DataMember]
        public bool CpnetShow { get; set; }
        /// <summary>
        /// Многопролётной и козырек кнопки не доступны
        /// </summary>
        [DataMember]
        public bool DisableMultispan { get; set; }
        /// <summary>
        /// Persisted together with DisableMultispan, so the enabled state of the overhang option
        /// survives a save and reload.
        /// </summary>
        [DataMember]
        public bool DisableEvlatraOverhang { get; set; }
        /// <summary>
        /// Тип территории
        /// </summary>
        [DataMember]
        public Terrain terrain { get; set; }
        /// <summary>
        /// Коэффициент шероховатости
        /// </summary>
        [DataMember]
        public double TerrainRoughnessCoefficientRoof { get; set; }
        /// <summary>
        /// Коэффициент шероховатости
        /// </summary>
        [DataMember]
        public double TerrainRoughnessCoefficientWall { get; set; }
        /// <summary>
        /// Коэффициент шероховатости
        /// </summary>
        [DataMember]
        public double TerrainRoughnessCoefficientShield { get; set; }
        /// <summary>
        /// Коэффициент шероховатости
        /// </summary>
        [DataMember]
        public double TerrainRoughnessCoefficientAtic { get; set; }
        /// <summary>
        /// Коэффициент шероховатости
        /// </summary>
        [DataMember]
        public double TerrainRoughnessCoefficientAticWall { get; set; }
        /// <summary>
        /// Коэффициент влияния почвы
        /// </summary>
        [DataMember]
        public double FieldCoefficient { get; set; }
        /// <summary>
        /// Средняя скорость ветра
        /// </summary>
        [DataMember]
        public double AverageWindSpeedRoof { get; set; }
        /// <summary>
        /// Средняя скорость ветра
        /// </summary>
        [DataMember]
        public double AverageWindSpeedWall { get; set; }
        /// <summary>
        /// Средняя скорость ветра
        /// </summary>
        [DataMember]
        public double AverageWindSpeedShield { get; set; }
        /// <summary>
        /// Средняя скорость ветра
        /// </summary>
        [DataMember]
        public double AverageWindSpeedAtic { get; set; }
        /// <summary>
        /// Средняя скорость ветра
        /// </summary>
        [DataMember]
        public double AverageWindSpeedAticWall { get; set; }
        /// <summary>
        /// Интенсивность турбулентности
        /// </summary>
        [DataMember]
        public double TurbulenceIntensityRoof { get; set; }
        /// <summary>
        /// Интенсивность турбулентности
        /// </summary>
        [DataMember]
        public double TurbulenceIntensityWall { get; set; }
        /// <summary>
        /// Интенсивность турбулентности
        /// </summary>
        [DataMember]
        public double TurbulenceIntensityShield { get; set; }
        /// <summary>
        /// Интенсивность турбулентности
        /// </summary>
        [DataMember]
        public double TurbulenceIntensityAtic { get; set; }
        /// <summary>
        /// Интенсивность турбулентности
        /// </summary>
        [DataMember]
        public double TurbulenceIntensityAticWall { get; set; }
        /// <summary>
        /// Максимальное скоростное давление
        /// </summary>
        [DataMember]
        public double MaximumDynamicPressureRoof { get; set; }
        /// <summary>
        /// Максимальное скоростное давление
        /// </summary>
        [DataMember]
        public double MaximumDynamicPressureWall { get; set; }
        /// <summary>
        /// Максимальное скоростное давление
        /// </summary>
        [DataMember]
        public double MaximumDynamicPressureShield { get; set; }
        /// <summary>
        /// Максимальное скоростное давление
        /// </summary>
        [DataMember]
        public double MaximumDynamicPressureAtic { get; set; }
        /// <summary>
        /// Максимальное скоростное давление
        /// </summary>
        [DataMember]
        public double MaximumDynamicPressureAticWall { get; set; }
        /// <summary>
        /// Значение обнуляется, если была закрыта таблица результатов на странице 0
        /// </summary>
        [DataMember]
        public bool CalculatedPage0ResultsValue { get; set; }
        #endregion
        #region второй лист
        /// <summary>
        /// Ширина D
        /// </summary>
        [DataMember]
        public double WideD { get; set; }
        /// <summary>
        /// Длина B
        /// </summary>
        [DataMember]
        public double LengthB { get; set; }
        /// <summary>
        /// Высота аттика
        /// </summary>
        [DataMember]
        public double HeightAtic { get; set; }
        /// <summary>
        /// Угол кровли
        /// </summary>
        [DataMember]
        public double AngleAlpha { get; set; }
        /// <summary>
        /// Угол альфа1
        /// </summary>
        [DataMember]
        public double AngleAlpha1 { get; set; }
        /// <summary>
        /// Угол кровли постоянного наклона
        /// </summary>
        [DataMember]
        public double AngleAlpha2 { get; set; }
        /// <summary>
        /// Высота арки
        /// </summary>
        [DataMember]
        public double HeightArc { get; set; }
        /// <summary>
        /// Радиус арки
        /// </summary>
        [DataMember]
        public double RadiusArc { get; set; }
        /// <summary>
        /// Высота стены от основания до арки
        /// </summary>
        [DataMember]
        public double HeightWallToArc { get; set; }
        /// <summary>
        /// Cpi внутреннее давление
        /// </summary>
        [DataMember]
        public double CpiInternalPressure { get; set; }
        /// <summary>
        /// Cpi внутренний отсос
        /// </summary>
        [DataMember]
        public double CpiInternalSuction { get; set; }
        /// <summary>
        /// Результаты расчёта по регионам
        /// </summary>
        [DataMember]
        public Dictionary<TypeRegion, WLTRegionResult> RegionResults { get; set; }
        #endregion
        #region Лист 3
        /// <summary>
        /// Ширина D
        /// </summary>
        [DataMember]
        public double WideWallD { get; set; }
        /// <summary>
        /// Проёмы в стене
        /// </summary>
        [DataMember]
        public bool WallOpenings { get; set; }
        /// <summary>
        /// Dспособ расчёта размеров проёмов в стене
        /// </summary>
        [DataMember]
        public TypeWallOpenings TypeWallOpenings { get; set; }
        /// <summary>
        /// Длина B
        /// </summary>
        [DataMember]
        public double LengthWallB { get; set; }
        /// <summary>
        /// Cpi внутреннее давление
        /// </summary>
        [DataMember]
        public double CpiWallInternalPressure { get; set; }
        /// <summary>
        /// Cpi внутренний отсос
        /// </summary>
        [DataMember]
        public double CpiWallInternalSuction { get; set; }
        /// <summary>
        /// Высота от вершины стены
        /// </summary>
        [DataMember]
        public double HeightH1 { get; set; }
        /// <summary>
        /// Высота
        /// </summary>
        [DataMember]
        public double HeightH2 { get; set; }
        /// <summary>
        /// Угол
        /// </summary>
        [DataMember]
        public double Phi { get; set; }
        #endregion
        #region Лист 4
        /// <summary>
        /// Количество рядов
        /// </summary>
        [DataMember]
        public RadioButtonShelterSettings ShelterSettings { get; set; }
        /// <summary>
        /// Выбранный тип козырьков для страницы кровля
        /// </summary>
        [DataMember]
        public RadioButtonsOverhang SelectedRoofOverhang { get; set; }
        /// <summary>
        /// Выбранный тип козырьков для страницы стена
        /// </summary>
        [DataMember]
        public RadioButtonsOverhang SelectedWallOverhang { get; set; }
        /// <summary>
        /// Длина козырька
        /// </summary>
        [DataMember]
        public double LengthOverhang { get; set; }
        /// <summary>
        /// Свойства рассчёта для Каннопи грутер
        /// </summary>
        [DataMember]
        public GrutterOverhangResult GrutterOverhang { get; set; }
        /// <summary>
        /// Выбранный тип для расчёта нагрузок на аттик
        /// </summary>
        [DataMember]
        public RadioButtonsAtic SelectedAtic { get; set; }
        /// <summary>
        /// Cp внешнее давление A
        /// </summary>
        [DataMember]
        public double AticPressureA { get; set; }
        /// <summary>
        /// Cp внешний отсос B
        /// </summary>
        [DataMember]
        public double AticPressureB { get; set; }
        /// <summary>
        /// Cp внешнее давление C
        /// </summary>
        [DataMember]
        public double AticPressureC { get; set; }
        /// <summary>
        /// Cp внешний отсос D
        /// </summary>
        [DataMember]
        public double AticPressureD { get; set; }
        #endregion
        #region Лист 5
        /// <summary>
        /// Полученные результаты для пфд
        /// </summary>
        [DataMember]
        public EvlatraResult Evlatra { get; set; }
        /// <summary>
        /// Выбранная зона латитудинал
        /// </summary>
        [DataMember]
        public ZoneTypes SelectedZoneLongitudinal { get; set; }
        /// <summary>
        /// Выбранная зона кросс
        /// </summary>
        [DataMember]
        public ZoneTypes SelectedZoneCross { get; set; }
        /// <summary>
        /// Выбранная зона данных
        /// </summary>
        [DataMember]
        public RadioButtonZoneData ZoneData { get; set; }
        #endregion
        #region Out
        /// <summary>
        /// Печатать кровельный Cpe
        /// </summary>
        [DataMember]
        public bool PrintRoofCpe  { get; set; }
        /// <summary>
        /// Печатать кровельный Cpi
        /// </summary>
        [DataMember]
        public bool PrintRoofCpi   { get; set; }
        /// <summary>
        /// Печатать кровельный W10
        /// </summary>
        [DataMember]
        public bool PrintRoofW10 { get; set; }
        /// <summary>
        /// Печатать стеновой Cpe
        /// </summary>
        [DataMember]
        public bool PrintWallCpe  { get; set; }
        /// <summary>
        /// Печатать стеновой Cpi
        /// </summary>
        [DataMember]
        public bool PrintWallCpi   { get; set; }
        /// <summary>
        /// Печатать стеновой W10
        /// </summary>
        [DataMember]
        public bool PrintWallW10 { get; set; }
        /// <summary>
        /// Печатать козырьки
        /// </summary>
        [DataMember]
        public bool PrintOverhang { get; set; }
        /// <summary>
        /// Print flag for the parapet results, kept alongside the other print options.
        /// </summary>
        [DataMember]
        public bool PrintAtic { get; set; }
        #endregion
        /// <summary>
        /// Группа зданий по воздействию ветра
        /// </summary>
        [DataMember]
        public BuildingGroup BuildingGroup { get; set; }
        /// <summary>
        /// Введённое пользователем при выбранной группе В1
        /// </summary>
        [DataMember]
        public double BuildingGroupUserValue { get; set; }
        /// <summary>
        /// Выбранный метеорологическиц параметр
        /// </summary>
        [DataMember]
        public MeteorologicalParameter MeteorologicalParameter { get; set; }

        /// <summary>
        /// Класс ответственности
        /// </summary>
        [DataMember]
        public BuildingClass BuildingClass { get; set; }
        /// <summary>
        /// Показать результаты, учитывающие коэффициенты надежности
        /// </summary>
        [DataMember]
        public bool UseReduction { get; set; }

        /// <summary>
        /// Roof, gable and wall each keep their own set of seven values, so any new value must be
        /// added to all three sets to keep them parallel.
        /// </summary>
        [DataMember]
        public double FactorS20Roof { get; set; }
        [DataMember]
        public double FactorS290Roof { get; set; }
        [DataMember]
        public double FactorS3Roof { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk0Roof { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk90Roof { get; set; }
        [DataMember]
        public double DynamicWindPressureq0Roof { get; set; }
        [DataMember]
        public double DynamicWindPressureq90Roof { get; set; }

        /// <summary>
        /// Gable set, laid out the same way as the roof set above.
        /// </summary>
        [DataMember]
        public double FactorS20Gable { get; set; }
        [DataMember]
        public double FactorS290Gable { get; set; }
        [DataMember]
        public double FactorS3Gable { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk0Gable { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk90Gable { get; set; }
        [DataMember]
        public double DynamicWindPressureq0Gable { get; set; }
        [DataMember]
        public double DynamicWindPressureq90Gable { get; set; }

        /// <summary>
        /// Wall set, laid out the same way as the roof set above.
        /// </summary>
        [DataMember]
        public double FactorS20Wall { get; set; }
        [DataMember]
        public double FactorS290Wall { get; set; }
        [DataMember]
        public double FactorS3Wall { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk0Wall { get; set; }
        [DataMember]
        public double CharakteristicVelocityVk90Wall { get; set; }
        [DataMember]
        public double DynamicWindPressureq0Wall { get; set; }
        [DataMember]
        public double DynamicWindPressureq90Wall { get; set; }

        /// <summary>
        /// Persisted with the data, so a saved model carries its error state back on load.
        /// </summary>
        [DataMember]
        public bool IsError { get; set; }
        [DataMember]
        public string ProjectNote { get; set; }
        [DataMember]
        public WindModelBR WindModelBR { get; set; }
    }

    /// <summary>
    /// Holds one region's results; RegionResults keys these by TypeRegion, so each region has at
    /// most one entry.
    /// </summary>
    public class WLTRegionResult
    {
        /// <summary>
        /// Lets callers read and write a result by its property name, for example this["W10"], so a
        /// table column can be bound by name.
        /// </summary>
        public object this[string propertyName]
        {
            get
            {
                // Reflection lookup: a name that matches no public property gives null from
                // GetProperty, and the following call then throws NullReferenceException.
                return this.GetType().GetProperty(propertyName).GetValue(this, null);
            }
            set
            {
                // The value must already have the property's type; a boxed int passed for a double
                // property makes SetValue throw ArgumentException.
                this.GetType().GetProperty(propertyName).SetValue(this, value, null);
            }
        }
        /// <summary>
        /// Renaming any of these properties breaks every caller that uses the name indexer with the
        /// old string.
        /// </summary>
        public double Cpe10 { get; set; }
        public double Cpi10 { get; set; }
        public double Cp10 { get; set; }
        public double W10 { get; set; }
        public double Cpnet { get; set; }
    }

    /// <summary>
    /// One pressure and one suction value per zone.
    /// </summary>
    public class GrutterOverhangResult
    {
        public double Fpressure { get; set; }
        public double Gpressure { get; set; }
        public double Hpressure { get; set; }
        public double DEpressure { get; set; }
        public double FPpressure { get; set; }
        public double GPpressure { get; set; }
        public double HPpressure { get; set; }
        public double Fsucction { get; set; }
        public double Gsucction { get; set; }
        public double Hsucction { get; set; }
        public double DEsucction { get; set; }
        public double FPsucction { get; set; }
        public double GPsucction { get; set; }
        public double HPsucction { get; set; }
    }

    /// <summary>
    /// Результаты для пфд листа
    /// </summary>
    public class EvlatraResult
    {
        /// <summary>
        /// EvlatraPick
        /// </summary>
        public EvlatraPickModel EvlatraPick { get; set; }
        /// <summary>
        /// Not created by the WindLoad constructor, so it stays null until it is assigned.
        /// </summary>
        public EvlatraPickModel EvlatraPickWall { get; set; }
        /// <summary>
        /// LongitudinalWind
        /// </summary>
        public List<EvlatraZoneResult> LongitudinalWind { get; set; }
        /// <summary>
        /// CrossWind
        /// </summary>
        public List<EvlatraZoneResult> CrossWind { get; set; }
        /// <summary>
        /// These two wall lists are also not created by the WindLoad constructor.
        /// </summary>
        public List<EvlatraZoneResult> LongitudinalWallWind { get; set; }
        public List<EvlatraZoneResult> CrossWallWind { get; set; }
    }

    /// <summary>
    /// One zone's length together with its pressure and suction for the evlatra sheet.
    /// </summary>
    public class EvlatraZoneResult
    {
        public ZoneTypes Zone { get; set; }
        public TypeRegion Region { get; set; }
        public string Mark { get; set; }
        public double Length { get; set; }
        public double Pressure { get; set; }
        public double Sucction { get; set; }

        /// <summary>The member the zone is picked for; null where the wind module marks none.</summary>
        public MemberTypes? MemberType { get; set; }

        public string Name
        {
            // The name comes only from Region; Zone and Mark play no part in it.
            get { return EvlatraZoneResultHelper.GetZoneName(Region); }
        }

        /// <summary>
        /// Shallow copy: every member here is a value type or an immutable string, so the clone
        /// shares no mutable state with the source.
        /// </summary>
        public EvlatraZoneResult Clone()
        {
            return MemberwiseClone() as EvlatraZoneResult;
        }
    }

    /// <summary>
    /// Terrain data used to fill the terrain property on WindLoad.
    /// </summary>
    [DataContract]
    public class Terrain
    {
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public double Z0 { get; set; }
        [DataMember]
        public double Zmin { get; set; }
    }

    /// <summary>
    /// Meteorological values chosen for the calculation, stored together with their region.
    /// </summary>
    [DataContract]
    public class MeteorologicalParameter
    {
        [DataMember]
        public double b { get; set; }
        [DataMember]
        public double p { get; set; }
        [DataMember]
        public double Fr { get; set; }
        [DataMember]
        public TypeRegion region { get; set; }
    }
}
