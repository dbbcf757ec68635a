namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Default steel settings for CAN
	/// </summary>
	public static class SettingsSteelDefaultsCAN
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
		public const double DefaultPlateThicknessFilletWeldCost = 60.0;

		/// <summary>
		/// Butt weld cost
		/// </summary>
		public const double DefaultPlateThicknessButtWeldCost = 75.0;

		#endregion

		#region Bolt

		/// <summary>
		/// Bolt diameter cost
		/// </summary>
		public const double DefaultBoltDiameterCost = 7.0;
		#endregion
	}
}
