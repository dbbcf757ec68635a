using System;
using System.Runtime.InteropServices;

namespace SyneLin.WsBaseCore
{
	[StructLayoutAttribute(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
	internal class ViewLayout
	{
		private uint structSize = (uint)Marshal.SizeOf(typeof(ViewLayout));

		private System.IntPtr policyCallbackData = System.IntPtr.Zero;

		private System.IntPtr sipClientData = System.IntPtr.Zero;

		private EditorSet uiChoice = EditorSet.None;

		private NetworkLayout revocationChecks;

		private RegistryHelper unionChoice = RegistryHelper.File;

		private System.IntPtr fileInfoPtr;

		private DockingPaneList stateAction;

		private System.IntPtr stateData = System.IntPtr.Zero;

		private string urlReference;

		private RegistryProvider providerFlags = RegistryProvider.RevocationCheckChainExcludeRoot;

		private PluginTable uiContext;

		public ViewLayout(DomainOptions _fileInfo)
		{
			if (System.Environment.OSVersion.Version.Major > 6 ||
				(System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor > 1) ||
				(System.Environment.OSVersion.Version.Major == 6 && System.Environment.OSVersion.Version.Minor == 1 && !string.IsNullOrEmpty(System.Environment.OSVersion.ServicePack)))
			{
				providerFlags |= RegistryProvider.DisableMD2andMD4;
			}

			DomainOptions fileInfo = _fileInfo;
			fileInfoPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(typeof(DomainOptions)));
			Marshal.StructureToPtr(fileInfo, fileInfoPtr, false);
		}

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
