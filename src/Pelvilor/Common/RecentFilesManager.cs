using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Pelvilor.Common
{

	/// <summary>
	/// Manager for product-wide recent files.
	/// </summary>
	public sealed class RecentFilesManager : IRecentFilesManager
	{
		/** Name of the recent files mutex - globally in OS*/
		private const string MutexName = "RecentFiles-F487398E";

		/** Name of the file with recent files within one local application data folder */
		private const string RecentFileName = "RecentFiles.txt";

		/** Folder for recent file */
		private string dir; ///with recent file

		/** File with recent files */
		private string recentFilesFileName;

		/** Recent files are saved in this class */
		private RecentFiles myRecentFiles;

		/** Xml serializer for recent files */
		private XmlSerializer xmlSerializer;

		/** File watcher - recent files file is watched */
		FileSystemWatcher fileWatcher;

		/** Maximum number of the recent files */
		private const int MaxRecentFilesCount = 10;

		/// <summary>
		/// Named OS-wide mutex, so every running copy serializes its reads and writes of the shared
		/// file.
		/// </summary>
		Mutex mutex;

		TimeSpan timeLimit = TimeSpan.FromSeconds(30);

		/// <summary>
		/// Constructor - reads current version of the file 
		/// </summary>
		public RecentFilesManager()
		{
			// The recent files file sits in the local application data folder.
			dir = PathHelper.GetLocalAppDataFolderDir();
			recentFilesFileName = Path.Combine(dir, RecentFileName);
			xmlSerializer = new XmlSerializer(typeof(RecentFiles));
			myRecentFiles = new RecentFiles();
			mutex = new Mutex(false, MutexName);
			//read fron file
			bool mutexWaited = false;
			try
			{
				//try to continue only when mutex was entered
				mutexWaited = mutex.WaitOne(timeLimit);
				// If the mutex is not taken within 30 seconds, the list stays empty and the file
				// is left alone.
				if (!mutexWaited)
				{
					return;
				}
				if (!File.Exists(recentFilesFileName))
				{
					if (!Directory.Exists(Path.GetDirectoryName(recentFilesFileName)))
					{
						Directory.CreateDirectory(Path.GetDirectoryName(recentFilesFileName));
					}

					// A missing file is created at once, holding the empty list.
					CreateNewRecentFilesFile();
				}
				else
				{
					try
					{
						using (FileStream fs = new FileStream(recentFilesFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
						{
							myRecentFiles.Read(fs);
						}
					}
					catch
					{
						// An unreadable or wrong-version file is overwritten with the list as it
						// currently stands.
						CreateNewRecentFilesFile();
					}
				}



			}
			catch
			{
				// ignored
			}
			finally
			{
				// The mutex is released only when it was taken; releasing one not owned throws.
				if (mutexWaited)
				{
					mutex.ReleaseMutex();
				}
			}

			//watch recent files in local appdata folder
			fileWatcher = new FileSystemWatcher(dir);
			fileWatcher.Filter = RecentFileName;
			fileWatcher.Changed += NotifyRecentFilesChange;
			fileWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// Event occurs when recent file file has changed
		/// </summary>
		public event EventHandler OnRecentFilesChanged;


		/// <summary>
		/// Get or set all recent files for the product
		/// </summary>
		public IEnumerable<RecentFileRecord> MyRecentFiles
		{
			get { return this.myRecentFiles.Files; }
		}

		/// <summary>
		/// Maximum number of the recent files
		/// </summary>
		public int MaxRecentFileCount
		{
			get { return MaxRecentFilesCount; }
		}

		/// <summary>
		/// Add recent file - put it on the top
		/// </summary>
		/// <param name="fileName"></param>
		/// <param name="type">type of record. For example with view "SST" for timber program</param>
		public void AddRecord(string fileName, string type)
		{
			// Matching is case-sensitive and ordinal, so paths that differ only in case are stored
			// as separate records.
			var file = this.myRecentFiles.Files.FirstOrDefault(rf => rf.FileName != null && rf.FileName.Equals(fileName));
			int index = 0;
			if (file != null)
			{
				index = this.myRecentFiles.Files.IndexOf(file);
				//file is on the first position - no change
				if (index == 0)
					return;
			}

			//is in a list - but not on first place
			if (index > 0)
				this.myRecentFiles.Files.RemoveAt(index);

			//add to list
			this.myRecentFiles.Files.Insert(0, new RecentFileRecord
			{
				FileName = fileName,
				Type = type
			});

			//list trimming 
			if (this.myRecentFiles.Files.Count > MaxRecentFilesCount)
			{
				this.myRecentFiles.Files.RemoveAt(MaxRecentFilesCount);
			}

			//write file in different thread - avoid waiting
			WriteRecentFiles();
		}

		/// <summary>
		/// Remove item from the recnt file list(e.g. file does not exist in disc)
		/// </summary>
		public void RemoveRecord(RecentFileRecord rfr)
		{
			if (this.myRecentFiles.Files.Remove(rfr))
			{
				//write file in different thread - avoid waiting
				WriteRecentFiles();
			}
		}

		/// <summary>
		/// Saves the list of the recent files in different thread
		/// </summary>
		private void WriteRecentFiles()
		{
			// Runs on a pool thread; an exception there, including an unreached file, is not seen
			// by the caller.
			Task.Factory.StartNew(() =>
			{
				bool mutexWaited = false;
				try
				{
					//try to continue only when mutex was entered
					mutexWaited = mutex.WaitOne(timeLimit);
					if (!mutexWaited)
					{
						return;
					}

					// FileMode.Open does not truncate, so a shorter list leaves old bytes after
					// the new text; Read relies on the count line and ignores them.
					using (FileStream fs = new FileStream(recentFilesFileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite))
					{
						myRecentFiles.Write(fs);
					}
				}
				finally
				{
					if (mutexWaited)
					{
						mutex.ReleaseMutex();
					}
				}
			});
		}

		/// <summary>
		/// Called when file recent file has been changed by some application
		/// </summary>
		private void NotifyRecentFilesChange(object source, FileSystemEventArgs e)
		{
			// Runs on the watcher thread without taking the mutex, and replaces the list the UI
			// may be reading; handlers are also called on that thread.
			try
			{
				using (FileStream fs = new FileStream(recentFilesFileName, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					//read all recent files
					myRecentFiles.Read(fs);
				}
			}
			catch
			{
				// The file is locked or not complete yet; a later change event reads it again.
				return;
			}

			//send event recent files has changed
			if (this.OnRecentFilesChanged != null)
			{
				// Raised with null event args.
				OnRecentFilesChanged(this, null);
			}
		}

		/// <summary>
		/// Create new recent files file
		/// </summary>
		private void CreateNewRecentFilesFile()
		{
			//create new recent file within local appdata folder
			using (FileStream fs = new FileStream(recentFilesFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
			{
				fs.Position = 0;
				myRecentFiles.Write(fs);
			}
		}

		/// <summary>
		/// Singleton
		/// </summary>
		private static Lazy<RecentFilesManager> lazyInstance = new Lazy<RecentFilesManager>(() => { return new RecentFilesManager(); });
	}

}
