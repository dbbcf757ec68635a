/*
 * Receiver for plain-text notifications.
 */
namespace SyneLin.WsBase.CommunicationSupport
{
  public interface IServerProcessObserver
  {
    void Notify(string message);
  }
}
