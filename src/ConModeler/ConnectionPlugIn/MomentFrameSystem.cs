/*
 * Moment frame system kinds; Invalid is zero, so it is the default value.
 */
namespace ConModeler.ConnectionPlugIn;

public enum MomentFrameSystem
{
    Invalid,
    Intermediate,
    Special
}
