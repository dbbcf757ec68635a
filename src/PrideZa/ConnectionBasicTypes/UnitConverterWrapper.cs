using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Class UnitConverterWrapper.
	/// Implements the <see cref="IUnitConverterWrapper" />
	/// </summary>
	/// <seealso cref="IUnitConverterWrapper" />
	public class UnitConverterWrapper : IUnitConverterWrapper
    {
		/// <summary>
		/// Gets the force converter.
		/// </summary>
		/// <value>The force converter.</value>
		public IValueConverter ForceConverter => new CI.Common.UnitConverters.ForceConverter();

		/// <summary>
		/// Gets the stress converter.
		/// </summary>
		/// <value>The stress converter.</value>
		public IValueConverter StressConverter => new CI.Common.UnitConverters.StressConverter();

		/// <summary>
		/// Gets the length converter.
		/// </summary>
		/// <value>The length converter.</value>
		public IValueConverter LengthConverter => new CI.Common.UnitConverters.PLConverter();

		/// <summary>
		/// Gets the area converter.
		/// </summary>
		/// <value>The area converter.</value>
		public IValueConverter AreaConverter => new CI.Common.UnitConverters.PLLConverter();

		/// <summary>
		/// Gets the check value converter.
		/// </summary>
		/// <value>The check value converter.</value>
		public IValueConverter CheckValueConverter => new CI.Common.UnitConverters.CheckValueConverter();

		/// <summary>
		/// Gets the angle converter.
		/// </summary>
		/// <value>The angle converter.</value>
		public IValueConverter AngleConverter => new CI.Common.UnitConverters.AngleConverter();

		/// <summary>
		/// Gets the coeff converter.
		/// </summary>
		/// <value>The coeff converter.</value>
		public IValueConverter CoeffConverter => new CI.Common.UnitConverters.CoeffConverter();

		/// <summary>
		/// Gets the temperature converter.
		/// </summary>
		/// <value>The temperature scale converter.</value>
		public IValueConverter TemperatureConverter => new CI.Common.UnitConverters.TemperatureConverter();

		/// <summary>
		/// Gets the converter lll.
		/// </summary>
		/// <value>The converter lll.</value>
		public IValueConverter ConverterLLL => new CI.Common.UnitConverters.PLLLConverter();

		/// <summary>
		/// Gets the converter llll.
		/// </summary>
		/// <value>The converter llll.</value>
		public IValueConverter ConverterLLLL => new CI.Common.UnitConverters.PLLLLConverter();

		/// <summary>
		/// Gets the BendMomentConverter.
		/// </summary>
		/// <value>The bending moment converter.</value>
		public IValueConverter BendMomentConverter => new CI.Common.UnitConverters.BendMomentConverter();

		/// <summary>
		/// Gets the F_LConverter.
		/// </summary>
		/// <value>The force per length converter.</value>
		public IValueConverter F_LConverter => new CI.Common.UnitConverters.F_LConverter();

		public IValueConverter ThicknessConverter => new CI.Common.UnitConverters.PlateThicknessConverter();

		public IValueConverter GeometryLengthConverter => new CI.Common.UnitConverters.GLConverter();

		public IValueConverter MassToVolumeConverter => new CI.Common.UnitConverters.MassToVolumeConverter();

		public IValueConverter ShortTimeConverter => new CI.Common.UnitConverters.ShortTimeConverter();
	}
}
