/*
 * Keeps library materials, cross sections and bolt assemblies in three maps, each built over a
 * collection of the storage's current content, and exposes each map's container under its
 * interface type GUID. Loading reads a file stream, migrates older data versions, then feeds the
 * result into the maps. Saving goes through LibEntityStorage and rewrites a companion lock file
 * that a FileSystemWatcher observes; a write to that file raises RepositoryChanged. BeginImport
 * and EndImport bracket bulk changes across all three maps. Named instances, transactions, Clear,
 * RemoveContainer and CopyTo throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CI;
using CI.DataModel;
using CI.DataStorage;
using CI.StructModel;
using CI.StructModel.Libraries.CrossSection;
using CI.StructModel.Libraries.Material;
using CI.StructModel.Sync;
using SyneLin.MprlManager;
using SyneLin.MPRL;
using SyneLin.MprlClient;
using SyneLin.WsBaseCore;
using SyneLin.WsBasicTypes;
using PrideZa;
using PrideZa.Diagnostics;

namespace SyneLin.WsLibCssService.LibraryEntities
{
	public partial class WsLibEntityRepository : IWsLibEntityRepository, ILibEntityRepository, IContainerStorage, IDisposable
	{
		readonly IIdeaLogger ideaLogger = LogManager.CreateIdeaLogger(nameof(WsLibEntityRepository));
		/// <summary>
		/// Keyed by typeof(interface).GUID and filled by CreateContainerMap, so every GetContainer
		/// overload depends on it being built first.
		/// </summary>
		Dictionary<Guid, object> containersMap;
		MaterialsMap materials;
		CssMap cssMap;
		BoltAssemblyMap baMap;

		#region CONSTRUCTORS

		public WsLibEntityRepository(SyneLin.MPRL.IMprlManager mprlManager, CountryCode designCode)
		{
			IsImportMode = false;
			DesignCode = designCode;
			MprlManager = mprlManager;
			InitEmpty();
		}

		/// <summary>
		/// Builds each map over the matching collection of a fresh storage's current content, then
		/// feeds it the container of the same type from the given storage. MaterialFactory,
		/// CrossSectionFactory and StorageProvider are not set here, and no CollectionChanged
		/// handlers are attached.
		/// </summary>
		public WsLibEntityRepository(SyneLin.MPRL.IMprlManager mprlManager, CountryCode designCode, IContainerStorage storage)
		{
			IsImportMode = false;
			LibEntityStorage = new LibEntityStorage(this);
			DesignCode = designCode;
			MprlManager = mprlManager;

			ConversionTable = new MaterialContainerConversionTable();


			var containerNew = storage.GetContainer <IMaterial>();
			materials = new MaterialsMap(this, LibEntityStorage.CurrentContent.Materials, mprlManager);
			materials.SynchronizeChagesField(containerNew, true);

			var containerCssNew = storage.GetContainer<ICrossSection>();
			cssMap = new CssMap(this, LibEntityStorage.CurrentContent.CrossSections);
			cssMap.SynchronizeChagesField(containerCssNew, true);

			var containerBANew = storage.GetContainer<IBoltAssembly>();
			baMap = new BoltAssemblyMap(this, LibEntityStorage.CurrentContent.BoltAssemblies);
			baMap.SynchronizeChagesField(containerBANew, true);

			// Runs last because it reads each map's Container, which exists only once the maps are
			// built.
			CreateContainerMap();
		}

		#endregion CONSTRUCTORS

		public event System.EventHandler RepositoryChanged;

		private string LockFileName { get; set; }

		public IMaterialFactory MaterialFactory { get; set; }

		public ICssFactory CrossSectionFactory { get; set; }

		public IMaterialContainerConversionTable ConversionTable { get; set; }

		/// <summary>
		/// The null-conditional makes this return null if LibEntityStorage has not been set.
		/// </summary>
		public string Location
		{
			get
			{
				return LibEntityStorage?.GetCurrentFileName();
			}
		}

		public IDictionary<int, MaterialData> WsMaterials
		{
			get
			{
				return materials.Data;
			}
		}

		public IDictionary<int, CrossSectionData> WsCrossSections
		{
			get
			{			
				return cssMap.Data;
			}
		}

		public IDictionary<int, BoltAssemblyData> WsBoltAssemblies
		{
			get
			{
				return baMap.Data;
			}
		}

		private System.IO.FileSystemWatcher FileWatcher { get; set; }


		/// <summary>
		/// Data is read first, then the storage takes the file as its current one, and only then is
		/// the lock file watched.
		/// </summary>
		public void OpenFromFile(string fileName)
		{
			ideaLogger.Info("Opening library entities " + fileName + "...");
			ReadFromFile(fileName);
			LibEntityStorage.OpenCurrent(fileName);
			StartObserving(fileName);
		}

		/// <summary>
		/// Returns an empty string when the file does not exist, otherwise its last write time
		/// </summary>
		/// <param name="libEntityFileName"></param>
		/// <returns></returns>
		public static string GetLibEntityHash(string libEntityFileName)
		{
			if(!File.Exists(libEntityFileName))
			{
				return string.Empty;
			}

			DateTime lastWriteTime = new FileInfo(libEntityFileName).LastWriteTime;

			return lastWriteTime.ToString();
		}

		private void ReadFromFile(string fileName)
		{
			ideaLogger.Info("Reading data from " + fileName + "...");
			using (var fs = File.Open(fileName, FileMode.Open, FileAccess.Read))
			{
				ReadFromStream(fs);
			}
		}

		public void ExportToFile(string fileName)
		{
			ideaLogger.Info("Exporting Lib entities to " + fileName + "...");
			LibEntityStorage.ExportToFile(fileName);
		}

		/// <summary>
		/// Observing starts only when no file was current before; if a file was already open, the
		/// existing watcher and lock file name are kept.
		/// </summary>
		public void SaveAs(string fileName)
		{
			ideaLogger.Info("Saving Lib entities...");
			bool isNew = string.IsNullOrEmpty(LibEntityStorage.GetCurrentFileName());

			LibEntityStorage.SaveCurrentContent(fileName);

			if (isNew)
			{
				StartObserving(LibEntityStorage.GetCurrentFileName());
			}
		}

		/// <summary>
		/// Returns silently when there is no current file or the storage refuses to save.
		/// </summary>
		public void Save()
		{
			ideaLogger.Info("Saving ...");
			if (string.IsNullOrEmpty(LibEntityStorage.GetCurrentFileName()))
			{
				return;
			}

			if (!LibEntityStorage.CanSaveCurrentContent)
			{
				return;
			}

			try
			{
				// Events are switched off so this instance's own lock write does not raise
				// RepositoryChanged; the finally block switches them back on even if saving
				// throws.
				if (FileWatcher != null)
				{
					FileWatcher.EnableRaisingEvents = false;
				}

				LibEntityStorage.SaveCurrentContent();
				WriteToLock(LockFileName);
			}
			finally
			{
				if (FileWatcher != null)
				{
					FileWatcher.EnableRaisingEvents = true;
				}
			}
		}

		/// <summary>
		/// The modified flag is cleared last, so change notifications raised while the maps load do
		/// not leave the repository marked modified.
		/// </summary>
		public void ReadFromStream(Stream stream)
		{
			LibEntityRepositoryData persistentData = (LibEntityRepositoryData)FileRepository.ReadFromStream(stream);
			TryUpdateData(persistentData);
			UpdateStructModelEntities(persistentData);
			LibEntityStorage.SetModified(false);
		}

		/// <summary>
		/// Example: data with Version 0 runs MigrateDataToVersion1 and is then stamped 1; Version 1
		/// or higher is returned untouched.
		/// </summary>
		private static void TryUpdateData(LibEntityRepositoryData libraryData)
		{
			const int currentFileVersion = 1;

			int fileVersion = libraryData.Version;

			if (fileVersion >= currentFileVersion)
				return;

			// migrate from version 0 to current version
			if (fileVersion < 1)
				MigrateDataToVersion1(libraryData);

			libraryData.Version = currentFileVersion;
		}

		private static void MigrateDataToVersion1(LibEntityRepositoryData libraryData)
		{
			// fix search resolution of cross-sections
			foreach(var kvp in libraryData.CrossSections)
			{
				kvp.Value.FixZCrSearchResolution();
			}
		}

		public void UpdateStructModelEntities(LibEntityRepositoryData libraryData)
		{
			materials.OnLoadPersistentData(libraryData.Materials);

			cssMap.OnLoadPersistentData(libraryData.CrossSections);

			baMap.OnLoadPersistentData(libraryData.BoltAssemblies);
		}

		/// <summary>
		/// Each of the three container types is cloned from the source storage into this
		/// repository's container of the same type.
		/// </summary>
		public void Synchronize(IContainerStorage sourceContStorage)
		{
			UpdateContainer<IMaterial>(sourceContStorage);
			UpdateContainer<ICrossSection>(sourceContStorage);
			UpdateContainer<IBoltAssembly>(sourceContStorage);
		}

		private void UpdateContainer<T>(IContainerStorage sourceStorage) where T : class
		{
			IContainer sourceContainer = sourceStorage.GetContainer<T>() as IContainer;
			IContainer dbContainer = this.GetContainer<T>() as IContainer;
			// Changed-object data is ensured on the target container before the clone copies the
			// source into it.
			ContainerHelper.EnsureChangedObjectData(dbContainer);
			ContainerHelper.CloneContainer(dbContainer, sourceContainer);
		}

		/// <summary>
		/// An unknown GUID makes GetContainer throw KeyNotFoundException from the dictionary
		/// indexer.
		/// </summary>
		public void UpdateContainer(Guid containerType, IContainerStorage sourceStorage)
		{
			IContainer sourceContainer =sourceStorage.GetContainer(containerType);
			IContainer dbContainer = GetContainer(containerType);
			ContainerHelper.EnsureChangedObjectData(dbContainer);
			ContainerHelper.CloneContainer(dbContainer, sourceContainer);
		}

		/// <summary>
		/// LibEntityStorage must exist before the maps, because each map wraps a collection of its
		/// CurrentContent.
		/// </summary>
		private void InitEmpty()
		{
			StorageProvider = new ContainerStorageProvider(this);
			LibEntityStorage = new LibEntityStorage(this);
			MaterialFactory = new MaterialFactory(this, MprlManager);
			CrossSectionFactory = new CssFactory(this, MprlManager);
			ConversionTable = new MaterialContainerConversionTable();

			materials = new MaterialsMap(this, LibEntityStorage.CurrentContent.Materials, MprlManager);
			// Every collection change in a map marks the storage modified through NotifyMapChange.
			materials.CollectionChanged += NotifyMapChange;

			cssMap = new CssMap(this, LibEntityStorage.CurrentContent.CrossSections);
			cssMap.CollectionChanged += NotifyMapChange;

			baMap = new BoltAssemblyMap(this, LibEntityStorage.CurrentContent.BoltAssemblies);
			baMap.CollectionChanged += NotifyMapChange;

			CreateContainerMap();
		}

		private void CreateContainerMap()
		{
			containersMap = new Dictionary<Guid, object>();
			containersMap.Add(typeof(IMaterial).GUID, materials.Container);
			containersMap.Add(typeof(ICrossSection).GUID, cssMap.Container);
			containersMap.Add(typeof(IBoltAssembly).GUID, baMap.Container);
		}

		private void NotifyMapChange(object sender, NotifyCollectionChangedEventArgs e)
		{
			LibEntityStorage.SetModified(true);
		}

		/// <summary>
		/// Only Changed events are acted on, and any exception from the handlers is logged rather
		/// than rethrown, because this runs on the watcher's thread.
		/// </summary>
		private void NotifyFileChanged(object sender, FileSystemEventArgs arg)
		{
			try
			{
				if (arg.ChangeType == WatcherChangeTypes.Changed)
				{
					NotifyRepositoryChanged();
				}
			}
			catch (Exception ex)
			{
				ideaLogger.Error("Changing the file lib.xml to be observed failed.", ex);
			}
		}

		/// <summary>
		/// The lock on the storage object serializes concurrent reloads; Monitor.Exit runs only if
		/// the lock was actually taken.
		/// </summary>
		public void Reload()
		{
			ideaLogger.Info("Reloading Lib entities ...");
			ILibEntityStorage storage = LibEntityStorage;
			bool lockTaken = false;
			try
			{
				Monitor.Enter(storage, ref lockTaken);
				try
				{
					if (FileWatcher != null)
					{
						FileWatcher.EnableRaisingEvents = false;
					}
					
					// Containers are emptied before rereading so entities missing from the file do
					// not survive the reload.
					cssMap.Container.Clear();
					materials.Container.Clear();
					baMap.Container.Clear();

					ReadFromFile(LibEntityStorage.GetCurrentFileName());
				}
				finally
				{
					if (FileWatcher != null)
					{
						FileWatcher.EnableRaisingEvents = true;
					}
				}
				// Commit runs after the watcher is re-enabled but still inside the lock.
				Commit();
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(storage);
				}
			}
		}

		private void NotifyRepositoryChanged()
		{
			if (RepositoryChanged != null)
			{
				RepositoryChanged(this, new System.EventArgs());
			}
		}

		/// <summary>
		/// Example: "C:\Lib\data.xml" gives the lock name "C:\Lib\data.lib xml"; the watcher
		/// filters on that single file name in that directory.
		/// </summary>
		private void StartObserving(string fullFileName)
		{
			LockFileName = Path.ChangeExtension(fullFileName, "lib xml");
			string path = Path.GetDirectoryName(LockFileName);
			string fileName = Path.GetFileName(LockFileName);
			FileWatcher = new FileSystemWatcher();
			FileWatcher.Path = path;
			FileWatcher.Filter = fileName;
			FileWatcher.Changed += NotifyFileChanged;
			// The lock is written before EnableRaisingEvents is set, so this initial write is not
			// reported back to this instance.
			WriteToLock(LockFileName);
			FileWatcher.NotifyFilter = NotifyFilters.LastWrite;
			FileWatcher.EnableRaisingEvents = true;
		}

		/// <summary>
		/// FileMode.Create truncates any existing lock, and the machine name plus UTC time make
		/// each write differ, so any watcher on the same file sees a LastWrite change.
		/// </summary>
		internal static void WriteToLock(string lockFileName)
		{
			using (var fs = File.Open(lockFileName, FileMode.Create, FileAccess.Write))
			{
				var encoding = UTF8Encoding.UTF8;
				string hash = "WsLibCssservice from " + Environment.MachineName + " at " + DateTime.UtcNow.ToString();
				var data = encoding.GetBytes(hash);
				fs.Write(data, 0, data.Length);
				fs.Close();
			}
		}

		/// <summary>
		/// Gets or sets the storage provider.
		/// </summary>
		/// <value>
		/// The storage provider.
		/// </value>
		public IContainerStorageProvider StorageProvider { get; set; }


		public IDictionary<string,object> NamedInstanceMap
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		public bool NamedInstanceMapTryGetValue(string name,out object value)
		{
			throw new NotSupportedException();
		}

		public bool NamedInstanceMapContainsKey(string name)
		{
			throw new NotSupportedException();
		}

		public IDictionary<Guid, object> Containers
		{
			get
			{
				return containersMap;
			}
		}

		public CountryCode DesignCode { get; set; }
		public ILibEntityStorage LibEntityStorage { get; private set; }

		/// <summary>
		/// Returns the storage's current content itself, the same object whose collections the maps
		/// wrap.
		/// </summary>
		public LibEntityRepositoryData PersistentData
		{
			get
			{
				return LibEntityStorage.CurrentContent;
			}
		}

		public SyneLin.MPRL.IMprlManager MprlManager { get; set; }

		public bool IsImportMode { get; set; }

		public void Clear()
		{
			throw new NotSupportedException();
		}

		public void Commit()
		{
			ContainerStorageInterfaceHelper.Commit(this);
		}

		/// <summary>
		/// The cast yields null if the stored container does not implement IContainer of the
		/// requested type; an unregistered type throws KeyNotFoundException.
		/// </summary>
		public IContainer<ValueT> GetContainer<ValueT>() where ValueT : class
		{
			return containersMap[typeof(ValueT).GUID] as IContainer<ValueT>;
		}

		public IContainer GetContainer(Type containerType, bool create = false)
		{
			return containersMap[containerType.GUID] as IContainer;
		}

		public IContainer GetContainer(Guid containerType)
		{
			return containersMap[containerType] as IContainer;
		}

		public bool IsContainer<T>()
		{
			return containersMap.ContainsKey(typeof(T).GUID);
		}

		public bool RemoveContainer<T>()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// found can be true while foundContainer is null when the stored object is not an
		/// IContainer of ValueT.
		/// </summary>
		public bool TryGetContainer<ValueT>(out IContainer<ValueT> foundContainer) where ValueT : class
		{
			object cont;
			bool found = containersMap.TryGetValue(typeof(ValueT).GUID, out cont);
			foundContainer = cont as IContainer<ValueT>;
			return found;
		}


		#region IDisposable Support

		bool disposedValue = false;

		/// <summary>
		/// disposedValue makes repeated calls harmless; the watcher is detached and disposed only
		/// on an explicit Dispose.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
					if (FileWatcher != null)
					{
						FileWatcher.Changed -= NotifyFileChanged;
						FileWatcher.Created -= NotifyFileChanged;
						FileWatcher.Deleted -= NotifyFileChanged;
						FileWatcher.Dispose();
						FileWatcher = null;
					}
				}

				disposedValue = true;
			}
		}

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion IDisposable Support

		public void BeginTransaction(TransactionType trasactionType)
		{
			throw new NotSupportedException();
		}

		public void EndTransaction()
		{
			throw new NotSupportedException();
		}

		public void RollBackTransaction()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// A second call while already importing returns at once, so the maps are not told to begin
		/// twice.
		/// </summary>
		public void BeginImport()
		{
			if (IsImportMode)
				return;
			IsImportMode = true;
			materials.BeginImport();
			cssMap.BeginImport();
			baMap.BeginImport();
		}

		/// <summary>
		/// With toStructuralModel true the maps apply their imports and the storage is marked
		/// modified; with false RepositoryChanged is raised instead. Change fields are reset in
		/// both cases, and IsImportMode is cleared last.
		/// </summary>
		public void EndImport(bool toStructuralModel)
		{
			if (!IsImportMode)
				return;
			if (toStructuralModel)
			{
				materials.EndImport();
				cssMap.EndImport();
				baMap.EndImport();
				LibEntityStorage.SetModified(true);
			}
			materials.ResetChagesField();
			cssMap.ResetChagesField();
			baMap.ResetChagesField();
			if (!toStructuralModel)
				NotifyRepositoryChanged();
			IsImportMode = false;
		}

		public void CopyTo(Stream stream)
		{
			throw new NotSupportedException();
		}
	}
}
