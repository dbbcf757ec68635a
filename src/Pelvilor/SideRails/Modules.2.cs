/*
 * Two module kinds, member and wall, passed when creating side-rails tab pages.
 */
namespace Pelvilor.SideRails
{
    public enum Modules
    {
        Member,
        Wall
    }
}
