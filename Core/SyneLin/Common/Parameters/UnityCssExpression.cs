using SyneLin.Connections;

namespace SyneLin.Common.Parameters
{
  /// <summary>
  /// An expression over a connection's parameters and model, evaluated by the connection's script engine.
  /// </summary>
  public class UnityCssExpression
  {
    private readonly IConnectionScriptEngine engine;

    public UnityCssExpression(string expression, IConnectionScriptEngine engine)
    {
      Expression = expression;
      this.engine = engine;
    }

    public string Expression { get; }

    public object Evaluate()
    {
      return engine.Evaluate(Expression);
    }
  }
}
