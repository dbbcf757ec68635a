/*
 * Managed mirror of the native WINTRUST_DATA structure passed to WinVerifyTrust, marshalled by
 * layout, so field order and types must stay as they are. The constructor copies a DomainOptions
 * into unmanaged memory for the file pointer, and Dispose frees that memory.
 */
using System;
using System.Runtime.InteropServices;

namespace SyneLin.WsBaseCore
{
	[StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal class ViewLayout
	{
		/// <summary>
		/// The native side reads the structure size from this first field, so it is computed from
		/// the marshalled layout of this class.
		/// </summary>
		private uint structSize = (uint)Marshal.SizeOf(typeof(ViewLayout));

		private System.IntPtr policyCallbackData = System.IntPtr.Zero;

		private System.IntPtr sipClientData = System.IntPtr.Zero;

		private WinTrustDataUIChoice uiChoice = WinTrustDataUIChoice.None;

		private WinTrustDataRevocationChecks revocationChecks;

		/// <summary>
		/// With the File choice, fileInfoPtr must point at a file-info structure, which the
		/// constructor supplies.
		/// </summary>
		private WinTrustDataUnionChoice unionChoice = WinTrustDataUnionChoice.File;

		private System.IntPtr fileInfoPtr;

		private WinTrustDataStateAction stateAction;

		private System.IntPtr stateData = System.IntPtr.Zero;

		private string urlReference;

		private WinTrustDataProvFlags providerFlags = WinTrustDataProvFlags.RevocationCheckChainExcludeRoot;

		private WinTrustDataUIContext uiContext;

		public ViewLayout(DomainOptions _fileInfo)
		{
			// Adds DisableMD2andMD4 after version 6.1, and on 6.1 only when a service pack is
			// reported. 6.1 without one keeps it off; 6.1 SP1, 6.2 and 10.0 turn it on.
			if (System.Environment.OSVersion.Version.Major > 6 ||
				(System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor > 1) ||
				(System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 1 && !string.IsNullOrEmpty(System.Environment.OSVersion.ServicePack)))
			{
				providerFlags |= WinTrustDataProvFlags.DisableMD2andMD4;
			}

			DomainOptions fileInfo = _fileInfo;
			fileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(DomainOptions)));
			// fDeleteOld is false because the block was just allocated and holds no earlier
			// structure.
			Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
		}

		/// <summary>
		/// Frees the unmanaged copy once and zeroes the pointer, so a second call does nothing.
		/// </summary>
		public void Dispose()
		{
			if (fileInfoPtr != System.IntPtr.Zero)
			{
				Marshal.FreeCoTaskMem(fileInfoPtr);
				fileInfoPtr = System.IntPtr.Zero;
			}
		}
	}
}
