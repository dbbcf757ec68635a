using System.ComponentModel;

namespace CI.Common
{
  /// <summary>
  /// A base that tells its property changes.
  /// </summary>
  public abstract class NotifyPropertyChangedImpl : INotifyPropertyChanged
  {
    public event PropertyChangedEventHandler PropertyChanged;

    protected void OnPropertyChanged(string propertyName)
    {
      PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
