/*
 * Wraps a bolt assembly element for binding, turning its pairs of table ID and element ID into
 * element headers a view can show and set. Each header getter resolves its pair through
 * GetElement, which searches the constructor's storage and then user storage. Each header setter
 * writes both IDs back onto the wrapped element and raises a change notification, while the
 * boolean properties pass straight through without one. The bolt grade command opens a picker
 * filtered by the element's country code and assigns the choice through BoltGrade.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using CommunityToolkit.Mvvm.Input;
using SyneLin.MprlModel;
using SyneLin.MprlModel.Fasteners;
using SyneLin.MprlModel.StorageManager;
using PrideZa.NotificationBase.Vm;

namespace SyneLin.MprlClient.ViewModel
{
	public partial class BoldAssemblyVM : BindableBase
	{
		/// <summary>
		/// Every property reads or writes this element directly, so edits reach the model at once.
		/// </summary>
		private IBoltAssembly _elem;
		/// <summary>
		/// Searched first for tables, with user storage as the fallback.
		/// </summary>
		private IStorage _storage;

		public BoldAssemblyVM(IBoltAssembly elem, IStorage storage)
		{
			_elem = elem;
			this._storage = storage;
		}

		public IBoltAssembly Element => _elem;

        /// <summary>
        /// Read-only display name of the chosen bolt; nothing in this class writes the bolt IDs.
        /// </summary>
        public string SelectedBolt
        {
            get
            {
                // GetElement returns null when the ID is absent, and the empty string covers that
                // case.
                var bolt = GetElement(_elem.SelectedBoltTableID, _elem.SelectedBoltID);
                if (bolt == null)
                    return "";
                return bolt.Name;
            }
        }

		public IMprlElementHeader BoltGrade
		{
			get
			{
				return GetElement(_elem.BoltGradeTableID, _elem.BoltGradeID);
			}
			// The value must be non-null because both IDs are read from it. They are written as a
			// pair so that the next GetElement call resolves to this same header.
			set
			{
				var val = value;
				_elem.BoltGradeTableID = val.DatabaseTableUniqueId;
                _elem.BoltGradeID = val.UniqueElementId;
				RaisePropertyChanged("BoltGrade");
			}
		}

		/// <summary>
		/// Preloaded is only on IBoltAssembly2, so the element is cast to that interface on each
		/// get and set.
		/// </summary>
		public Boolean Preloaded
        { 
            get { return (_elem as IBoltAssembly2).Preloaded; } 

            set { (_elem as IBoltAssembly2).Preloaded = value; }
        }

        /// <summary>
        /// Same pattern as BoltGrade: an ID pair resolved on read and written back together on set.
        /// </summary>
        public IMprlElementHeader SelectedNut
        {
            get
            {
                return GetElement(_elem.SelectedNutTableID, _elem.SelectedNutID);
            }
            set
            {
                var val = value;
                _elem.SelectedNutTableID = val.DatabaseTableUniqueId;
                _elem.SelectedNutID = val.UniqueElementId;
                RaisePropertyChanged("SelectedNut");
            }
        }
        public bool WasherAtHeat
        {
            get
            {
                return _elem.WasherAtHeat;
            }
            set
            {
                _elem.WasherAtHeat = value;
            }
        }

        public bool WasherAtNut
        {
            get
            {
                return _elem.WasherAtNut;
            }
            set
            {
                _elem.WasherAtNut = value;
            }
        }

        public IMprlElementHeader SelectedWasher
        {
            get
            {
                return GetElement(_elem.SelectedWasherTableID, _elem.SelectedWasherID);
            }
            set
            {
                var val = value;
                _elem.SelectedWasherTableID = val.DatabaseTableUniqueId;
                _elem.SelectedWasherID = val.UniqueElementId;
                RaisePropertyChanged("SelectedWasher");
            }
        }

        /// <summary>
        /// Looks up the table in the given storage first, then in user storage; returns null if no
        /// element has the ID.
        /// </summary>
        private IMprlElementHeader GetElement(Guid tableID, Guid elemID)
        {
            // Example: if the table ID is found in _storage but holds no matching element ID, user
            // storage is not searched and the result is null.
            var l = _storage.GetTable(tableID);
            if (l == null) // it could be in user storage
                l = StorageManager.Instance.GetStorageByType(StorageType.User).GetTable(tableID);
            // A missing table in both storages leaves l null and returns null here.
            return l?.FirstOrDefault(x => x.UniqueElementId == elemID);
        }

        /// <summary>
        /// The toolkit's source generator turns this method into a bindable command property.
        /// </summary>
        [RelayCommand]
		private void OnSelectBoltGrade()
		{
            // A new picker is created each time the command runs.
            var client = new MprlClient(StorageType.User, null, StorageType.User, null);
			IMprlFilter filter = new MprlModel.MprlFilter();
			filter.ContainerType = MprlModel.TableContainerType.Bolts;
			filter.MaterialFilter = MaterialType.BoltGrade;
			filter.CountryCodeFilter = _elem.CountryCode;
            client.ShowDialog(filter, System.Windows.Application.Current.MainWindow);
			// SelectedItem is read once ShowDialog returns; if it is null, the current grade is
			// kept and no change notification is raised.
			if (client.SelectedItem != null)
				this.BoltGrade = client.SelectedItem;
		}


    }
}
