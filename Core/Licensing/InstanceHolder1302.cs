using System.IO;
using System.Reflection;

namespace Licensing
{
    /// <summary>
    /// Call proxy: Assembly.LoadFrom of a file of the folder.
    /// </summary>
    internal static class InstanceHolder1302
    {
        internal static Assembly cfad98320704b7eec5ca9fff27fd09667(string directory, string name, string extension) => Assembly.LoadFrom(Path.Combine(directory, name + extension));
    }
}
