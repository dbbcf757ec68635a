using CI.DataModel;

namespace SyneLin.ConnectionPresenter
{
	/// <summary>
	/// A data model that adds nothing to DataModelBase.
	/// </summary>
	public class ConnectionPresentModel : DataModelBase
	{
		public ConnectionPresentModel() : base()
		{
		}
	}
}
