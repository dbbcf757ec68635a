using CI.DataModel;
using System;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// Forwards identity and ordering to a wrapped model item. Assignments to Id and Name are
	/// discarded, so reads always return the wrapped item's values.
	/// </summary>
	public abstract class ModelItemVM : IModelItem, IComparable
	{
		private readonly IModelItem item;

		protected ModelItemVM(IModelItem item)
		{
			this.item = item;
		}

		public Guid ContainerID => item.ContainerID;

		public int Id { get => item.Id; set { } }
		public string Name { get => item.Name; set { } }

		public int CompareTo(object obj)
		{
			// Throws InvalidCastException if the wrapped item is not IComparable; the argument is
			// passed through unchanged.
			return ((IComparable)item).CompareTo(obj);
		}

		public void Modify()
		{
			throw new NotImplementedException();
		}

		public void NotifyAllChanges()
		{
			throw new NotImplementedException();
		}
	}
}
