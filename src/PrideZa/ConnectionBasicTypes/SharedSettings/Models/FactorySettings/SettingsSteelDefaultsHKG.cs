namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Default steel settings for Hong Kong
	/// </summary>
	public static class SettingsSteelDefaultsHKG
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
		public const double DefaultPlateThicknessFilletWeldCost = 350.0;

		/// <summary>
		/// Butt weld cost
		/// </summary>
		public const double DefaultPlateThicknessButtWeldCost = 450.0;

		#endregion

		#region Bolt

		/// <summary>
		/// Bolt diameter cost
		/// </summary>
		public const double DefaultBoltDiameterCost = 45.0;
		#endregion
	}
}
