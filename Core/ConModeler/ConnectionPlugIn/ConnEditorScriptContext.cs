using CI.ApplicationSettings.PreDesign;
using ConModeler.ConnectionPlugIn.Service.PDesign;
using SyneLin.Connections;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// The script context a connection item's model is built in: the context of the connection's
    /// operations, with the rounding that the pre-design settings give (none without them).
    /// </summary>
    public class ConnEditorScriptContext : ScriptExecutionContext
    {
        private readonly IPreDesignService preDesignService;

        public ConnEditorScriptContext(IConnItemPersitence connItemPersitence, IPreDesignService preDesignService)
        {
            this.preDesignService = preDesignService;
        }

        public override PreferredRounding GetPreferredRounding()
        {
            return preDesignService?.PreDesignSettings.PreferredRounding ?? PreferredRounding.None;
        }
    }
}
