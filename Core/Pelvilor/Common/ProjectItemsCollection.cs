using System.Collections.Generic;

namespace Pelvilor.Common
{
    /// <summary>
    /// The items of an open project, one for each item file in the project folder.
    /// </summary>
    public class ProjectItemsCollection : List<IProjectItem>
    {
    }
}
