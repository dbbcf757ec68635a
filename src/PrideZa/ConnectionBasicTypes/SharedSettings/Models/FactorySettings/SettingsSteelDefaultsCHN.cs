namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Default steel settings for China
	/// </summary>
	public static class SettingsSteelDefaultsCHN
	{
		#region Material

		/// <summary>
		/// Steel grade unit cost
		/// </summary>
		public const double DefaultSteelGradeUnitCost = 15.0;

		#endregion

		#region Weld

		/// <summary>
		/// Fillet weld cost
		/// </summary>
		public const double DefaultPlateThicknessFilletWeldCost = 300.0;

		/// <summary>
		/// Butt weld cost
		/// </summary>
		public const double DefaultPlateThicknessButtWeldCost = 400.0;

		#endregion

		#region Bolt

		/// <summary>
		/// Bolt diameter cost
		/// </summary>
		public const double DefaultBoltDiameterCost = 40.0;
		#endregion
	}
}
