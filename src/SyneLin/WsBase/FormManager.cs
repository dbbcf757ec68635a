/*
 * Gathers one-line static wrappers, each forwarding to a single framework call or a single
 * VersionData member, together with several uint enums and a few interfaces. The wrappers cover a
 * set of steps: create a VersionData and a list for it, set its fields, read a dictionary from
 * DE.Data and walk it with MoveNext, Current and Dispose, take and release a Monitor lock, look up
 * and invoke members by reflection, and split or join URIs, paths and strings. The class fields
 * hold no state, since every one of them stays null. The only ordering rules come from the wrapped
 * calls: Monitor.Enter must be paired with Monitor.Exit on the same thread, Current is valid only
 * after MoveNext returns true, and Dispose comes after enumeration ends.
 */
using System.Windows;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using CI.Common;
using SyneLin.WsBasicTypes.Data;

namespace SyneLin.WsBase
{
    /// <summary>
    /// Each of these sealed classes holds one static readonly field of its own type. It has no
    /// initializer and no static constructor, so the field stays null.
    /// </summary>
    internal sealed class DockingPaneTree
    {
        /// <summary>
        /// In a sealed class nothing can derive, so the protected part of protected internal adds
        /// nothing, and this field is reachable exactly as an internal one would be.
        /// </summary>
        protected internal static readonly DockingPaneTree parentReason;
        internal static string ClearNode(UriBuilder uri) => uri.Path;
    }
    internal sealed class DomainResolver
    {
        protected internal static readonly DomainResolver parentReason;
        /// <summary>
        /// The value is stored as given, null included, with no check in this wrapper.
        /// </summary>
        internal static void ClearNode(VersionData data, string value) => data.NALicenseType = value;
    }
    internal sealed class DriveContext
    {
        protected internal static readonly DriveContext parentReason;
        internal static void ClearNode(VersionData data, bool value) => data.Is = value;
    }
    internal sealed class DriveProvider
    {
        protected internal static readonly DriveProvider parentReason;
    }
    internal sealed class DriveType
    {
        protected internal static readonly DriveType parentReason;
        /// <summary>
        /// For a static method the target argument is ignored and may be null, and an exception
        /// thrown inside the invoked method reaches the caller wrapped in
        /// TargetInvocationException.
        /// </summary>
        internal static object ClearNode(MethodInfo method, object target, object[] args) => method.Invoke(target, args);
    }
    /// <summary>
    /// Success is zero and every other member is a fixed nonzero value, so callers compare against
    /// these exact numbers and must not renumber them.
    /// </summary>
    internal enum EditorHelper : uint
    {
        Success = 0u,
        /// <summary>
        /// Values such as this one are above int.MaxValue (2147483647), which is why the underlying
        /// type is uint. With int they would not compile.
        /// </summary>
        ProviderUnknown = 2148204545u,
        /// <summary>
        /// Casting any uint to this enum succeeds even when no member has that value, so a value
        /// outside this list does not fail on conversion and must be checked separately.
        /// </summary>
        ActionUnknown = 2148204546u,
        SubjectFormUnknown = 2148204547u,
        SubjectNotTrusted = 2148204548u,
        FileNotSigned = 2148204800u,
        SubjectExplicitlyDistrusted = 2148204817u,
        /// <summary>
        /// This value is not in sequence with its neighbours, so it cannot be derived from them and
        /// must be kept as written.
        /// </summary>
        SignatureOrFileCorrupt = 2148098064u,
        SubjectCertExpired = 2148204801u,
        SubjectCertificateRevoked = 2148204812u,
        /// <summary>
        /// Declaration order does not follow value order: UntrustedRoot (2148204809) is smaller
        /// than SubjectCertificateRevoked (2148204812), which is declared before it.
        /// </summary>
        UntrustedRoot = 2148204809u
    }
    internal sealed class EditorInfo
    {
        protected internal static readonly EditorInfo parentReason;
    }
    /// <summary>
    /// None is zero, so a field that was never set reads as None.
    /// </summary>
    internal enum EditorInvoker : uint
    {
        None = 0u,
        /// <summary>
        /// WholeChain is the only nonzero member, and the enum has no Flags attribute.
        /// </summary>
        WholeChain = 1u
    }
    internal sealed class EditorLoader
    {
        internal static readonly EditorLoader parentReason;
    }
    internal sealed class EditorService
    {
        protected internal static readonly EditorService parentReason;
    }
    internal sealed class EditorSite
    {
        protected internal static readonly EditorSite parentReason;
        internal static string ClearNode(UriBuilder uri) => uri.Fragment;
    }
    internal sealed class EmulatorContext
    {
        internal static readonly EmulatorContext parentReason;
    }
    internal sealed class FormDesigner
    {
        protected internal static readonly FormDesigner parentReason;
        /// <summary>
        /// Name is read back by SymbolSettings.ClearNode, so these two wrappers set and get the
        /// same member.
        /// </summary>
        internal static void ClearNode(VersionData data, string value) => data.Name = value;
    }
    internal sealed class FormManager
    {
        internal static readonly FormManager parentReason;
    }
    internal sealed class FormType
    {
        protected internal static readonly FormType parentReason;
    }
    internal sealed class FunctionDesigner
    {
        internal static readonly FunctionDesigner parentReason;
    }
    internal sealed class FunctionOptions
    {
        internal static readonly FunctionOptions parentReason;
    }
    internal sealed class FunctionSite
    {
        protected internal static readonly FunctionSite parentReason;
        /// <summary>
        /// The delegate is invoked right away and its result is returned; a null delegate throws
        /// NullReferenceException.
        /// </summary>
        internal static string ClearNode(Func<string> source) => source();
    }
    internal sealed class FunctionToken
    {
        protected internal static readonly FunctionToken parentReason;
    }
    internal sealed class GroupDesigner
    {
        internal static readonly GroupDesigner parentReason;
    }
    internal sealed class GroupEventArgs
    {
        protected internal static readonly GroupEventArgs parentReason;
        internal static void ClearNode(VersionData data, string value) => data.ID = value;
    }
    internal sealed class IconInvoker
    {
        internal static readonly IconInvoker parentReason;
    }
    internal sealed class IconStream
    {
        protected internal static readonly IconStream parentReason;
    }
    internal sealed class ImageSerializer
    {
        internal static readonly ImageSerializer parentReason;
        /// <summary>
        /// Path.Combine joins with the directory separator, so ("C:\a", "b", "c", "d.txt") gives
        /// "C:\a\b\c\d.txt". If a later part is rooted, the parts before it are dropped, and a null
        /// part throws ArgumentNullException.
        /// </summary>
        internal static string ClearNode(string directory, string folder, string shared, string name) => Path.Combine(directory, folder, shared, name);
    }
    internal sealed class LineFactory
    {
        internal static readonly LineFactory parentReason;
    }
    internal sealed class LineLayout
    {
        internal static readonly LineLayout parentReason;
    }
    internal sealed class MemoryFactory
    {
        protected internal static readonly MemoryFactory parentReason;
    }
    internal sealed class MemoryService
    {
        internal static readonly MemoryService parentReason;
    }
    internal sealed class MenuCollection
    {
        protected internal static readonly MenuCollection parentReason;
    }
    internal sealed class MenuItem
    {
        internal static readonly MenuItem parentReason;
    }
    internal sealed class NetworkDictionary
    {
        internal static readonly NetworkDictionary parentReason;
    }
    internal sealed class NetworkType
    {
        protected internal static readonly NetworkType parentReason;
    }
    internal sealed class NodeProvider
    {
        protected internal static readonly NodeProvider parentReason;
    }
    internal sealed class Options
    {
        protected internal static readonly Options parentReason;
        /// <summary>
        /// GetProperty returns null when nothing matches, including when flags lacks Instance or
        /// Static or lacks Public or NonPublic. It throws AmbiguousMatchException when more than
        /// one property matches.
        /// </summary>
        internal static PropertyInfo ClearNode(Type type, string name, BindingFlags flags) => type.GetProperty(name, flags);
    }
    internal sealed class OptionsStack
    {
        internal static readonly OptionsStack parentReason;
        /// <summary>
        /// Monitor.Exit throws SynchronizationLockException if the calling thread does not hold the
        /// lock. It releases what StoreFactory.ClearNode acquired, and it must receive the same
        /// object.
        /// </summary>
        internal static void ClearNode(object syncRoot) => Monitor.Exit(syncRoot);
    }
    internal sealed class Outline
    {
        protected internal static readonly Outline parentReason;
    }
    internal sealed class OutlineTree
    {
        protected internal static readonly OutlineTree parentReason;
    }
    internal sealed class PackageService
    {
        protected internal static readonly PackageService parentReason;
        /// <summary>
        /// Disposing the enumerator ends the walk begun with ReferenceOptions.ClearNode, so it
        /// belongs after the last MoveNext, typically in a finally.
        /// </summary>
        internal static void ClearNode(IEnumerator<KeyValuePair<int, object>> e) => e.Dispose();
    }
    internal sealed class PaneResolver
    {
        protected internal static readonly PaneResolver parentReason;
        internal static void ClearNode(VersionData data, string value) => data.NAActivationType = value;
    }
    /// <summary>
    /// Each member is a distinct power of two, so values combine with bitwise OR. For example,
    /// RevocationCheckChain | SaferFlag is 64 + 256 = 320. No member uses the bit 8.
    /// </summary>
    [Flags]
    internal enum PathEditor : uint
    {
        UseIe4TrustFlag = 1u,
        NoIe4ChainFlag = 2u,
        NoPolicyUsageFlag = 4u,
        /// <summary>
        /// The four RevocationCheck members are separate bits, and the enum itself does not stop
        /// more than one from being set.
        /// </summary>
        RevocationCheckNone = 16u,
        RevocationCheckEndCert = 32u,
        RevocationCheckChain = 64u,
        RevocationCheckChainExcludeRoot = 128u,
        SaferFlag = 256u,
        HashOnlyFlag = 512u,
        UseDefaultOsverCheck = 1024u,
        LifetimeSigningFlag = 2048u,
        CacheOnlyUrlRetrieval = 4096u,
        /// <summary>
        /// This is bit 13, the highest one used; OR-ing every member gives 16383 minus the unused
        /// 8, which is 16375.
        /// </summary>
        DisableMD2andMD4 = 8192u
    }
    internal sealed class ProcessLayout
    {
        protected internal static readonly ProcessLayout parentReason;
        /// <summary>
        /// AssemblyName.Version can be null when the name carries no version, so callers comparing
        /// versions need to allow for that.
        /// </summary>
        internal static Version ClearNode(AssemblyName name) => name.Version;
    }
    internal sealed class ProjectAttribute
    {
        internal static readonly ProjectAttribute parentReason;
        /// <summary>
        /// string.Concat treats null as empty, so Concat(null, "b") returns "b" rather than
        /// throwing.
        /// </summary>
        internal static string ClearNode(string a, string b) => string.Concat(a, b);
    }
    internal sealed class ProjectContext
    {
        internal static readonly ProjectContext parentReason;
        /// <summary>
        /// Only percent escapes are decoded: "a%20b" becomes "a b", while "+" stays "+". A null
        /// input throws ArgumentNullException.
        /// </summary>
        internal static string ClearNode(string value) => Uri.UnescapeDataString(value);
    }
    internal sealed class QueueCollection
    {
        internal static readonly QueueCollection parentReason;
    }
    internal sealed class QueueService
    {
        protected internal static readonly QueueService parentReason;
    }
    internal sealed class ReferenceEditor
    {
        internal static readonly ReferenceEditor parentReason;
        /// <summary>
        /// Each call returns a new VersionData, so two results never share fields.
        /// </summary>
        internal static VersionData ClearNode() => new VersionData();
    }
    internal sealed class ReferenceLoader
    {
        protected internal static readonly ReferenceLoader parentReason;
    }
    internal sealed class ReferenceOptions
    {
        protected internal static readonly ReferenceOptions parentReason;
        /// <summary>
        /// Current (SymbolAttribute.ClearNode) is only meaningful after this returns true. For a
        /// Dictionary, changing the dictionary during the walk makes the next MoveNext throw
        /// InvalidOperationException.
        /// </summary>
        internal static bool ClearNode(IEnumerator<KeyValuePair<int, object>> e) => e.MoveNext();
    }
    internal sealed class ReferenceResolver
    {
        internal static readonly ReferenceResolver parentReason;
    }
    internal sealed class ReferenceScope
    {
        internal static readonly ReferenceScope parentReason;
    }
    internal sealed class RegistryStream
    {
        protected internal static readonly RegistryStream parentReason;
    }
    internal sealed class ResourceHelper
    {
        protected internal static readonly ResourceHelper parentReason;
        internal static void ClearNode(VersionData data, string value) => data.Vs = value;
    }
    internal sealed class ResourceQueue
    {
        protected internal static readonly ResourceQueue parentReason;
    }
    /// <summary>
    /// Execute is zero, so a default or unset value reads as Execute.
    /// </summary>
    internal enum SelectionAttribute : uint
    {
        Execute = 0u,
        /// <summary>
        /// With Execute at zero, only an explicit assignment gives Install.
        /// </summary>
        Install = 1u
    }
    internal sealed class ServerDictionary
    {
        internal static readonly ServerDictionary parentReason;
        /// <summary>
        /// string.Format("{0}-{1}", 1, 2) returns "1-2". A format that refers to {2} or higher
        /// throws FormatException, because only two arguments are passed.
        /// </summary>
        internal static string ClearNode(string format, object a, object b) => string.Format(format, a, b);
    }
    internal sealed class ServerList
    {
        protected internal static readonly ServerList parentReason;
        /// <summary>
        /// Like FunctionSite.ClearNode, this runs the delegate at once and passes its int result
        /// through unchanged.
        /// </summary>
        internal static int ClearNode(Func<int> source) => source();
    }
    internal sealed class ServerResolver
    {
        internal static readonly ServerResolver parentReason;
        /// <summary>
        /// Null elements of the array count as empty strings, but a null array throws
        /// ArgumentNullException.
        /// </summary>
        internal static string ClearNode(string[] parts) => string.Concat(parts);
    }
    internal sealed class SolutionResolver
    {
        internal static readonly SolutionResolver parentReason;
        /// <summary>
        /// Type.GetType returns null when the type is not found. Without an assembly-qualified name
        /// it searches only the calling assembly, which is this one, and mscorlib.
        /// </summary>
        internal static Type ClearNode(string name) => Type.GetType(name);
    }
    internal sealed class SolutionSet
    {
        protected internal static readonly SolutionSet parentReason;
        internal static AssemblyName ClearNode(Assembly assembly) => assembly.GetName();
    }    
    internal sealed class StoreEventArgs
    {
        internal static readonly StoreEventArgs parentReason;
        /// <summary>
        /// This reports the process, not the operating system, so a 32-bit process on a 64-bit
        /// system gets false.
        /// </summary>
        internal static bool ClearNode() => Environment.Is64BitProcess;
    }
    internal sealed class StoreFactory
    {
        internal static readonly StoreFactory parentReason;
        /// <summary>
        /// lockTaken must be false on entry or Enter throws ArgumentException. Because it is passed
        /// by ref through this wrapper, the caller's own variable becomes true once the lock is
        /// held, and the caller should call OptionsStack.ClearNode only when it is true.
        /// </summary>
        internal static void ClearNode(object syncRoot, ref bool lockTaken) => Monitor.Enter(syncRoot, ref lockTaken);
    }
    internal sealed class StoreLayout
    {
        internal static readonly StoreLayout parentReason;
    }
    internal sealed class StoreLoader
    {
        protected internal static readonly StoreLoader parentReason;
        /// <summary>
        /// The caller's value is always overwritten: when the key is missing it receives null and
        /// the method returns false, so any earlier contents are lost.
        /// </summary>
        internal static bool ClearNode(IDictionary<int, object> data, int key, ref object value) { bool found = data.TryGetValue(key, out object v); value = v; return found; }
    }
    internal sealed class StreamSite
    {
        protected internal static readonly StreamSite parentReason;
        internal static void ClearNode(VersionData data, DateTime value) => data.Date = value;
    }
    internal sealed class StubAttribute
    {
        internal static readonly StubAttribute parentReason;
    }
    internal sealed class SymbolAttribute
    {
        protected internal static readonly SymbolAttribute parentReason;
        /// <summary>
        /// Current is a KeyValuePair struct, so the caller gets a copy of the key and value
        /// reference at this step of the walk.
        /// </summary>
        internal static KeyValuePair<int, object> ClearNode(IEnumerator<KeyValuePair<int, object>> e) => e.Current;
    }
    internal sealed class SymbolSettings
    {
        protected internal static readonly SymbolSettings parentReason;
        internal static string ClearNode(VersionData data) => data.Name;
    }
    internal sealed class TemplateEditor
    {
        protected internal static readonly TemplateEditor parentReason;
        /// <summary>
        /// This overload passes no index, so an indexed property makes GetValue throw
        /// TargetParameterCountException. For a static property the target may be null.
        /// </summary>
        internal static object ClearNode(PropertyInfo property, object target) => property.GetValue(target);
    }
    internal sealed class TextFileEventArgs
    {
        protected internal static readonly TextFileEventArgs parentReason;
        /// <summary>
        /// Append returns the same builder, so calls chain; a null value appends nothing.
        /// </summary>
        internal static StringBuilder ClearNode(StringBuilder sb, string value) => sb.Append(value);
    }
    internal sealed class TextFileSerializer
    {
        internal static readonly TextFileSerializer parentReason;
        /// <summary>
        /// DE.Instance is read on every call and not cached here.
        /// </summary>
        internal static DE ClearNode() => DE.Instance;
    }
    internal sealed class ToolbarOptions
    {
        internal static readonly ToolbarOptions parentReason;
    }
    /// <summary>
    /// This enum has no Flags attribute, so one value is chosen per use rather than combined.
    /// Ignore is zero and is therefore the default.
    /// </summary>
    internal enum ToolbarSite : uint
    {
        Ignore = 0u,
        Verify = 1u,
        Close = 2u,
        /// <summary>
        /// Values run from 0 to 4 without gaps, and AutoCache and AutoCacheFlush are separate
        /// values, not a combination.
        /// </summary>
        AutoCache = 3u,
        AutoCacheFlush = 4u
    }
    internal sealed class TreeNode
    {
        internal static readonly TreeNode parentReason;
        internal static UriBuilder ClearNode(string uri) => new UriBuilder(uri);
    }
    internal sealed class TreeNodeManager
    {
        protected internal static readonly TreeNodeManager parentReason;
    }
    internal sealed class TreeNodeResolver
    {
        protected internal static readonly TreeNodeResolver parentReason;
    }
    internal sealed class TreeNodeTable
    {
        internal static readonly TreeNodeTable parentReason;
    }
    internal sealed class VectorCollection
    {
        internal static readonly VectorCollection parentReason;
        /// <summary>
        /// "C:\a\b\c.txt" gives "C:\a\b". A root such as "C:\" gives null, so callers that combine
        /// the result need to handle that.
        /// </summary>
        internal static string ClearNode(string path) => Path.GetDirectoryName(path);
    }
    internal sealed class View
    {
        protected internal static readonly View parentReason;
        /// <summary>
        /// The dictionary comes back without copying in this wrapper, and it is what
        /// StoreLoader.ClearNode and the enumerator wrappers operate on.
        /// </summary>
        internal static IDictionary<int, object> ClearNode(DE de) => de.Data;
    }
    internal sealed class ViewDesigner
    {
        internal static readonly ViewDesigner parentReason;
        /// <summary>
        /// The int from DoPhdl_StoCS is returned unchanged.
        /// </summary>
        internal static int ClearNode() => ConnectionEditor.DoPhdl_StoCS();
    }
    internal sealed class WindowQueue
    {
        protected internal static readonly WindowQueue parentReason;
    }
    internal sealed class WindowResolver
    {
        internal static readonly WindowResolver parentReason;
    }
    internal sealed class XmlFileStream
    {
        protected internal static readonly XmlFileStream parentReason;
    }
    internal sealed class XmlFileTree
    {
        internal static readonly XmlFileTree parentReason;
        /// <summary>
        /// Each call returns a new empty list, which VersionData items from
        /// ReferenceEditor.ClearNode can be added to.
        /// </summary>
        internal static List<VersionData> ClearNode() => new List<VersionData>();
    }
    /// <summary>
    /// CurrentProjectFilePath can be set by any holder of this interface, and the contract gives no
    /// rule for null or empty paths.
    /// </summary>
    public interface IMainRegionControler
    {

        string CurrentProjectFilePath { get; set; }

        void OnViewLoaded();


    }
    /// <summary>
    /// Id is read-only here, and the data behind the model is reached through IDiWrapper.
    /// </summary>
    public interface IDiViewModel
    {
        int Id { get; }
        SyneLin.Common.IDiWrapper IDiWrapper { get; }
        void AfterDelete();
        void AfterAdd();
        void AfterModify();
        void AllPropertyRefresh();
        /// <summary>
        /// This supplies the wrapper the model works on, but the interface does not enforce any
        /// order between it and the After hooks.
        /// </summary>
        void Initialize(SyneLin.Common.IDiWrapper dataInput);
    }
}
namespace SyneLin.WsBase.Controls
{
    /// <summary>
    /// listId says which list changed, and arg carries the change record for it.
    /// </summary>
    public delegate void DataListChangedDelegate(string listId, SyneLin.Common.DataChangedEventArg.Rec arg);
}
