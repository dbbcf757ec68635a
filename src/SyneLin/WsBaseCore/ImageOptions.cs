/*
 * Wraps strings with data protection scoped to the current user. ListIcon passes the string's
 * bytes to ToolboxHelper and formats the result with PaneToken. UncheckPackage reverses this
 * through ImageSite and TextFileOptions. Both pass the same entropy field.
 */
using System.Diagnostics;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
	internal class ImageOptions
	{
		static byte[] entropy;

		public ImageOptions()
		{
		}

		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal static string ListIcon(string value)
		{
			// Null input gives null, not an empty string.
			if (value != null)
			{
				return PaneToken.UncheckPackage(ToolboxHelper.UncheckPackage(NetworkContext.UncheckPackage(ActivityTable.UncheckPackage(), value), entropy, DataProtectionScope.CurrentUser));
			}
			return null;
		}

		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		internal static string UncheckPackage(string value)
		{
			// Inputs rejected by TreeNodeScope, and any failure while unwrapping, give
			// string.Empty instead of an exception.
			if (TreeNodeScope.UncheckPackage(value))
			{
				return string.Empty;
			}
			try
			{
				byte[] data = TextFileOptions.UncheckPackage(ImageSite.UncheckPackage(value), entropy, DataProtectionScope.CurrentUser);
				return OutlineScope.UncheckPackage(ActivityTable.UncheckPackage(), data);
			}
			catch
			{
				return string.Empty;
			}
		}
	}
}
