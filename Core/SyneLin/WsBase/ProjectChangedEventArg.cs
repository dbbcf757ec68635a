using System;

namespace SyneLin.WsBase
{
  /// <summary>
  /// Tells a workspace controller that another project is open: its view model (null when none is).
  /// </summary>
  public class ProjectChangedEventArg<VM> : EventArgs where VM : class
  {
    public ProjectChangedEventArg(VM viewModel)
    {
      ViewModel = viewModel;
    }

    public VM ViewModel { get; }
  }
}
