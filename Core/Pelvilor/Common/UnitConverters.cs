using CI.Common.UnitConverters;

namespace Pelvilor.Common
{
    /// <summary>
    /// The shared unit converters of reports and views, one instance of each.
    /// </summary>
    public static class UnitConverters
    {
        public static GLConverter GLConverter { get; } = new GLConverter();

        public static DeflectConverter DeflectConverter { get; } = new DeflectConverter();

        public static PlateThicknessConverter PlateThicknessConverter { get; } = new PlateThicknessConverter();

        public static ForceConverter ForceConverter { get; } = new ForceConverter();

        public static BendMomentConverter BendMomentConverter { get; } = new BendMomentConverter();

        public static PLConverter PLConverter { get; } = new PLConverter();

        public static LineLoadConverter LineLoadConverter { get; } = new LineLoadConverter();

        public static SurfaceLoadConverter SurfaceLoadConverter { get; } = new SurfaceLoadConverter();

        public static SurfaceLoadConverter2 SurfaceLoadConverter2 { get; } = new SurfaceLoadConverter2();

        public static StressConverter StressConverter { get; } = new StressConverter();

        public static StrainConverter StrainConverter { get; } = new StrainConverter();

        public static CoeffConverter CoeffConverter { get; } = new CoeffConverter();

        public static CheckValueConverter CheckValueConverter { get; } = new CheckValueConverter();

        public static WeightConverter WeightConverter { get; } = new WeightConverter();

        public static LineWeightConverter LineWeightConverter { get; } = new LineWeightConverter();

        public static AngleConverter AngleConverter { get; } = new AngleConverter();

        public static ShortTimeConverter ShortTimeConverter { get; } = new ShortTimeConverter();

        /// <summary>
        /// The unit sign that the converter shows, for table headers.
        /// </summary>
        public static string UnitSymbol(UnitConverterBase converter) => converter.Sign;
    }
}
