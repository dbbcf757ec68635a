using Microsoft.CodeAnalysis.Scripting;
using SyneLin.ConnectionBuilder;
using SyneLin.Connections.Model;
using Xunit;

namespace ZalveVan.Tests.Part012
{
    public class ConnectionScriptEngineTests
    {
        [Fact]
        public void ScriptChangesTheConnectionAndReadsItBack()
        {
            var model = new ConnectionModel();
            using (var engine = new ScriptEngineFactory().CreateScriptEngine(null, model))
            {
                var result = engine.Execute(null, "Model.Beams.Add(1, new ConnectedBeam { Name = \"B1\" }); Model.Beams.Add(2, new ConnectedBeam { Name = \"B2\" });");

                Assert.Same(model, result);
                Assert.Equal("B2", ((ConnectedBeam)model.Beams[2]).Name);
                Assert.Equal(2, engine.Evaluate("Model.Beams.Count"));
                // A script that does not compile changes nothing.
                Assert.Throws<CompilationErrorException>(() => engine.Execute(null, "Model.Beams.Add(3, 4);"));
                Assert.Equal(2, model.Beams.Count);
            }
        }
    }
}
