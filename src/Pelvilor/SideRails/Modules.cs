/*
 * Names the two side rails modules, Member and Wall, used for choosing views and reports.
 */
namespace Pelvilor.SideRails
{
    public enum Modules
    {
        Member,
        Wall
    }
}
