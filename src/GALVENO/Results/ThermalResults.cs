/*
 * Stores thermal analysis results, per-load-case results and meshed cross-sections, in a Perst
 * database file inside a working directory. GetInstance opens or creates that file and its root
 * DataStorage object. The root's two persistent maps, keyed by entity number, back the LoadCases
 * and CrossSections properties. Add methods return the existing entry for a known number, or
 * create one and mark the root modified. Get methods return null for unknown numbers. Changes are
 * written only by Commit, and Dispose closes the database, after which the instance holds no
 * storage.
 */
using System;
using System.Collections.Generic;
using System.Windows;

using Perst;
using GALVENO.Geometry2D;
using GALVENO.Geometry3D;
using GALVENO.DataModel;
using AnalysisModel;
using GALVENO.StructModel.Loading;
using GALVENO.Services.Common;

namespace GALVENO.Results
{
	public sealed class ThermalResults : IThermalResults, IDisposable
	{
		#region Fields
		#endregion

		#region Public properties
		public System.Collections.Generic.IDictionary<int, IThermalLoadCase> LoadCases
		{
			get { return dataStorage.LoadCaseResults; }
		}

		public System.Collections.Generic.IDictionary<int, IThermalCrossSection> CrossSections
		{
			get { return dataStorage.CrossSections; }
		}
		#endregion

		#region Constructors
		#endregion

		#region Public methods
		public IThermalLoadCase AddLoadCase(ILoadCase loadCase)
		{
			int id = loadCase.GaiaEntityNumber();
			// Add LoadCaseResults container if it doesn't exist...
			return AddLoadCase(id);
		}

		/// <summary>
		/// Calling this twice with the same id returns the first object, so callers never get
		/// duplicate containers.
		/// </summary>
		public IThermalLoadCase AddLoadCase(int id)
		{
			if(LoadCases.ContainsKey(id))
				return LoadCases[id];

			ThermalLoadCase ltr = new ThermalLoadCase(id);
			LoadCases.Add(id, ltr);
			// The new entry is flagged on the persistent root so that the next Commit stores it.
			dataStorage.Modify();
			return ltr;
		}

		public IThermalLoadCase GetLoadCase(ILoadCase loadCase)
		{
			int id = loadCase.GaiaEntityNumber();
			if(LoadCases.ContainsKey(id))
				return LoadCases[id];
			return null;
		}

		public IThermalCrossSection AddCrossSection(object css, IMeshThermal cssMesh)
		{
			int id = CacheModel.GaiaEntityNumber(css);
			return AddCrossSection(id, cssMesh);
		}

		/// <summary>
		/// Builds a storage copy of the mesh: points first, then elements that refer to those
		/// stored points, so the point loop must run before the element loop.
		/// </summary>
		public IThermalCrossSection AddCrossSection(int id, IMeshThermal cssMesh)
		{
			if(CrossSections.ContainsKey(id))
				return CrossSections[id];

			ThermalCrossSection sto = new ThermalCrossSection(dataStorage.Database, id);
			foreach(IPoint3D pt in cssMesh.Points)
			{
				// Only X and Y are kept, and the 2D point is the lookup key, so two mesh points
				// with equal X and Y share one slot and the later one wins.
				Point pt3 = new Point(pt.X, pt.Y);
				IThermalCrossSectionPoint stp = new ThermalCrossSectionPoint((pt as IModelItem).GaiaEntityNumber(), pt3);
				sto.StoragePoints[pt3] = stp;
			}

			foreach(KeyValuePair<GALVENO.Geometry2D.IRegion2D, IList<IFemElement2D>> region2DelementPair in cssMesh.Region2DElementMap)
			{
				foreach(IFemElement2D el in region2DelementPair.Value)
				{
					List<IThermalCrossSectionPoint> points = new List<IThermalCrossSectionPoint>();
					points.Add(sto.StoragePoints[el.Point1]);
					points.Add(sto.StoragePoints[el.Point2]);
					points.Add(sto.StoragePoints[el.Point3]);
					// Three corner points are taken for every element, and a fourth only when
					// IsQuadratic is set.
					if(el.IsQuadratic)
					{
						points.Add(sto.StoragePoints[el.Point4]);
					}
                    // The element keeps its own entity number plus the entry that MeshElementMap
                    // holds under that number.
                    ThermalCrossSectionElement ele = new ThermalCrossSectionElement(el.GaiaEntityNumber, cssMesh.MeshElementMap[el.GaiaEntityNumber], points);
					sto.StorageElements.Add(ele);
				}
			}

			CrossSections.Add(id, sto);
			dataStorage.Modify();
			return sto;
		}

		public IThermalCrossSection GetCrossSection(object css)
		{
			int id = CacheModel.GaiaEntityNumber(css);
			if(CrossSections.ContainsKey(id))
				return CrossSections[id];
			return null;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Implementation
		private ThermalResults(DataStorage dataStorage)
		{
			this.dataStorage = dataStorage;
		}

		internal enum ThermalResultsVersion : int
		{
			Initial = 0, Current = 1,
		}

		/// <summary>
		/// Does nothing unless a database is attached and open, so it is a no-op after Dispose.
		/// </summary>
		public void Commit()
		{
			if(dataStorage?.Database != null)
			{
				if(dataStorage.Database.IsOpened)
				{
					dataStorage.Modify();
					dataStorage.Database.Commit();
				}
			}
		}

		#region implementation of IDisposable
		/// <summary>
		/// Drops the storage reference even when the database was already closed, so later calls
		/// see no storage.
		/// </summary>
		private void Close()
		{
			if(dataStorage?.Database != null)
			{
				if(dataStorage.Database.IsOpened)
				{
					dataStorage.Database.Close();
				}
				dataStorage = null;
			}
		}

		private ThermalResults.DataStorage dataStorage;
		private bool disposed;
		/// <summary>
		/// The disposed flag makes repeated Dispose calls close the database only once.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if(!disposed)
			{
				if(disposing)
				{
					Close();
				}
				disposed = true;
			}
		}
		#endregion
		#endregion

		/// <summary>
		/// Perst root object. It records the format version and owns the two persistent maps behind
		/// the public dictionaries.
		/// </summary>
		internal class DataStorage : Persistent
		{
			internal DataStorage(Storage db)
				: base(db)
			{
				// New roots are always stamped with Current (1).
				Version = (int)ThermalResults.ThermalResultsVersion.Current;
				loadCaseResults = db.CreateMap<int, IThermalLoadCase>();
				crossSections = db.CreateMap<int, IThermalCrossSection>();
			}

			internal int Version;

			internal IDictionary<int, IThermalLoadCase> LoadCaseResults
			{
				get { return loadCaseResults; }
			}

			internal IDictionary<int, IThermalCrossSection> CrossSections
			{
				get { return crossSections; }
			}

			/// <summary>
			/// Thermal load case results against the GAIA load case entity number
			/// </summary>
			private IPersistentMap<int, IThermalLoadCase> loadCaseResults;

			private IPersistentMap<int, IThermalCrossSection> crossSections;
		}

		public static ThermalResults GetInstance(string workingDirectory, bool openOnly)
		{
			string filename = System.IO.Path.Combine(workingDirectory, Constants.ThermalResultsFilename);
			if(openOnly)
			{
				// With openOnly set, a missing file yields null instead of a new empty store.
				if(!System.IO.File.Exists(filename))
					return null;
			}

			Storage db = StorageFactory.Instance.CreateStorage();
			// If this is a new run
			if(!System.IO.Directory.Exists(workingDirectory))
			{
				// The directory is created only when that path holds neither a directory nor a
				// file.
				if(!System.IO.File.Exists(workingDirectory))
					System.IO.Directory.CreateDirectory(workingDirectory);
			}
			// Opens the file with a Perst page pool of 33554432 bytes, which is 32 MiB.
			db.Open(filename, 33554432L);

			DataStorage root = (DataStorage)db.Root;
			// A null root means a fresh file, so a new DataStorage with empty maps becomes the
			// root.
			if(root == null)
			{
				root = new DataStorage(db);
				db.Root = root;
			}
			else
			{
				int version = root.Version;
			}

			return new ThermalResults(root);
		}
	}
}
