using System;

namespace SyneLin.Services
{
  /// <summary>
  /// Tells a project service client that the service's state changed.
  /// </summary>
  public class IdeaServiceEventArgs : EventArgs
  {
  }
}
