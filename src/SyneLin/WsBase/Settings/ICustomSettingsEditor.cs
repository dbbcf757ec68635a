using System.Windows.Controls;

namespace SyneLin.WsBase.Settings
{
  /// <summary>
  /// Pairs a WPF control with a separate Commit step for the values edited in it.
  /// </summary>
  public interface ICustomSettingsEditor
  {
    void Commit();

    Control Editor { get; }
  }
}
