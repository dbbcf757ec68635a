using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Common results data interface for preloaded bolt calculation classes
	/// </summary>
	public interface IPreloadedBoltCheckResData : IFastenerCheckResData
	{
		/// <summary>
		/// Gets or sets bolt tension resistance 
		/// </summary>
		public double BoltTensionResistance { get; set; }

		/// <summary>
		/// Gets or sets bolt punching resistance 
		/// </summary>
		public double BoltPunchingResistance { get; set; }

		/// <summary>
		/// Gets or sets bolt shear resistance 
		/// </summary>
		public double BoltShearResistance { get; set; }

		/// <summary>
		/// Gets or sets unity check for tension 
		/// </summary>
		public double UnityCheckTension { get; set; }

		/// <summary>
		/// Gets or sets unity check for shear 
		/// </summary>
		public double UnityCheckShear { get; set; }

		/// <summary>
		/// Gets or sets tensile force of bolt 
		/// </summary>
		public double BoltTensionForce { get; set; }

		/// <summary>
		/// Gets or sets name of bolt assembly  
		/// </summary>
		public string BoltAssemblyName { get; set; }

		/// <summary>
		/// Gets or sets detailing status of bolt 
		/// </summary>
		public bool IsDetailingStatusOK { get; set; }

		/// <summary>
		/// Gets or sets detailing status of bolt for report (if one detailing check fails it is false)
		/// </summary>
		public bool IsDetailingStatusForReportOK { get; set; }

        /// <summary>
        /// Gets or sets list of bolt forces
        /// </summary>
        public System.Collections.Generic.IList<double> BoltShearForces { get; set; }

        /// <summary>
        /// Gets or sets bolt shear force
        /// </summary>
        public double BoltShearForce { get; set; }

        /// <summary>
        /// Gets or sets number of shear planes
        /// </summary>
        public int NumberOfShearPlanes { get; set; }

        /// <summary>
        /// Gets or sets interaction tension shear
        /// </summary>
        public double InteractionTensionShear { get; set; }

		/// <summary>
		/// Gets or sets slip resistance coefficient
		/// </summary>
		public double SlipResistanceCoeff { get; set; }
	}
}
