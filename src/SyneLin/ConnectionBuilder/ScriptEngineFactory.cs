/*
 * Creates a new ConnectionScriptEngine for each request, bound to the given context and model; no
 * engine is cached or shared.
 */
namespace SyneLin.ConnectionBuilder
{
    using SyneLin.Connections;
    using SyneLin.Connections.Model;

    public class ScriptEngineFactory : IScriptEngineFactory
    {
        public IConnectionScriptEngine CreateScriptEngine(IScriptExecutionContext context, IConnectionModel connectionModel)
        {
            return new ConnectionScriptEngine(context, connectionModel);
        }
    }
}
