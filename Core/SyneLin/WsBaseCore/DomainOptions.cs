using System;
using System.Runtime.InteropServices;

namespace SyneLin.WsBaseCore
{
  /// <summary>
  /// The file whose signature the trust check verifies, laid out as the system's trust API reads it.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
  internal class DomainOptions : IDisposable
  {
    private uint structSize = (uint)Marshal.SizeOf(typeof(DomainOptions));

    [MarshalAs(UnmanagedType.LPTStr)]
    private string filePath;

    private IntPtr fileHandle = IntPtr.Zero;

    private IntPtr knownSubject = IntPtr.Zero;

    public DomainOptions(string filePath)
    {
      this.filePath = filePath;
    }

    public void Dispose()
    {
    }
  }
}
