/*
 * Project metadata with editable descriptive fields and read-only location values (Dir, FileName,
 * Path); its items come from GetProjectItems, with RefreshProjectItems as a separate call.
 */
using System;

namespace Pelvilor.Common
{
    public interface IProject
    {
        string Author { get; set; }
        string BuildingSite { get; set; }
        DateTime Date { get; set; }
        string Description { get; set; }
        string Dir { get; }
        string FileName { get; }
        string Name { get; set; }
        string CreatedBy { get; set; } // user name
        string Number { get; set; }
        string Path { get; }

        ProjectItemsCollection GetProjectItems();

        void RefreshProjectItems();
    }
}
