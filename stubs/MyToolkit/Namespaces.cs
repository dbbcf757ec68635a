// Stand-in for the MyToolkit package: namespaces that the program names in using directives but of which
// it calls nothing. Each holds one internal marker, so that the namespace exists.
namespace MyToolkit.Applications { internal static class NamespaceMarker { } }
namespace MyToolkit.Collections { internal static class NamespaceMarker { } }
namespace MyToolkit.Collections.Extensions { internal static class NamespaceMarker { } }
namespace MyToolkit.Command { internal static class NamespaceMarker { } }
namespace MyToolkit.Mathematics { internal static class NamespaceMarker { } }
namespace MyToolkit.Multilingual { internal static class NamespaceMarker { } }
namespace MyToolkit.Storage { internal static class NamespaceMarker { } }
namespace MyToolkit.UI { internal static class NamespaceMarker { } }
