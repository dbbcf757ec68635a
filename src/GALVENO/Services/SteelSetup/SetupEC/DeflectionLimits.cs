/*
 * Holds deflection limit items for binding, relays any item's property change as its own change
 * notification, and makes copies whose items are new instances.
 */
using CI.DataModel;

using PrideZa.NotificationBase.Vm;

using System.Collections.Generic;
using System.ComponentModel;

namespace GALVENO.Services.SteelSetup.SetupEC
{
	public class DeflectionLimits : BindableBase, GALVENO.Services.SteelSetup.SetupEC.IDeflectionLimits, ICopyable
	{
		private IList<DeflectionLimitItem> items;

		public DeflectionLimits(IList<DeflectionLimitItem> items)
		{
			this.items = items;
			// Only items in the list at construction are subscribed; items added later, or a list
			// assigned through Items, are not.
			foreach (var item in items)
			{
				item.PropertyChanged += ItemPropertyChanged;
			}
		}

		public IList<DeflectionLimitItem> Items
		{
			get { return items; }
			set { items = value; }
		}

		public object GetShallowCopy()
		{
			var tmpList = new List<DeflectionLimitItem>(Items.Count);
			foreach (DeflectionLimitItem item in Items)
				tmpList.Add(new DeflectionLimitItem(item));

			return new DeflectionLimits(tmpList);
		}

		void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			RaisePropertyChanged("");
		}
	}
}
