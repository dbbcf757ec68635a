using System.Resources;

namespace SyneLin.WsBase.Properties
{
  /// <summary>
  /// The workspace's strings, from Resources.resx beside this file. It holds no design codes'
  /// names, and the settings editor shows each code by its name.
  /// </summary>
  internal static class Resources
  {
    internal static ResourceManager ResourceManager { get; } = new ResourceManager("SyneLin.WsBase.Properties.Resources", typeof(Resources).Assembly);
  }
}
