namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Default steel settings for India
	/// </summary>
	public static class SettingsSteelDefaultsIND
	{
		#region Material

		/// <summary>
		/// Steel grade unit cost
		/// </summary>
		public const double DefaultSteelGradeUnitCost = 170.0;

		#endregion

		#region Weld

		/// <summary>
		/// Fillet weld cost
		/// </summary>
		public const double DefaultPlateThicknessFilletWeldCost = 3400.0;

		/// <summary>
		/// Butt weld cost
		/// </summary>
		public const double DefaultPlateThicknessButtWeldCost = 4200.0;

		#endregion

		#region Bolt

		/// <summary>
		/// Bolt diameter cost
		/// </summary>
		public const double DefaultBoltDiameterCost = 420.0;
		#endregion
	}
}
