using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Model;

namespace ZalveVan.Tests.Part026
{
    /// <summary>A connection item's model for the tests: the item's data, no builder, and an empty connection model.</summary>
    internal sealed class ItemModel : ConItemModel
    {
        public ItemModel(IConnItemPersitence data = null)
            : base(data, null, new ScriptExecutionContext())
        {
            ConnectionOperations.ConnectionModel = new ConnectionModel();
        }
    }
}
