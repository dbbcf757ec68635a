namespace SyneLin.Connections.Data
{
  /// <summary>
  /// An operation's parameters that carry its command data.
  /// </summary>
  public interface ICommandData<out T>
  {
    T CommandData { get; }

    T GetSet() => CommandData;

    T GetData() => CommandData;
  }
}
