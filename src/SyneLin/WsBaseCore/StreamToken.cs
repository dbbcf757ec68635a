/*
 * Checks a file through WinVerifyTrust. ListIcon builds the DomainOptions and ViewLayout
 * structures for the path, fills in the action GUID and calls the native function with no parent
 * window. In finally it hands each structure it created to its cleanup helper, whatever the
 * result.
 */
using System;
using System.Diagnostics;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
	internal sealed class StreamToken
	{	                                                       
		private const string WinTrustActionGenericVerifyV2 = "{00AAC56B-CD44-11d0-8CC2-00C04FC295EE}";

		/// <summary>
		/// -1 is INVALID_HANDLE_VALUE; passed as hwnd, it tells WinVerifyTrust there is no
		/// interactive user.
		/// </summary>
		static readonly IntPtr InvalidHandle = new System.IntPtr(-1);

		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		private StreamToken()
		{
		}

		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		internal static WinVerifyTrustResult ListIcon(string filePath)
		{
			DomainOptions value = null;
			ViewLayout ptr = null;
			Guid pgActionID = default(Guid);

			try
			{
				value = new DomainOptions(filePath);
				ptr = new ViewLayout(value);
				// pgActionID starts as Guid.Empty and is filled in by reference before the call.
				ResourceSet.UncheckPackage(ref pgActionID, XmlFileInfo.UncheckPackage(15));
				return ListIcon(InvalidHandle, pgActionID, ptr);
			}
			finally
			{
				// Each object that was created is cleaned up even if a later step throws.
				if (value != null)
				{
					DirectoryOptions.UncheckPackage(value);
					value = null;
				}
				if (ptr != null)
				{
					PathQueue.UncheckPackage(ptr);
					ptr = null;
				}
			}
		}

		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		[DllImport("wintrust.dll", EntryPoint = "WinVerifyTrust", CharSet = CharSet.Unicode, ExactSpelling = true)]
		private static extern WinVerifyTrustResult ListIcon([InAttribute()] IntPtr hwnd, [InAttribute()][MarshalAsAttribute(UnmanagedType.LPStruct)] Guid pgActionID, [InAttribute()] ViewLayout trustData);

	}
}
