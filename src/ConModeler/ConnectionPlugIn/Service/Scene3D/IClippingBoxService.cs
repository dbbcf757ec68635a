namespace ConModeler.ConnectionPlugIn.Service.Scene3D
{
	/// <summary>
	/// Clipping box service.
	/// </summary>
	public interface IClippingBoxService
	{
		/// <summary>
		/// Indicates that the clipping box is editing.
		/// </summary>
		bool IsInEditMode { get; set; }
	}

	/// <summary>
	/// View flags.
	/// </summary>
	public enum ViewFlag
	{
		/// <summary>
		/// Values are numbered from 0 in declared order. Inserting or reordering members shifts
		/// every later value wherever a flag is stored or compared as a number.
		/// </summary>
		StructuralMembers,
		ConnectionPoints,
		Nodes,
		StructureSupports,
		SMembers,
		LoadCase,
		Beams,
		Plates,
		ConnectionParts,
		Anchors,
		Loads,
		WeldedPart,
		Dimensions,
		Supports,
		LoadDiagram,
		BoltForces,
		Welds,
		WorkPlane,
		ConcreteBlock,
		InternalWelds,
		AddedBeams,
		Reinforcement,
		PlateResults,
		WeldResults,
		AnchorResults,
		OveralCheckResults,
		Member1DResults,
		InternalForces,
		Reactions,
		ImportedInternalForces,
		Sections,
		LongReinfResults,
		SurfaceResults,
		ClippingBox,
		SupportedAreas,
		PlateWeldClashes,
	}
}
