using ConModeler.ConnectionPlugIn;
using SyneLin.MPRL;
using PrideZa.ConnectionChecks.ConnectionPlugIn.Service;
using PrideZa.Plugin;
using PrideZa.Public;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using CI.Common.Tools;

namespace PrideZa.ConnectionChecks.Service
{
	/// <summary>
	/// Class ConnectionCheckService. Opens a connection project and runs the CBFEM analysis of its connections.
	/// </summary>
	/// <seealso cref="System.IDisposable" />
	public class ConnectionCheckService: IDisposable
    {
		/// <summary>
		/// The connections in project.
		/// </summary>
		private Dictionary<int, IConnectionInProject> connectionsInProject;

		/// <summary>
		/// Gets or sets the MPRL manager.
		/// </summary>
		/// <value>The MPRL.</value>
		private static IMprlManager Mprl { get; set; }

		/// <summary>
		/// Gets or sets the logger.
		/// </summary>
		/// <value>The logger.</value>
		private IPluginLogger Logger { get; set; }

		/// <summary>
		/// Gets the project content.
		/// </summary>
		/// <value>The project content.</value>
		public IProjectContent ProjectContent { get; private set; }

		/// <summary>
		/// Gets the temporary dir.
		/// </summary>
		/// <value>The temporary dir.</value>
		public string TempDir { get; private set; }

		/// <summary>
		/// Gets or sets the connections in project.
		/// </summary>
		/// <value>The connections in project.</value>
		public Dictionary<int, IConnectionInProject> ConnectionsInProject { get => connectionsInProject; set => connectionsInProject = value; }
		
		/// <summary>
		/// Stays null until OpenFile or OpenFromProjectContent runs. GetConnection dereferences it,
		/// so asking for a connection before opening a project throws.
		/// </summary>
		public IConnectionProject ConnectionProject { get; private set; } = null;

		/// <summary>
		/// Initializes a new instance of the <see cref="ConnectionCheckService"/> class.
		/// </summary>
		/// <param name="logger">The logger.</param>
		public ConnectionCheckService(IPluginLogger logger)
		{
			Logger = logger;
			ConnectionsInProject = new Dictionary<int, IConnectionInProject>();
		}

		/// <summary>
		/// Initializes static members of the <see cref="ConnectionCheckService"/> class.
		/// </summary>
		public static void Initialize()
		{
			// Mprl is static and shared by every service instance. Only the first call builds it;
			// later calls leave it alone. Call this before OpenFile, because every
			// ConnectionProject is created with this manager.
			if (Mprl == null)
			{
				// The database is resolved next to the executing assembly, not the working
				// directory, so MprlData.db has to ship beside this DLL.
				string mrpf = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "MprlData.db");
				// Set first because both GetStorageByType and the MprlManager constructor below
				// read DefaultStorageType.
				SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType = SyneLin.MprlModel.StorageManager.StorageType.SQLITE;
				SyneLin.MprlModel.StorageManager.StorageManager.Instance.GetStorageByType(SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType, mrpf, null);
				Mprl = new SyneLin.MprlManager.MprlManager(SyneLin.MprlModel.StorageManager.StorageManager.DefaultStorageType);
			}
		}

		/// <summary>
		/// Opens the file
		/// </summary>
		/// <param name="ideaConFileName">Path to the file name.</param>
		public void OpenFile(string ideaConFileName)
		{
			// Each call makes a fresh GUID-named directory, so services running side by side never
			// extract into the same place. Dispose deletes whichever directory TempDir holds at
			// that point.
			TempDir = GetTemporaryDirectory();
			var projectDir = Path.Combine(TempDir, "Project");
			Directory.CreateDirectory(projectDir);
			var extractor = new CI.ArchiveTools.ProjectExtractor();
			extractor.Extract(ideaConFileName, projectDir);
			ProjectContentOnDisc projContent = new ProjectContentOnDisc(projectDir);
			OpenFromProjectContent(projContent);
		}

		/// <summary>
		/// Does not set TempDir. Connections fetched afterwards get whatever TempDir already holds
		/// as their working directory.
		/// </summary>
		public void OpenFromProjectContent(IProjectContent projContent)
		{
			foreach (var item in ConnectionsInProject)
			{
				item.Value.Dispose();
			}
			ConnectionsInProject.Clear();

			ConnectionProject = new ConnectionProject(Mprl, projContent);
			ConnectionProject.Open();

			ProjectContent = projContent;

			return;
		}


		/// <summary>
		/// Gets the connection.
		/// </summary>
		/// <param name="connectionId">The connection identifier.</param>
		/// <returns>ConnectionOperations.</returns>
		public IConnectionInProject GetConnection(int connectionId)
		{
			IConnectionInProject conn;
			// Connections are cached by id, so repeated calls return the same instance, built
			// model and FEM item included. Dispose releases them together.
			if (ConnectionsInProject.TryGetValue(connectionId, out conn))
			{
				return conn;
			}
			conn = ConnectionProject.GetConnection(connectionId);
			// Set before caching, so every cached connection already points at this service's
			// extracted project.
			conn.GetPersitentData().SetProjectWorkingDir(TempDir);
			ConnectionsInProject.Add(connectionId, conn);

			return conn;
		}

		public IConItemFEM RunCBFEM(int connectionId)
		{
			IConnectionInProject conn = this.GetConnection(connectionId);
			// Must run before GetConItemFEM, which builds its FEM item from the model stored here.
			// Each call rebuilds the model and reruns the analysis.
			conn.GetModel();
			return conn.GetConItemFEM();
		}

		/// <summary>
		/// Gets the temporary directory.
		/// </summary>
		/// <returns>System.String.</returns>
		private string GetTemporaryDirectory()
		{
			string path = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SyneLin", "TempWS", Guid.NewGuid().ToString());
			Logger.LogDebug($"GetTemporaryDirectory creating = '{path}'", null);
			Directory.CreateDirectory(path);
			return path;
		}

		/// <summary>
		/// To detect redundant calls.
		/// </summary>
		private bool disposedValue = false;

		/// <summary>
		/// Releases unmanaged and - optionally - managed resources.
		/// </summary>
		/// <param name="disposing"><c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.</param>
		protected virtual void Dispose(bool disposing)
		{
			if (!disposedValue)
			{
				if (disposing)
				{
                    // Connections are disposed first so their FEM items are released before their
                    // working directory is deleted.
                    foreach (var item in ConnectionsInProject)
                    {
                        item.Value.Dispose();
                    }
                    ConnectionsInProject.Clear();

					// delete temp working directory
					if (string.IsNullOrEmpty(TempDir) == false && Directory.Exists(TempDir))
					{
						// A failed delete is only logged, so cleanup problems don't propagate out
						// of Dispose.
						try
						{
							DiskOperations.DeleteDirectory(TempDir);
						}
						catch (Exception e)
						{
							Logger.LogWarning("Dispose failed", e);
						}
					}

					ProjectContent = null;
				}

				// Set even when not disposing, which makes every later call a no-op.
				disposedValue = true;
			}
		}

		
		/// <summary>
		/// This code added to correctly implement the disposable pattern.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
