/*
 * Builds one VersionData record from several sources and adds it to a list. GenerateDrive creates
 * the record and fills it from fixed sources and from buffer_js. It then reads a series of
 * numbered entries through StoreLoader and applies each one only when it is present. Last, it adds
 * the record to the given list, or to a new list when none is passed.
 */
namespace SyneLin.WsBase
{
    using System.Collections.Generic;
    using SyneLin.LTools.Data;
    using SyneLin.WsBasicTypes.Data;

    internal static class MemoryContext
    {
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.DebuggerNonUserCode]
        internal static List<VersionData> GenerateDrive(List<VersionData> buffer, string buffer_js = "")
        {
            VersionData buf = ReferenceEditor.ClearNode();
            StreamSite.ClearNode(buf, ActionInfo.ClearNode());
            AssistantList.ClearNode(buf, buffer_js);
            ResourceHelper.ClearNode(buf, ActivityContext.ClearNode(ProcessLayout.ClearNode(SolutionSet.ClearNode(DiskSettings.ClearNode()))));

            // Each output starts as null, so an entry that StoreLoader does not fill leaves its
            // step skipped.
            object wsCommonProgVerVersion = null;
            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 868, ref wsCommonProgVerVersion);
            object wsCommonProgVerBuild = null;
            object wsCommonProgVerBuildDate = null;
            object wsProductName = null;
            object wsProgramTryOut = null;
            object wsAppCreatError = null;
            object wsProgramFreeVer = null;

            if (wsCommonProgVerVersion != null)
            {
                // This is a direct cast, so an entry of another type throws InvalidCastException
                // instead of being skipped; the string casts below behave the same way.
                LData data1 = (LData)wsCommonProgVerVersion;
                FormDesigner.ClearNode(buf, DialogType.ClearNode(data1));
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 867, ref wsCommonProgVerBuild);
            if (wsCommonProgVerBuild != null)
            {
                GroupEventArgs.ClearNode(buf, (string)wsCommonProgVerBuild);
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 864, ref wsCommonProgVerBuildDate);
            if (wsCommonProgVerBuildDate != null)
            {
                // This step reads from buf after the earlier steps have written to it, so
                // reordering these blocks can change its input.
                FormDesigner.ClearNode(buf, ProjectAttribute.ClearNode(SymbolSettings.ClearNode(buf), (string)wsCommonProgVerBuildDate));
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 877, ref wsProductName);
            if (wsProductName != null)
            {
                DomainResolver.ClearNode(buf, (string)wsProductName);
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 878, ref wsProgramTryOut);
            if (wsProgramTryOut != null)
            {
                PaneResolver.ClearNode(buf, (string)wsProgramTryOut);
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 879, ref wsAppCreatError);
            if (wsAppCreatError != null)
            {
                ClientStack.ClearNode(buf, (string)wsAppCreatError);
            }

            StoreLoader.ClearNode(View.ClearNode(TextFileSerializer.ClearNode()), 875, ref wsProgramFreeVer);
            // Unlike the steps above, this one always runs: a missing entry gives false, and a
            // non-bool value throws.
            DriveContext.ClearNode(buf, wsProgramFreeVer != null && (bool)wsProgramFreeVer);

            // When buffer is non-null, the caller's own list is changed and returned; when it is
            // null, a new list is made, so the result is never null.
            List<VersionData> ret = buffer;
            if (ret == null)
            {
                ret = XmlFileTree.ClearNode();
            }

            BuilderTree.ClearNode(ret, buf);
            return ret;
        }
    }
}
