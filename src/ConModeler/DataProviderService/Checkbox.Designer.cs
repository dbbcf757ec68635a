namespace ConModeler.DataProviderService
{
    internal sealed class ActionAttribute
    {
        internal static readonly ActionAttribute currentReason;
    }
    internal sealed class ActionDictionary
    {
        protected internal static readonly ActionDictionary currentReason;
    }
    internal sealed class ActionProvider
    {
        internal static readonly ActionProvider currentReason;
    }
    internal sealed class ActionType
    {
        internal static readonly ActionType currentReason;
    }
    internal sealed class ActivatorManager
    {
        protected internal static readonly ActivatorManager currentReason;
    }
    internal sealed class ActivatorSerializer
    {
        internal static readonly ActivatorSerializer currentReason;
    }
    internal sealed class ActivityEditor
    {
        protected internal static readonly ActivityEditor currentReason;
    }
    internal sealed class ActivityScope
    {
        protected internal static readonly ActivityScope currentReason;
    }
    internal sealed class AddinDesigner
    {
        protected internal static readonly AddinDesigner currentReason;
    }
    internal sealed class AddinStack
    {
        internal static readonly AddinStack currentReason;
    }
    internal sealed class AspectList
    {
        internal static readonly AspectList currentReason;
    }
    internal sealed class AssemblyEventArgs
    {
        protected internal static readonly AssemblyEventArgs currentReason;
    }
    internal sealed class AssistantSerializer
    {
        internal static readonly AssistantSerializer currentReason;
    }
    internal sealed class AssistantSet
    {
        internal static readonly AssistantSet currentReason;
    }
    internal sealed class BookmarkService
    {
        protected internal static readonly BookmarkService currentReason;
    }
    internal sealed class BookmarkStack
    {
        protected internal static readonly BookmarkStack currentReason;
    }
    internal sealed class BuilderAttribute
    {
        internal static readonly BuilderAttribute currentReason;
    }
    internal sealed class BuilderDictionary
    {
        internal static readonly BuilderDictionary currentReason;
    }
    internal sealed class BuilderStream
    {
        protected internal static readonly BuilderStream currentReason;
    }
    internal sealed class ClientContext
    {
        protected internal static readonly ClientContext currentReason;
    }
    internal sealed class ClientSet
    {
        internal static readonly ClientSet currentReason;
    }
    internal sealed class ClientTable
    {
        protected internal static readonly ClientTable currentReason;
    }
    internal sealed class CommandContext
    {
        protected internal static readonly CommandContext currentReason;
    }
    internal sealed class ConditionEditor
    {
        protected internal static readonly ConditionEditor currentReason;
    }
    internal sealed class ConfigTree
    {
        protected internal static readonly ConfigTree currentReason;
    }
    internal sealed class ConnectionList
    {
        protected internal static readonly ConnectionList currentReason;
    }
    internal sealed class ConnectionManager
    {
        internal static readonly ConnectionManager currentReason;
    }
    internal sealed class ConnectionStack
    {
        protected internal static readonly ConnectionStack currentReason;
    }
    internal sealed class ContextDesigner
    {
        internal static readonly ContextDesigner currentReason;
    }
    internal sealed class ContextTree
    {
        internal static readonly ContextTree currentReason;
    }
    internal sealed class ControlDesigner
    {
        protected internal static readonly ControlDesigner currentReason;
    }
    internal sealed class Database
    {
        protected internal static readonly Database currentReason;
    }


    internal sealed class Device
    {
        internal static readonly Device currentReason;
    }
    internal sealed class DialogScope
    {
        protected internal static readonly DialogScope currentReason;
    }
    internal sealed class DialogSet
    {
        internal static readonly DialogSet currentReason;
    }
    internal sealed class DirectoryEventArgs
    {
        protected internal static readonly DirectoryEventArgs currentReason;
    }
    internal sealed class DirectoryInvoker
    {
        protected internal static readonly DirectoryInvoker currentReason;
    }
    internal sealed class DirectoryResolver
    {
        internal static readonly DirectoryResolver currentReason;
    }
    internal sealed class DiskEditor
    {
        protected internal static readonly DiskEditor currentReason;
        internal static int CloneLine(System.Func<int> source) => source();
    }
    internal sealed class DiskSettings
    {
        protected internal static readonly DiskSettings currentReason;
    }
    internal sealed class DiskToken
    {
        internal static readonly DiskToken currentReason;
    }
    internal sealed class DockingPaneDesigner
    {
        internal static readonly DockingPaneDesigner currentReason;
    }
    internal sealed class DomainStream
    {
        protected internal static readonly DomainStream currentReason;
    }
    internal sealed class DriveLoader
    {
        internal static readonly DriveLoader currentReason;
    }
    internal sealed class DriveScope
    {
        internal static readonly DriveScope currentReason;
    }
    internal sealed class DriveSerializer
    {
        protected internal static readonly DriveSerializer currentReason;
    }
    internal sealed class EditorEventArgs
    {
        protected internal static readonly EditorEventArgs currentReason;
    }
    internal sealed class EmulatorInfo
    {
        internal static readonly EmulatorInfo currentReason;
    }
    internal sealed class EmulatorQueue
    {
        internal static readonly EmulatorQueue currentReason;
    }
    internal sealed class FileLoader
    {
        internal static readonly FileLoader currentReason;
    }
    internal sealed class FormConverter
    {
        protected internal static readonly FormConverter currentReason;
    }
    internal sealed class FormSite
    {
        internal static readonly FormSite currentReason;
    }
    internal sealed class FormStream
    {
        protected internal static readonly FormStream currentReason;
    }
    internal sealed class FunctionLoader
    {
        protected internal static readonly FunctionLoader currentReason;
    }
    internal sealed class FunctionOptions
    {
        protected internal static readonly FunctionOptions currentReason;
    }
    internal sealed class GroupCollection
    {
        protected internal static readonly GroupCollection currentReason;
    }
    internal sealed class GroupLayout
    {
        internal static readonly GroupLayout currentReason;
    }
    internal sealed class GroupResolver
    {
        internal static readonly GroupResolver currentReason;
    }

    internal sealed class IconCollection
    {
        internal static readonly IconCollection currentReason;
    }
    internal sealed class IconQueue
    {
        protected internal static readonly IconQueue currentReason;
    }
    internal sealed class ImageType
    {
        protected internal static readonly ImageType currentReason;
    }
    internal sealed class LineEditor
    {
        internal static readonly LineEditor currentReason;
    }
    internal sealed class LineLoader
    {
        protected internal static readonly LineLoader currentReason;
    }
    internal sealed class MemoryCollection
    {
        internal static readonly MemoryCollection currentReason;
    }
    internal sealed class MemorySet
    {
        internal static readonly MemorySet currentReason;
    }

    internal sealed class MemoryType
    {
        protected internal static readonly MemoryType currentReason;
    }
    internal sealed class MenuTable
    {
        internal static readonly MenuTable currentReason;
    }
    internal sealed class NetworkManager
    {
        protected internal static readonly NetworkManager currentReason;
    }
    internal sealed class NodeEditor
    {
        internal static readonly NodeEditor currentReason;
    }
    internal sealed class NodeLayout
    {
        internal static readonly NodeLayout currentReason;
    }
    internal sealed class NodeLoader
    {
        internal static readonly NodeLoader currentReason;
    }
    internal sealed class OutlineInvoker
    {
        protected internal static readonly OutlineInvoker currentReason;
    }
    internal sealed class PackageLayout
    {
        protected internal static readonly PackageLayout currentReason;
    }
    internal sealed class PackageOptions
    {
        protected internal static readonly PackageOptions currentReason;
    }
    internal sealed class PackageType
    {
        internal static readonly PackageType currentReason;
    }
    internal sealed class Page
    {
        internal static readonly Page currentReason;
    }
    internal sealed class PageLoader
    {
        internal static readonly PageLoader currentReason;
    }
    internal sealed class PaneCollection
    {
        internal static readonly PaneCollection currentReason;
    }
    internal sealed class PaneLoader
    {
        protected internal static readonly PaneLoader currentReason;
    }
    internal sealed class PaneQueue
    {
        internal static readonly PaneQueue currentReason;
    }
    internal sealed class PaneSettings
    {
        internal static readonly PaneSettings currentReason;
        internal static int CloneLine() => SyneLin.WsBase.SFLibProxy.DoPhdl_StoCS();
    }
    internal sealed class PartitionFactory
    {
        internal static readonly PartitionFactory currentReason;
    }
    internal sealed class PartitionOptions
    {
        protected internal static readonly PartitionOptions currentReason;
        internal static string CloneLine(System.Func<string> source) => source();
    }
    internal sealed class PathResolver
    {
        internal static readonly PathResolver currentReason;
    }
    internal sealed class PathToken
    {
        internal static readonly PathToken currentReason;
    }
    internal sealed class Pciture
    {
        internal static readonly Pciture currentReason;
    }
    internal sealed class PcitureDictionary
    {
        internal static readonly PcitureDictionary currentReason;
    }
    internal sealed class PcitureEventArgs
    {
        internal static readonly PcitureEventArgs currentReason;
    }
    internal sealed class PcitureTree
    {
        internal static readonly PcitureTree currentReason;
    }
    internal sealed class PluginCollection
    {
        internal static readonly PluginCollection currentReason;
    }
    internal sealed class PluginConverter
    {
        internal static readonly PluginConverter currentReason;
    }
    internal sealed class ProcessConverter
    {
        protected internal static readonly ProcessConverter currentReason;
    }
    internal sealed class ProcessStack
    {
        protected internal static readonly ProcessStack currentReason;
    }
    internal sealed class ProjectAttribute
    {
        internal static readonly ProjectAttribute currentReason;
    }
    internal sealed class ProjectFactory
    {
        internal static readonly ProjectFactory currentReason;
    }
    internal sealed class ProjectResolver
    {
        internal static readonly ProjectResolver currentReason;
    }
    internal sealed class ProjectType
    {
        protected internal static readonly ProjectType currentReason;
    }
    internal sealed class QueueEditor
    {
        internal static readonly QueueEditor currentReason;
    }
    internal sealed class QueueProvider
    {
        protected internal static readonly QueueProvider currentReason;
    }
    internal sealed class ReferenceService
    {
        internal static readonly ReferenceService currentReason;
    }
    internal sealed class RegistryOptions
    {
        internal static readonly RegistryOptions currentReason;
    }
    internal sealed class ResourceList
    {
        protected internal static readonly ResourceList currentReason;
    }
    internal sealed class ResourceSettings
    {
        internal static readonly ResourceSettings currentReason;
    }
    internal sealed class ResourceToken
    {
        internal static readonly ResourceToken currentReason;
    }
    internal sealed class ResourceTree
    {
        protected internal static readonly ResourceTree currentReason;
    }
    internal sealed class ResourceType
    {
        protected internal static readonly ResourceType currentReason;
    }
}
