using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Pelvilor.Common
{
	/// <summary>
	/// Within one application a number of recent files is saved
	/// to this class. The information includes the project type and the project
	/// name. The number of files is given in project settings
	/// </summary>
	[Serializable]
	public class RecentFiles
	{
		/**Version of the recent file*/
		public const int CurrentVersion = 1;

		public RecentFiles()
		{
			// New instances always carry the current format version.
			Version = CurrentVersion;
			this.Files = new List<RecentFileRecord>();
		}

		/** Version of the used application */
		public int Version { get; set; }

		/**Recent files*/
		public List<RecentFileRecord> Files { get; set; }

		/**First line in recent files file */
		private const string InitialString = "RecentFiles";

		/// <summary>
		/// Writes recent files information to stream
		/// </summary>
		/// <param name="stream"></param>
		public void Write(Stream stream)
		{
			// The writer is flushed but not disposed, so the caller's stream stays open.
			StreamWriter sw = new StreamWriter(stream);
			//after first line write information
			sw.WriteLine(InitialString);
			// Text format: marker line, version, count, then a type line and a name line for each
			// record.
			sw.WriteLine(CurrentVersion.ToString());
			sw.WriteLine(this.Files.Count.ToString());
			foreach (var recentFile in Files)
			{
				// A null type is written as an empty line so the line pairs stay aligned.
				sw.WriteLine(string.IsNullOrEmpty(recentFile.Type) ? string.Empty : recentFile.Type);
				sw.WriteLine(recentFile.FileName);
			}
			sw.Flush();
		}

		/// <summary>
		/// Reads file - recent files information from a file
		/// </summary>
		/// <param name="stream"></param>
		public void Read(Stream stream)
		{
			StreamReader sr = new StreamReader(stream);
			//read file fisrt
			if (sr.ReadLine().Equals(InitialString) == false)
				throw new ArgumentException();
			//save project archieve version
			int archieveVersion = int.Parse(sr.ReadLine());
			if (archieveVersion != CurrentVersion)
				throw new ArgumentException();
			int count = int.Parse(sr.ReadLine());

			// A zero or negative count gives an empty list instead of an error.
			if (count <= 0)
			{
				this.Files = new List<RecentFileRecord>();
				return;
			}
			this.Files = new List<RecentFileRecord>(count);
			for (int f = 0; f < count; f++)
			{
				// At end of stream ReadLine returns null, so a short file gives records with null
				// fields.
				string type = sr.ReadLine();
				string name = sr.ReadLine();
					this.Files.Add(new RecentFileRecord
					{
						FileName = name,
						Type = type
					});
			}

		}
	}
}
