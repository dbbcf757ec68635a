/*
 * Applies a rolling single-byte XOR to strings. Each instance ListIcon overload picks an Encoding,
 * ActivityTable's by default or EmulatorDictionary's for flag '8'. It XORs every byte with a key
 * that steps by one per byte and passes the result through the named helpers. UncheckPackage feeds
 * a hex string through the static ListIcon into the byte-source overload.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace SyneLin.WsBaseCore
{
	internal class DeploymentLayout
	{
		public DeploymentLayout()
		{

		}

		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal string ListIcon(Func<byte[]> source, byte key, char encodingFlag = '\0')
		{
			Encoding encoding = ActivityTable.UncheckPackage();
			if (encodingFlag == '8')
			{
				encoding = EmulatorDictionary.UncheckPackage();
			}
			byte[] target = VectorInfo.UncheckPackage(source);
			byte[] array = new byte[target.Length];
			// The key advances after each byte and wraps from 254 or 255 to 0, e.g. a start key of
			// 253 XORs with 253, 254, 0, 1; 255 appears only as a starting key.
			for (int i = 0; i < target.Length; i++)
			{
				array[i] = (byte)(target[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key = (byte)(key + 1);
				}
			}
			return OutlineScope.UncheckPackage(encoding, array);
		}

		[DebuggerStepThrough()]
		[DebuggerNonUserCode()]
		internal string ListIcon(string value, byte key, char encodingFlag = '\0')
		{
			Encoding encoding = ActivityTable.UncheckPackage();
			if (encodingFlag == '8')
			{
				encoding = EmulatorDictionary.UncheckPackage();
			}
			byte[] array = NetworkContext.UncheckPackage(encoding, value);
			byte[] array2 = new byte[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				array2[i] = (byte)(array[i] ^ key);
				if (key > 253)
				{
					key = 0;
				}
				else
				{
					key = (byte)(key + 1);
				}
			}
			return ServerEditor.UncheckPackage(DiskDictionary.UncheckPackage(array2), XmlFileInfo.UncheckPackage(92), "");
		}

		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal string UncheckPackage(string value, byte key, char encodingFlag = '\0')
		{
			// The lambda defers hex parsing until the byte-source overload invokes it.
			return ListIcon(() => ListIcon(value), key, encodingFlag);
		}

		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal static byte[] ListIcon(string hex)
		{
			// Keeps the even indices from StoreSite and turns the two-character slice at each one
			// into a byte with radix 16, giving one byte per even index.
			return StoreSite.UncheckPackage(0, MemoryAttribute.UncheckPackage(hex))
				.Where(index => index % 2 == 0)
				.Select(index => GroupScope.UncheckPackage(PageConverter.UncheckPackage(hex, index, 2), 16))
				.ToArray();
		}

		[DebuggerNonUserCode()]
		[DebuggerStepThrough()]
		internal static string Reencode(string value)
		{
			_ = string.Empty;
			byte[] array = NetworkContext.UncheckPackage(ActivityTable.UncheckPackage(), value);
			// Re-encodes the bytes from ActivityTable's Encoding to EmulatorDictionary's before
			// decoding them as a string.
			byte[] target = WindowProvider.UncheckPackage(ActivityTable.UncheckPackage(), EmulatorDictionary.UncheckPackage(), array);
			return OutlineScope.UncheckPackage(EmulatorDictionary.UncheckPackage(), target);
		}
	}
}
