namespace PrideZa.Mvvm.Messenger
{
  /// <summary>
  /// Hands messages between a screen's parts (a dialog given none tells no one).
  /// </summary>
  public interface IEventAggregator
  {
  }
}
