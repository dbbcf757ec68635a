using System;
using System.Linq;
using SyneLin.Connections.Data;
using Unity;

namespace SyneLin.Connections
{
  /// <summary>
  /// The command factory over the container the connection types are registered in (see
  /// ConnectionRegistration): a command by its command id; an operation's parameters by the
  /// registered parameter wrapper made from its data's type (the wrapper whose constructor takes
  /// the script engine and that data).
  /// </summary>
  public class ConnectionCommandFactory : IConnectionCommandFactory
  {
    private readonly IUnityContainer container;

    public ConnectionCommandFactory(IUnityContainer container)
    {
      this.container = container;
    }

    public IConnectionCommand GetCommand(Guid commandId) => container.Resolve<IConnectionCommand>(commandId.ToString());

    public object CreateParams(IConnectionScriptEngine engine, ConnectionCmdData data)
    {
      foreach (var registration in container.Registrations.Where(r => r.RegisteredType == typeof(object)))
      {
        var constructor = registration.MappedToType.GetConstructors().FirstOrDefault(c =>
        {
          var parameters = c.GetParameters();
          return parameters.Length == 2 && parameters[0].ParameterType == typeof(IConnectionScriptEngine) && parameters[1].ParameterType == data.GetType();
        });
        if (constructor != null)
        {
          return constructor.Invoke(new object[] { engine, data });
        }
      }
      throw new ArgumentException("No parameters are registered for the operation's data " + data.GetType().Name + ".", nameof(data));
    }
  }
}
