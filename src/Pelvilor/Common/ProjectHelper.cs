/*
 * Deletes a project item's working directory and everything under it, if it exists.
 */
using System.IO;

namespace Pelvilor.Common
{
    public static class ProjectHelper
    {
        public static void DeleteWorkingDir(this IProjectItem item)
        {
            if (Directory.Exists(item.WorkingDir))
                Directory.Delete(item.WorkingDir, true);
        }
    }
}
