using System;

namespace ConModeler.ConnectionPlugIn;

public enum TypeIdent
{
	/// <summary>
	/// Kept so numbering of the members after it stays the same.
	/// </summary>
	[Obsolete("Project settings used instead.")]
	cnCodeSetup,
	/// <summary>
	/// Members take implicit numbers by order, so inserting or reordering changes stored values.
	/// </summary>
	Material,
	cnCss,
	cnBeam,
	cnLoads,
	cnIForces,
	cnOpCommand,
	cnReportSetup,
	cnBoltAssembly,
	CombiSettingsDataConnection,
	cnHeader,
	cnConParameters,
	cnParamModelLinks,
	cnDissipativeItem,
	cnClippingBox,
	cnIForcesPercentage,
	cnCostEstimationResults,
	cnTemperature,
	cnPin,
	cnAppliedTemplate,
	// The editor's record kinds that no contract collection holds (external forces and load
	// effects, the calculation model, cross-section options).
	ExternalForces,
	LoadEffect,
	CalculationModel,
	CrossSectionOption
}
