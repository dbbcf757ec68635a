namespace PrideZa.ConnectionBasicTypes.SharedSettings.Models.FactorySettings
{
	/// <summary>
	/// Definition of default section properties
	/// </summary>
	public static class SettingsSteelDefaults
	{
		#region  CHS

		/// <summary>
		/// Circle
		/// </summary>
		public const int DivisionOfSurfaceOfBiggestCircularHollowMember = 64;

		#endregion

		#region RHS 

		/// <summary>
		/// Arc
		/// </summary>
		public const int DivisionOfArcOfRectangularHollowMember = 3;

		#endregion

		#region Members

		/// <summary>
		/// Member length ratio
		/// </summary>
		public const double DefaultMemberLengthRatio = 2.0;

		/// <summary>
		/// Standard member
		/// </summary>
		public const double DefaultLengthOfStandardMember = 1.25;

		/// <summary>
		/// With hollow section
		/// </summary>
		public const double DefaultLengthOfMemberWithHollowSection =  1.25;

		#endregion

		/// <summary>
		/// Plate weld free edges
		/// </summary>
		public const bool PlateAndWeldClashCheck = true;

		#region Nonlinearity

		/// <summary>
		/// Hollow sections
		/// </summary>
		public const bool GeometricalNonlinearityForHollowSections = true;

		/// <summary>
		/// Geometrical nonlinearity
		/// </summary>
		public const bool GeometricalNonlinearity = false;

		#endregion
	}
}
