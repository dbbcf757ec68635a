/*
 * Keeps two int-keyed maps in step: an observable dictionary of WV values and a persistent map of
 * SV values held by a container. Each map's CollectionChanged handler copies changes into the
 * other map, converting entries through CreateWsFromSm and CreateSmFromWs, which derived classes
 * override. While copying, a handler detaches the opposite handler so the write does not echo
 * back, reattaches it in a finally block, and then raises this class's own CollectionChanged
 * event. The full constructor starts synchronization, StopSynchronize and StartSynchronize switch
 * it off and on, and RefreshWsEntitities rebuilds the WV side from the container only while it is
 * off.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using SyneLin.MprlModel.StorageManager;
using CI.Common;
using CI.DataModel;
using CI.DataStorage;
using CI.Geometry2D;

namespace SyneLin.WsLibCssService.LibraryEntities
{
	public partial class LibEntityMapBase<WK,WV,SK,SV>
		where WV : class
		where SV : class
	{
		private PersistentMapImpl<int, SV> structItemDict;
		private ObservableDictionary<int, WV> wsEntities;
		private Container<SV> containerSm;
		private IWsLibEntityRepository repos;
		private bool isSynchronization;
		#region constructor
		public LibEntityMapBase(IWsLibEntityRepository repository, IDictionary<int, WV> wsData)
		{
			// Meta storage is set up only when no main provider exists, before the container below
			// requests a new id from the generator.
			if(StorageManagerGeneric.MainStorageProvider == null)
			{
				StorageManagerGeneric.Init(StorageType.Meta, null);
			}
			IsSynchronization = false;
			this.Repository = repository;
			wsEntities = new ObservableDictionary<int,WV>(wsData);
			structItemDict = new PersistentMapImpl<int, SV>();

			// The container is built over structItemDict, and the Ws-to-Sm handler detaches
			// structItemDict's handler around its AddWithId calls.
			containerSm = new Container<SV>(ObjectIdGeneratorGeneric.Instance.GetNewId(repository), structItemDict);
			// Handlers are attached only after wsEntities is filled from wsData, so those first
			// entries are not copied into the container.
			StartSynchronize();
		}
		
		public LibEntityMapBase(IWsLibEntityRepository repository)
		{
			this.Repository = repository;
			wsEntities = new ObservableDictionary<int, WV>();
		}
		#endregion 
		/// <summary>
		/// Each call attaches both handlers once more, while StopSynchronize detaches them once and
		/// only when IsSynchronization is true.
		/// </summary>
		public void StartSynchronize()
		{
			wsEntities.CollectionChanged += WsEntities_CollectionChanged;
			structItemDict.CollectionChanged += StructItemDict_CollectionChanged;
			IsSynchronization = true;
		}
		public void StopSynchronize()
		{
			if (IsSynchronization)
			{
				wsEntities.CollectionChanged -= WsEntities_CollectionChanged;
				structItemDict.CollectionChanged -= StructItemDict_CollectionChanged;
				IsSynchronization = false;
			}
		}

		/// <summary>
		/// The rebuild runs only while synchronization is off: it clears the WV side and recreates
		/// each entry from ContainerSm.
		/// </summary>
		internal void RefreshWsEntitities()
		{
			if (IsSynchronization)
			{
				// no need to refresh data, it's consistent
				return;
			}

			wsEntities.Clear();
			InitFromContainer(ContainerSm, false);
		}

		/// <summary>
		/// When onlyWsEntities is true, the Ws-to-Sm handler is detached around the adds so the
		/// entries are not written back into the container. When it is false, the adds go through
		/// whatever handlers are attached.
		/// </summary>
		public void InitFromContainer(IContainer<SV> sourceContainer, bool onlyWsEntities)
		{
			if (onlyWsEntities)
			{
				wsEntities.CollectionChanged -= WsEntities_CollectionChanged;
			}
			foreach (KeyValuePair<int, SV> pair in sourceContainer.GetElements())
			{
				wsEntities.Add(pair.Key, CreateWsFromSm(pair));
			}
			if (onlyWsEntities)
			{
				wsEntities.CollectionChanged += WsEntities_CollectionChanged;
			}
		}

		/// <summary>
		/// The SV map is cleared, and then each newData pair is added to WsEntities, where an
		/// attached Ws-to-Sm handler turns it into a container entry through CreateSmFromWs.
		/// </summary>
		public void RefreshStructModel(IDictionary<int, WV> newData)
		{
			structItemDict.Clear();
			foreach (KeyValuePair<int, WV> pair in newData)
			{
				this.WsEntities.Add(pair.Key, pair.Value);
			}
		}

		public event NotifyCollectionChangedEventHandler CollectionChanged;

		private void NotifyMapChange(NotifyCollectionChangedEventArgs e)
		{
			if (CollectionChanged != null)
			{
				CollectionChanged(this, e);
			}
		}
		// Sync From Sm to Ws
		private void StructItemDict_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				wsEntities.CollectionChanged -= WsEntities_CollectionChanged;

				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						// An entry in NewItems may be a whole list of pairs or a single pair, and
						// both forms are handled.
						foreach (var newItems in e.NewItems)
						{
							if (newItems is IList<KeyValuePair<int, SV>> addedData)
							{
								foreach (var item in addedData)
								{
									wsEntities.Add(item.Key, CreateWsFromSm(item));
								}
							}
							else
							{
								KeyValuePair<int, SV> addkv = (KeyValuePair<int, SV>)newItems;
								wsEntities.Add(addkv.Key, CreateWsFromSm(addkv));
							}
						}

						break;
					case NotifyCollectionChangedAction.Remove:
						foreach (var oldItem in e.OldItems)
						{
							if (oldItem is IList<KeyValuePair<int, SV>> removedData)
							{
								foreach (var item in removedData)
								{
									wsEntities.Remove(item.Key);
									OnEntityClear(item.Value);
								}
							}
							else
							{
								KeyValuePair<int, SV> removeKv = (KeyValuePair<int, SV>)oldItem;
								wsEntities.Remove(removeKv.Key);
								OnEntityClear(removeKv.Value);
							}
						}

						break;
					case NotifyCollectionChangedAction.Reset:
						wsEntities.Clear();
						// A Reset names no single entity, so OnEntityClear receives default(SV),
						// which is null for this class constraint.
						OnEntityClear(default(SV));
						break;
				}
			}
			finally
			{
				wsEntities.CollectionChanged += WsEntities_CollectionChanged;
			}

			// The event is raised after the handler is reattached and carries the original
			// arguments from the SV side.
			NotifyMapChange(e);
		}

		protected virtual void OnAllEntitiesClear()
		{

		}

		protected virtual void OnEntityClear(SV deletedEntity)
		{
		}

		// Sync From Ws to Sm
		private void WsEntities_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			try
			{
				structItemDict.CollectionChanged -= StructItemDict_CollectionChanged;

				switch (e.Action)
				{
					case NotifyCollectionChangedAction.Add:
						// Only Add and Reset are copied to the SV side. Other actions only pass on
						// to NotifyMapChange.
						foreach (var newItems in e.NewItems)
						{
							KeyValuePair<int, WV> newItem = (KeyValuePair<int, WV>)newItems;
							// Keys already in the container are skipped, so an add that came from
							// the SV side is not stored twice.
							if (!containerSm.GetElements().ContainsKey(newItem.Key))
							{
								containerSm.AddWithId(CreateSmFromWs(newItem), newItem.Key);
							}
						}
						break;
					case NotifyCollectionChangedAction.Reset:
						structItemDict.Clear();
						break;
				}
			}
			finally
			{
				structItemDict.CollectionChanged += StructItemDict_CollectionChanged;
			}
			NotifyMapChange(e);
		}
		
		#region public members
		public IContainer<SV> ContainerSm
		{
			get
			{
				return containerSm;
			}
		}
		public IDictionary<int, WV> WsEntities
		{
			get
			{
				return wsEntities;
			}
		}
		 public IWsLibEntityRepository Repository
		{
			get
			{
				return repos;
			}
			set
			{
				repos = value;
			}
		}
		 public bool IsSynchronization
		{
			get
			{
				return isSynchronization;
			}
			set
			{
				isSynchronization = value;
			}
		}
		#endregion 

		#region Virtual functions
		// Virtual function that must be override
		protected virtual WV CreateWsFromSm(KeyValuePair<int, SV> smPair)
		{
			return null;
		}
		protected virtual SV CreateSmFromWs(KeyValuePair<int, WV> wsPair)
		{
			return null;
		}
		#endregion
	}
}
