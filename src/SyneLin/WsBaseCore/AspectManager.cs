/*
 * Turns a stream that starts with a small header into plain bytes. ConnectGroup skips three bytes
 * and reads a flag byte. Depending on the flags, it DES-decrypts the rest into the shared
 * DecryptBuffer and inflates that output into the shared InflateBuffer. It then returns a copy of
 * the last buffer filled, or the raw remaining bytes if no flag is set. IncreaseAction runs
 * ConnectGroup under SyncRoot because both buffers are static and reused by every call, and
 * GenerateProject retries ConnectGroup directly if IncreaseAction throws. When the eight stored
 * key bytes are all zero, GetPublicKeyToken supplies the key.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace SyneLin.WsBaseCore
{
	internal class AspectManager
	{
		/// <summary>
		/// Taken by IncreaseAction so that only one call at a time writes into DecryptBuffer and
		/// InflateBuffer.
		/// </summary>
		static readonly object SyncRoot = new object();
		private static readonly int DecryptCapacity = int.MaxValue;
		private static readonly int InflateCapacity = int.MinValue;
		/// <summary>
		/// Shared across calls: each use rewinds Position to 0, and the caller receives a copy from
		/// ToArray rather than the stream itself.
		/// </summary>
		static readonly MemoryStream DecryptBuffer = new MemoryStream(0);
		static readonly MemoryStream InflateBuffer = new MemoryStream(0);
		public AspectManager()
		{
		}

		private static string GetAssemblyShortName(Assembly assembly)
		{
			string name = assembly.FullName;

			int commaIndex = name.IndexOf(',');
			if (commaIndex >= 0)
			{
				name = name.Substring(0, commaIndex);
			}

			return name;
		}

		/// <summary>
		/// Reads the 16 hex digits after PublicKeyToken= and returns them as 8 bytes in written
		/// order, e.g. 0123456789abcdef gives 01 23 45 67 89 AB CD EF. Returns null when the token
		/// is absent, reads "null", or any parsing step throws.
		/// </summary>
		private static byte[] GetPublicKeyToken(Assembly assembly)
		{
			try
			{
				string s = assembly.FullName;
				int tokenIndex = s.IndexOf("PublicKeyToken=");
				if (tokenIndex < 0)
					tokenIndex = s.IndexOf("publickeytoken=");

				if (tokenIndex < 0)
					return null;

				// 15 is the length of "PublicKeyToken=", so the index now points at the first
				// digit.
				tokenIndex += 15;

				if ((s[tokenIndex] == 'n') || (s[tokenIndex] == 'N'))
					return null;

				string PublicKeyToken = s.Substring(tokenIndex, 16);

				long lPublicKeyToken = long.Parse(PublicKeyToken, System.Globalization.NumberStyles.HexNumber);
				byte[] bPKT = System.BitConverter.GetBytes(lPublicKeyToken);
				// On a little-endian machine BitConverter emits the low byte first, so reversing
				// restores the digit order of the text.
				System.Array.Reverse(bPKT);

				return bPKT;
			}
			catch
			{
			}

			return null;
		}

		internal static byte[] IncreaseAction(Stream source)
		{
			byte[] result;
			lock (AspectManager.SyncRoot)
			{
				result = ConnectGroup(97L, source);
			}
			return result;
		}

		/// <summary>
		/// Tries the locked path first and, if it throws, calls ConnectGroup directly on the same
		/// stream from its current position.
		/// </summary>
		internal static byte[] GenerateProject(long value, Stream target)
		{
			byte[] result;
			try
			{
				result = IncreaseAction(target);
			}
			catch
			{
				result = ConnectGroup(97L, target);
			}
			return result;
		}

		/// <summary>
		/// target must be a readable, seekable Stream positioned at the header, because Length and
		/// Position are used throughout.
		/// </summary>
		internal static byte[] ConnectGroup(long value, object target)
		{
			Stream stream = target as Stream;
			Stream stream2 = stream;
			MemoryStream memoryStream = null;
			
			// Three header bytes are skipped without being checked; the fourth is the flag byte.
			for (int i = 1; i < 4; i++)
			{
				stream.ReadByte();
			}

			ushort num = (ushort)stream.ReadByte();
			// The flag byte is stored inverted, e.g. 0xF5 becomes 0xFF0A, which sets bit 2
			// (decrypt) and bit 8 (inflate). 0xFF becomes 0xFF00 and selects neither, so the rest
			// is returned as read.
			num = (ushort)~num;
			
			if ((num & 2) != 0)
			{
				DESCryptoServiceProvider dESCryptoServiceProvider = new DESCryptoServiceProvider();
				byte[] array = new byte[8];
				// The next 8 bytes are the IV and the 8 after them the key, so the ciphertext
				// starts 20 bytes into the stream.
				stream.Read(array, 0, 8);
				dESCryptoServiceProvider.IV = array;
				byte[] array2 = new byte[8];
				stream.Read(array2, 0, 8);
				bool flag2 = true;
				byte[] array3 = array2;
				foreach (byte b in array3)
				{
					if (b != 0)
					{
						flag2 = false;
						break;
					}
				}

				if (flag2)
				{
					array2 = GetPublicKeyToken(Assembly.GetExecutingAssembly());
				}
				dESCryptoServiceProvider.Key = array2;
				if (DecryptBuffer == null)
				{
					if (DecryptCapacity == int.MaxValue)
					{
						DecryptBuffer.Capacity = (int)stream.Length;
					}
					else
					{
						DecryptBuffer.Capacity = DecryptCapacity;
					}
				}
				DecryptBuffer.Position = 0L;
				ICryptoTransform cryptoTransform = dESCryptoServiceProvider.CreateDecryptor();
				int inputBlockSize = cryptoTransform.InputBlockSize;
				int outputBlockSize = cryptoTransform.OutputBlockSize;
				byte[] array4 = new byte[cryptoTransform.OutputBlockSize];
				byte[] array5 = new byte[cryptoTransform.InputBlockSize];
				int i;
				// Full blocks are decrypted while more than one block remains, and the last 1 to 8
				// bytes go to TransformFinalBlock so padding is removed. E.g. with length 36 from
				// position 20: one block at 20, then 8 final bytes from 28.
				for (i = (int)stream.Position; i + inputBlockSize < stream.Length; i += inputBlockSize)
				{
					stream.Read(array5, 0, inputBlockSize);
					int num2 = cryptoTransform.TransformBlock(array5, 0, inputBlockSize, array4, 0);
					DecryptBuffer.Write(array4, 0, num2);
				}

				stream.Read(array5, 0, (int)(stream.Length - i));
				byte[] array6 = cryptoTransform.TransformFinalBlock(array5, 0, (int)(stream.Length - i));
				DecryptBuffer.Write(array6, 0, array6.Length);
				// If inflation is also selected, it reads the decrypted bytes rather than the
				// original stream.
				stream2 = DecryptBuffer;
				stream2.Position = 0L;
				memoryStream = DecryptBuffer;
			}

			if ((num & 8) != 0)
			{
				if (InflateBuffer == null)
				{
					if (InflateCapacity == int.MinValue)
					{
						InflateBuffer.Capacity = (int)stream2.Length * 2;
					}
					else
					{
						InflateBuffer.Capacity = InflateCapacity;
					}
				}

				InflateBuffer.Position = 0L;
				// When no decryption happened, stream2 is the original stream, so compressed data
				// starts right after the flag byte.
				System.IO.Compression.DeflateStream deflateStream = new System.IO.Compression.DeflateStream(stream2, System.IO.Compression.CompressionMode.Decompress);

				byte[] array7 = new byte[1000];
				int num3;
				// Reading stops at the first read that returns fewer than 1000 bytes, including 0.
				do
				{
					num3 = deflateStream.Read(array7, 0, array7.Length);
					if (num3 > 0)
					{
						InflateBuffer.Write(array7, 0, num3);
					}
				}
				while (num3 >= array7.Length);
				memoryStream = InflateBuffer;
			}

			// Inflated output wins if bit 8 was set; otherwise the decrypted output is returned.
			if (memoryStream != null)
			{
				return memoryStream.ToArray();
			}

			// With neither flag set, the bytes after the four-byte header are copied out
			// unchanged.
			byte[] array8 = new byte[stream.Length - stream.Position];
			stream.Read(array8, 0, array8.Length);
			return array8;
		}
	}
}
