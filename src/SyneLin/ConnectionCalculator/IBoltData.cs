namespace SyneLin.ConnectionCalculator
{
	/// <summary>
	/// Bolt data which are common for all characteristics.
	/// </summary>
	public interface IBoltData
	{
		/// <summary>
		/// Using for check area in plane.
		/// </summary>
		double GrossArea { get; set; }

		/// <summary>
		/// Using in tension check
		/// </summary>
		double TensionArea { get; set; }

		bool CrossThread { get; set; }

		string GradeName { get; set; }

		string BoltAssemblyName { get; set; }

		double Fub { get; set; }

		double Diameter { get; set; }

		double HeadDiameter { get; set; }

		/// <summary>
		/// Is it an anchor bolt
		/// </summary>
		bool IsAnchor { get; set; }

		double Fnt { get; set; }

		double Fnv { get; set; }

		/// <summary>
		/// resistance in tension
		/// </summary>
		double Fntt { get; set; }

		double Tb { get; set; }

		double Betap { get; set; }

        double DecreaseFtrd { get; set; }

        /// <summary>
        /// Flag selecting the design method the checks use.
        /// </summary>
        bool Asd { get; set; }

        double BoltTensionResistanceCombined { get; set; }

        /// <summary>
        /// Read-only in this contract, so implementations supply the value and callers cannot
        /// assign it.
        /// </summary>
        double K2 { get; }

        /// <summary>
        /// A method rather than a stored property, so each implementation decides how the shear
        /// area is derived.
        /// </summary>
        double GetShearArea();

        int FastenersCount { get; set; }

    }
}
