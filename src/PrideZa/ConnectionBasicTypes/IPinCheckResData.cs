using PrideZa.ConnectionBasicTypes;
using System.Collections.Generic;

namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Common results data interface for pin calculator class
	/// </summary>
	public interface IPinCheckResData : IFastenerCheckResData
	{
		/// <summary>
		/// Gets or sets name of pin assembly  
		/// </summary>
		public string PinAssemblyName { get; set; }

		/// <summary>
		/// Gets or sets shear resistance of pin 
		/// </summary>
		public double PinShearResistance { get; set; }

		/// <summary>
		/// Gets or sets bearing resitance of pin 
		/// </summary>
		public double PinBearingResistance { get; set; }

		/// <summary>
		/// Gets or sets value of bearing resistance according to replaceable pin
		/// </summary>
		public double PinReplaceableBearingResistance { get; set; }

		/// <summary>
		/// Gets or sets bending resistance of pin 
		/// </summary>
		public double PinBendingResistance { get; set; }

		/// <summary>
		/// Gets or sets value of bending resistance according to replaceable pin
		/// </summary>
		public double PinReplaceableBendingResistance { get; set; }

		/// <summary>
		/// Gets or sets combined shear and bending resistance of pin
		/// </summary>
		public double PinCombinedShearAndBendingResistance { get; set; }

		/// <summary>
		/// Gets or sets value of bearing stress
		/// </summary>
		public double ContactBearingStress { get; set; }

		/// <summary>
		/// Gets or sets value of bearing resistance
		/// </summary>
		public double ContactBearingResistance { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin shear
		/// </summary>
		public double UnityCheckPinShear { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin bearing
		/// </summary>
		public double UnityCheckPinBearing { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin replaceable bearing
		/// </summary>
		public double UnityCheckPinReplaceableBearing { get; set; }

		/// <summary>
		/// Gets or sets decisive value of unitycheck for pin bearing
		/// </summary>
		public double UnityCheckPinBearingDecisive { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin bending
		/// </summary>
		public double UnityCheckPinBending { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin replaceable bending
		/// </summary>
		public double UnityCheckPinReplaceableBending { get; set; }

		/// <summary>
		/// Gets or sets decisive value of unitycheck for pin bending
		/// </summary>
		public double UnityCheckPinBendingDecisive { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for combined shear and bending
		/// </summary>
		public double UnityCheckPinCombinedShearAndBending { get; set; }

		/// <summary>
		/// Gets or sets value of unitycheck for pin replaceable bearing
		/// </summary>
		public double UnityCheckPinReplaceableContactBearing { get; set; }

		/// <summary>
		/// Gets or sets the maximum unity check for pin shear 
		/// </summary>
		public double MaxUnityCheckShear { get; set; }

		/// <summary>
		/// Gets or sets the value if pin is replaceable
		/// </summary>
		public bool IsPinReplaceable { get; set; }

		/// <summary>
		/// Gets or sets pin force for each section of pin plate element in each load case for diagram creation 
		/// </summary>
		public System.Collections.Generic.IDictionary<int, float[][]> PinAllElementsAllSectionsForcesForDiagram { get; set; }

		/// <summary>
		/// Gets or sets list of pin forces for calculation of each shear plane 
		/// </summary>
		public System.Collections.Generic.IList<double> PinShearForces { get; set; }

		/// <summary>
		/// Gets or sets list of pin forces for calculation of each bearing plane 
		/// </summary>
		public System.Collections.Generic.IList<double> PinBearingForces { get; set; }

		/// <summary>
		/// Gets or sets pin bearing forces by plate id 
		/// </summary>
		public System.Collections.Generic.IDictionary<int, double> PinBearingForcesByPlateID { get; set; }

		/// <summary>
		/// Gets or sets list of pin forces for calculation of each bending plane 
		/// </summary>
		public System.Collections.Generic.IList<double> PinBendingForces { get; set; }

		/// <summary>
		/// Gets or sets pin shear force
		/// </summary>
		public double PinShearForce { get; set; }

		/// <summary>
		/// Gets or sets pin bearing force
		/// </summary>
		public double PinBearingForceForBearing { get; set; }

		/// <summary>
		/// Gets or sets pin bending force
		/// </summary>
		public double PinBendingForce { get; set; }

		/// <summary>
		/// Gets or sets detailing status of pin 
		/// </summary>
		public bool IsDetailingStatusOK { get; set; }

		/// <summary>
		/// Gets or sets detailing status of pin for report (if one detailing check fails it is false)
		/// </summary>
		public bool IsDetailingStatusForReportOK { get; set; }
	}
}
