using System;

namespace SyneLin.WsBase
{
  /// <summary>
  /// Tells a data view model and the toolbar that the application's navigator status changed.
  /// </summary>
  public class NavigatorEventArg<D> : EventArgs
  {
  }
}
