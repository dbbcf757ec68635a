/*
 * Builds one VersionData record, fills it from helper calls and from optional values read by
 * numeric key, and appends it to the given list. Each value is fetched through
 * ActivityEditor.CloneLine into a ref object that starts as null. A value is applied only when it
 * comes back non-null, except the last, which falls back to false.
 */
using SyneLin.WsBasicTypes.Data;
using System.Collections.Generic;
using System.Diagnostics;
using SyneLin.LTools.Data;
using ConModeler.DataProviderService;

namespace SyneLin.WsBase.LTools
{
	internal static class VersionManager
	{
		[DebuggerStepThrough]
		[DebuggerNonUserCode]
		internal static List<VersionData> SetActualVersion(List<VersionData> list, string from = "")
		{
			VersionData versionData = new VersionData();
			ServerSerializer.CloneLine(versionData, ConnectionManager.CloneLine());
			ProjectType.CloneLine(versionData, from);
			ServerProvider.CloneLine(versionData, TemplateTable.CloneLine(FormStream.CloneLine(PackageLayout.CloneLine(ReferenceService.CloneLine()))));
			VersionData versionData2 = versionData;
			object s = null;
			// This value is cast to LData and converted before being set; the values for keys 867,
			// 864, 877, 878 and 879 are cast to string, so each must have that type or the cast
			// throws.
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 868, ref s);
			if (s != null)
			{
				LData val = (LData)s;
				GroupCollection.CloneLine(versionData2, DriveSerializer.CloneLine(val));
			}
			object symbolName = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 867, ref symbolName);
			if (symbolName != null)
			{
				IconQueue.CloneLine(versionData2, (string)symbolName);
			}
			object s2 = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 864, ref s2);
			if (s2 != null)
			{
				// The string is passed together with data read back from versionData2 after the
				// calls above have already run on it.
				GroupCollection.CloneLine(versionData2, ServerCollection.CloneLine(BookmarkStack.CloneLine(versionData2), (string)s2));
			}
			object s3 = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 877, ref s3);
			if (s3 != null)
			{
				PackageOptions.CloneLine(versionData2, (string)s3);
			}
			object s4 = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 878, ref s4);
			if (s4 != null)
			{
				StubLoader.CloneLine(versionData2, (string)s4);
			}
			object s5 = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 879, ref s5);
			if (s5 != null)
			{
				DirectoryInvoker.CloneLine(versionData2, (string)s5);
			}
			object s6 = null;
			ActivityEditor.CloneLine(QueueProvider.CloneLine(IconCollection.CloneLine()), 875, ref s6);
			// A missing value gives false, so this setter is called on every path, unlike the
			// conditional ones above.
			PaneLoader.CloneLine(versionData2, s6 != null && (bool)s6);
			// A null list is replaced by a new one, so the caller always receives a list holding
			// at least the new record.
			if (list == null)
			{
				list = new List<VersionData>();
			}
			list.Add(versionData2);
			return list;
		}
	}
}
