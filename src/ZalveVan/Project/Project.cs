/*
 * Holds a project's descriptive metadata for data-contract serialization, while its folder, file
 * and name stay unserialized. The constructor derives the folder and project file from a parent
 * directory and name. Project items are created lazily and can be pruned of entries whose files
 * are gone.
 */
using Pelvilor.Common;
using System;
using System.IO;
using System.Runtime.Serialization;

namespace ZalveVan.Project
{
	[DataContract]
	public class Project : IProject
	{
		public const string ProjectExt = ".pfdproj";      

		/// <summary>
		/// Example: dir "C:\p", name "A" gives Dir "C:\p\A" and FileName "C:\p\A\A.pfdproj"; an
		/// empty dir leaves both null.
		/// </summary>
		public Project(string dir, string name)
		{
			Name = name;

			if (!string.IsNullOrEmpty(dir))
			{
				Dir = System.IO.Path.Combine(dir, name);

				FileName = System.IO.Path.Combine(Dir, System.IO.Path.ChangeExtension(name, ProjectExt));
			}
		}

		#region Properties
		[DataMember]
		public string Author
		{
			get;
			set;
		}

		[DataMember]
		public string BuildingSite
		{
			get;
			set;
		}

		[DataMember]
		public string CreatedBy
		{
			get;
			set;
		}

		[DataMember]
		public DateTime Date
		{
			get;
			set;
		}

		[DataMember]
		public string Description
		{
			get;
			set;
		}

		public string Dir
		{
			get;
			set;
		}
		
		public string FileName
		{
			get;
			set;
		}

		public string Name
		{
			get;
			set;
		}

		[DataMember]
		public string Number
		{
			get;
			set;
		}

		public string Path
		{
			get
			{
				return System.IO.Path.Combine(Dir, FileName);
			}
		}

		private ProjectItemsCollection ProjectItems { get; set; }
		#endregion

		#region Methods

		public ProjectItemsCollection GetProjectItems()
		{
			ProjectItems ??= new ProjectItemsCollection();

			return ProjectItems;
		}

		/// <summary>
		/// ProjectItems starts null until GetProjectItems runs; walking backwards keeps RemoveAt
		/// from shifting unvisited indices.
		/// </summary>
		public void RefreshProjectItems()
		{
			for (int i = ProjectItems.Count - 1; i >= 0; i--)
			{
				if (!File.Exists(ProjectItems[i].Path))
				{
					ProjectItems.RemoveAt(i);
				}
			}
		}
		#endregion
	}
}
