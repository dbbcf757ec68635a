/*
 * A document inside a project: its data, check results, file location parts, project info and
 * working directory.
 */
using Pelvilor.CalcController;

namespace Pelvilor.Common
{
    public interface IProjectItem
    {
        object Data { get; }

        ICheckResults Results { get; set; }

        string Dir { get; }

        string Ext { get; }

        string FileName { get; }

        ProjectInfo Info { get; }

        string Path { get; }
        string WorkingDir { get; }
    }
}
