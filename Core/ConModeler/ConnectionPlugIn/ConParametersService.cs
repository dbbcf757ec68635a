using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The parameters service of a connection item, which the item hands out as its Parameters: the
    /// item whose parameters it serves.
    /// </summary>
    public class ConParametersService : IParametersService
    {
        private readonly IConnectionEditorContext item;

        public ConParametersService(IConnectionEditorContext item)
        {
            this.item = item;
        }
    }
}
