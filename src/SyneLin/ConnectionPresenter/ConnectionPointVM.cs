using System.Collections.Generic;
using CI.StructModel.Structure;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// Wraps a connection point for display together with the design members meeting there; the
	/// list is kept by reference.
	/// </summary>
	public class ConnectionPointVM : ModelItemVM
	{
		public ConnectionPointVM(IConnectionPoint connectionPoint, List<DesignMemberDescriptor> designMembers) : base(connectionPoint)
		{
			ConnectionPoint = connectionPoint;
			DesignMembers = designMembers;
		}

		public List<DesignMemberDescriptor> DesignMembers { get; }

		public IConnectionPoint ConnectionPoint { get; }
	}
}
