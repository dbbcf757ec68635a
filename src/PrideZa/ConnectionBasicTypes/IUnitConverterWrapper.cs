using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
    /// <summary>
    /// Interface for UnitConverterWrapper
    /// </summary>
    public interface IUnitConverterWrapper
    {
		/// <summary>
		/// Convert angle
		/// </summary>
        public IValueConverter AngleConverter { get; }

		/// <summary>
		/// Convert area
		/// </summary>
        public IValueConverter AreaConverter { get; }

		/// <summary>
		/// Convert coeff
		/// </summary>
        public IValueConverter CoeffConverter { get; }

		/// <summary>
		/// Convert forces
		/// </summary>
        public IValueConverter ForceConverter { get; }

		/// <summary>
		/// Convert check values
		/// </summary>
        public IValueConverter CheckValueConverter { get; }

		/// <summary>
		/// Convert thickness
		/// </summary>
        public IValueConverter ThicknessConverter { get; }

		/// <summary>
		/// Convert length
		/// </summary>
        public IValueConverter LengthConverter { get; }

		/// <summary>
		/// Convert stress
		/// </summary>
        public IValueConverter StressConverter { get; }

		/// <summary>
		/// Convert 3L: length^3
		/// </summary>
        public IValueConverter ConverterLLL { get; }

		/// <summary>
		/// Convert 4L: length^4
		/// </summary>
        public IValueConverter ConverterLLLL { get; }

		/// <summary>
		/// Convert bend moment
		/// </summary>
        public IValueConverter BendMomentConverter { get; }

		/// <summary>
		/// Convert F / L (force / length)
		/// </summary>
        public IValueConverter F_LConverter { get; }

		/// <summary>
		/// Convert temperature
		/// </summary>
        public IValueConverter TemperatureConverter { get; }

		/// <summary>
		/// Convert geometry length
		/// </summary>
        public IValueConverter GeometryLengthConverter { get; }

		/// <summary>
		/// Convert mass to volume
		/// </summary>
        public IValueConverter MassToVolumeConverter { get; }

		/// <summary>
		/// Convert short time
		/// </summary>
        public IValueConverter ShortTimeConverter { get; }

	}
}
