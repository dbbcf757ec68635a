/*
 * Exposes a single read-only default name string.
 */
namespace SyneLin.WsBase
{
  public interface IDefaultSaveName
  {
    string DefaultName { get; }
  }
}
