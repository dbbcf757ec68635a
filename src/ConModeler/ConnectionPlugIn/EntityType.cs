/*
 * Kinds of connection entity; None is zero, so it is the default value.
 */
namespace ConModeler.ConnectionPlugIn;

public enum EntityType
{
	None,
	Plate,
	BoltAssembly,
	Weld,
	ConcreteBlock,
	Support,
	Force,
	ConnectedBeam,
	WorkPlane,
	FatigueWeld,
	FatigueSections,
	SupportedArea,
	Pin
}
