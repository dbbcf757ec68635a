namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Default steel settings for Australia
	/// </summary>
	public static class SettingsSteelDefaultsAUS
	{
		#region Material

		/// <summary>
		/// Steel grade unit cost
		/// </summary>
		public const double DefaultSteelGradeUnitCost = 3.0;

		#endregion

		#region Weld

		/// <summary>
		/// Fillet weld cost
		/// </summary>
		public const double DefaultPlateThicknessFilletWeldCost = 65.0;

		/// <summary>
		/// Butt weld cost
		/// </summary>
		public const double DefaultPlateThicknessButtWeldCost = 80.0;

		#endregion

		#region Bolt

		/// <summary>
		/// Bolt diameter cost
		/// </summary>
		public const double DefaultBoltDiameterCost = 8.0;
		#endregion

	}
}
