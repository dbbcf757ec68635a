using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: the licensing assembly.
    /// </summary>
    internal static class InstanceHolder463
    {
        internal static Assembly cfad98320704b7eec5ca9fff27fd09667() => Assembly.GetExecutingAssembly();
    }
}
