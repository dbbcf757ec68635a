/*
 * Abstract base for project items. It holds a path with derived Dir, Ext and FileName, plus data,
 * info, results and a temporary working directory for each instance. Subclasses supply the data
 * type, calculation settings and extension, and OnDeserialized and OnResetMetSetData default to
 * doing nothing. The extensions fall back on application settings for user info and on the project
 * controller for project info. They also write a module model to a fixed file name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CommonServiceLocator;
using Pelvilor.CalcController;

namespace Pelvilor.Common
{
    public abstract class ProjectItemBase : IProjectItem
    {
        /// <summary>
        /// A new GUID for each instance gives each item its own temporary folder.
        /// </summary>
        private readonly Guid _uuid = Guid.NewGuid();

        protected ProjectItemBase() { }

        public object Data { get; set; }
        /// <summary>
        /// GetDirectoryName, GetExtension and GetFileName return null when Path is null.
        /// </summary>
        public string Dir { get { return System.IO.Path.GetDirectoryName(Path); } }
        public string Ext { get { return System.IO.Path.GetExtension(Path); } }
        public string FileName { get { return System.IO.Path.GetFileName(Path); } }
        public ProjectInfo Info { get; set; }
        public string Path { get; set; }

        public ICheckResults Results { get; set; }
        public String WorkingDir
        {
            get
            {
                // Resolves to e.g. TEMP\ZalveVan\<guid>. The folder is created on any read where
                // it is missing, so even DeleteWorkingDir's Exists check re-creates it before
                // deleting it.
                string folderPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ZalveVan", _uuid.ToString());

                if (!Directory.Exists(folderPath))
                    Directory.CreateDirectory(folderPath);

                return folderPath;
            }
        }

        public abstract Type GetDataType();
        public virtual void OnDeserialized() {}
        public virtual IList<string> OnResetMetSetData()
        {
            return null;
        }
        public abstract object CalculationSettings();
        public abstract object CalculationSettingsDefault();
        public abstract string GetExtension();

        
    }

    public static class ProjectItemExtensions
    {
        public static IUserInfo GetUserInfo(this IProjectItem pi)
        {
            // A null item, info or user info falls back to the user info held in application
            // settings from the service locator.
            var result = pi?.Info?.UserInfo;
            if (result == null)
            {
                result = ServiceLocator.Current.GetInstance<IApplicationSettings>().UserInfo;
            }
            return result;
        }

        public static IProject GetProjectInfo(this IProjectItem pi, IProjectController projectController)
        {
            var result = pi?.Info?.Project;
            if (result == null)
            {
                // A project stored with the item wins; otherwise the controller's current project
                // is used.
                return projectController.Project;
            }
            return result;
        }

        /// <summary>
        /// Writes the module's model into dir as an item's data file, outside any project.
        /// </summary>
        public static void Save<T>(IModuleViewModel<T> vm, string dir)
        {
            // Always writes the file "project-item.data" in dir, serializing the model as type T.
            DataSerializer.WriteXML(System.IO.Path.Combine(dir, "project-item.data"), vm.GetModel(), typeof(T));
        }
    }
}
