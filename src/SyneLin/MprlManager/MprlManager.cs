/*
 * Looks up MPRL element headers and full elements in a storage chosen by TypeOfMprlStorage, and
 * shows MPRL through a lazily created client. Each lookup asks StorageFactory.Instance for a
 * storage afresh, so changing TypeOfMprlStorage affects later lookups. Dispose only drops the
 * client reference.
 */
namespace SyneLin.MprlManager {
	using System;
	using System.Linq;
	using System.Windows;
	using SyneLin.MprlManager.Properties;
	using SyneLin.MprlModel;
	using SyneLin.MprlModel.StorageManager;
	using SyneLin.MPRL;

	public class MprlManager: IMprlManager, IGetMprlElement, IDisposable {
		public MprlManager() {
			// Storage type comes from the application settings, whose default is "Perst".
			TypeOfMprlStorage = Settings.Default.MprlStorageType;
		}

		public MprlManager(StorageType typeOfStorage) {
			TypeOfMprlStorage = typeOfStorage;
		}

		/// <summary>
		/// Ausgewähltes Element
		/// </summary>
		public IMprlElementHeader SelectedItem => MprlClient.SelectedItem;

		public StorageType TypeOfMprlStorage { get; set; }

		public void ShowMprl(IMprlFilter filter, IMprlElementHeader header, bool maximized = true, Window parentWnd = null) {
			MprlClient.ShowMprl(header);
			MprlClient.ShowSelectableMpr(filter, parentWnd);
		}

		/// <summary>
		/// Gibt anhand des namens sowie ggf. der Tabelle und der Filterkriterien einen MPRL-Eintrag zurück
		/// </summary>
		public IMprlElement GetMprlElement(string elementName, Guid mprlTableId, IMprlFilter filter=null, string[] nameConversionTable=null) {
			var header= GetMprlElementHeader(elementName, mprlTableId, filter, nameConversionTable);
			// A null header returns null before any storage is requested.
			return header==null ? null : StorageFactory.Instance.GetStorage(TypeOfMprlStorage, null, null).GetElement(header);
		}

		public IMprlElementHeader GetMprlElementHeader(string elementName, Guid mprlTableId, IMprlFilter filter= null, string[] nameConversionTable=null) {
			// The default filter only matters for the search path below; a table lookup ignores
			// it.
			if(filter == null) {
				filter = new MprlFilter();
			}
			
			var storage = StorageFactory.Instance.GetStorage(TypeOfMprlStorage, null, null);
			// With a table id, only that table is searched, by exact case-sensitive name; the
			// filter and nameConversionTable are ignored. A missing table or no match gives null.
			if(!Guid.Equals(mprlTableId,Guid.Empty)) {
				// find in table
				var resultList = storage.GetTable(mprlTableId);
				if(resultList==null) {
					return null;
				}
				return resultList.FirstOrDefault(a => String.Equals(a.Name,elementName));
			}
			return storage.SearchElement(filter,elementName,nameConversionTable);
		}

		public System.Collections.Generic.IList<IMprlElementHeader> GetMprlElementsFromTable(Guid uniqueTableId) {
			return StorageFactory.Instance.GetStorage(TypeOfMprlStorage, null, null).GetTable(uniqueTableId);
		}

		public IMprlElement GetMprlElement(IMprlElementHeader header) {
			return StorageFactory.Instance.GetStorage(TypeOfMprlStorage, null, null).GetElement(header);
		}

		/// <summary>
		/// bezeichnung
		/// </summary>
		public string Ident => Resources.MprlManagerName;

		#region IDisposable Members
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		#endregion

		#region Disposing
		/// <summary>
		/// Repeated calls do nothing once disposed is set.
		/// </summary>
		protected virtual void Dispose(bool disposing) {
			if(!disposed) {
				if(disposing) {
					mprlClient = null;
				}

				disposed = true;
			}
		}
		private bool disposed;
		#endregion

		private SyneLin.MprlClient.MprlClient MprlClient {
			get {
				if(mprlClient == null) {
					// Created on first access with the storage type current at that moment; later
					// changes to TypeOfMprlStorage do not reach an existing client.
					mprlClient = new SyneLin.MprlClient.MprlClient(TypeOfMprlStorage, null, StorageType.Perst, null);
				}

				return mprlClient;
			}
		}
		private SyneLin.MprlClient.MprlClient mprlClient;
	}

}
