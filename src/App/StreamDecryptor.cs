/*
 * Turns a framed resource stream into plain bytes: after a 4-byte header whose last byte holds
 * inverted flags, the payload may be DES-decrypted, then deflate-decompressed, or returned as is.
 * Decryption and decompression each fill a static MemoryStream shared by all calls, and the second
 * step reads from the first step's output when both run. DecodeResource serializes callers on a
 * static lock because of those shared buffers. When the IV stored in the stream is all zeros, the
 * IV is taken from this assembly's public key token.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.IO.Compression;
using System.Globalization;
using System.Reflection;

namespace App
{
    internal sealed class StreamDecryptor
    {
        private static readonly object syncRoot;
        /// <summary>
        /// The capacity fields are sentinels set in the static constructor: int.MaxValue and
        /// int.MinValue mean size the buffer from the input length instead of a fixed value.
        /// </summary>
        private static readonly int decryptBufferCapacity;
        private static readonly int inflateBufferCapacity;
        private static readonly MemoryStream decryptBuffer;
        private static readonly MemoryStream inflateBuffer;

        static StreamDecryptor()
        {
            decryptBufferCapacity = int.MaxValue;
            inflateBufferCapacity = int.MinValue;
            decryptBuffer = new MemoryStream(0);
            inflateBuffer = new MemoryStream(0);
            syncRoot = new object();
        }

        public StreamDecryptor()
        {
        }

        private static byte[] GetPublicKeyToken(Assembly assembly)
        {
            try
            {
                string assemblyName = assembly.ToString();
                // Searches the assembly's display name for the token text in either casing; 15 is
                // the length of "PublicKeyToken=", so the index then points at the value.
                int index = assemblyName.IndexOf("PublicKeyToken=");
                if (index < 0)
                {
                    index = assemblyName.IndexOf("publickeytoken=");
                }

                if (index < 0)
                {
                    return null;
                }

                index += 15;
                // An assembly without a strong name shows "null" here, so there is no token to
                // return.
                if (assemblyName[index] == 'n' || assemblyName[index] == 'N')
                {
                    return null;
                }

                string tokenText = assemblyName.Substring(index, 16);
                long token = long.Parse(tokenText, NumberStyles.HexNumber);
                byte[] tokenBytes = BitConverter.GetBytes(token);
                // BitConverter yields the low byte first on a little-endian machine; reversing
                // puts bytes in written order, e.g. "0123456789abcdef" gives 01 23 45 67 89 AB CD
                // EF.
                Array.Reverse(tokenBytes);
                return tokenBytes;
            }
            catch
            {
            }

            return null;
        }

        internal static byte[] DecodeResource(Stream stream)
        {
            byte[] result;
            object lockObject;
            lockObject = syncRoot;
            // Held for the whole decode because DecodeStream writes into the static buffers.
            System.Threading.Monitor.Enter(lockObject);
            try
            {
                result = DecodeStream(97L, stream);
            }
            finally
            {
                System.Threading.Monitor.Exit(lockObject);
            }

            return result;
        }

        internal static byte[] DecodeResourceSafe(long key, Stream stream)
        {
            try
            {
                return DecodeResource(stream);
            }
            catch
            {
                // If the locked path throws, decoding is attempted once more directly, without
                // taking the lock.
                return DecodeStream(97L, stream);
            }
        }

        internal static byte[] DecodeStream(long key, object source)
        {
            Stream input = source as Stream;
            Stream current = input;
            MemoryStream result = null;

            // Three header bytes are skipped; the fourth byte, read next, carries the flags.
            for (var index = 1; index < 4; index++)
            {
                input.ReadByte();
            }

            var flags = (ushort)input.ReadByte();
            // Flags are stored complemented, so bit 0x02 (decrypt) and 0x08 (inflate) are tested
            // on the inverted byte.
            flags = (ushort)~flags;
            if ((flags & 0x0002) != 0)
            {
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                byte[] desKey = new byte[8];
                // The 8-byte DES key and then the 8-byte IV follow the header in the stream.
                _ = input.Read(desKey, 0, 8);
                des.Key = desKey;
                byte[] iv = new byte[8];
                _ = input.Read(iv, 0, 8);
                var ivIsEmpty = true;
                foreach (var value in iv)
                {
                    if (value != 0)
                    {
                        ivIsEmpty = false;
                        break;
                    }
                }

                if (ivIsEmpty)
                {
                    iv = GetPublicKeyToken(typeof(StreamDecryptor).Assembly);
                }

                des.IV = iv;
                if (decryptBuffer == null)
                {
                    if (decryptBufferCapacity == int.MaxValue)
                    {
                        decryptBuffer.Capacity = (int)input.Length;
                    }
                    else
                    {
                        decryptBuffer.Capacity = decryptBufferCapacity;
                    }
                }

                decryptBuffer.Position = 0L;
                var decryptor = des.CreateDecryptor();
                var outputBlockSize = decryptor.OutputBlockSize;
                var transformed = new byte[decryptor.InputBlockSize];
                var block = new byte[decryptor.OutputBlockSize];
                var position = (int)input.Position;
                // Only whole blocks that leave more input after them go through TransformBlock;
                // e.g. with the position at 20 and a length of 44, blocks start at 20 and 28, and
                // the last 8 bytes go to TransformFinalBlock, which strips the padding.
                for (; position + outputBlockSize < input.Length; position += outputBlockSize)
                {
                    _ = input.Read(block, 0, outputBlockSize);
                    var written = decryptor.TransformBlock(block, 0, outputBlockSize, transformed, 0);
                    decryptBuffer.Write(transformed, 0, written);
                }

                _ = input.Read(block, 0, (int)(input.Length - position));
                var finalBlock = decryptor.TransformFinalBlock(block, 0, (int)(input.Length - position));
                decryptBuffer.Write(finalBlock, 0, finalBlock.Length);
                // Rewinding lets the inflate step read the decrypted bytes from the start.
                current = decryptBuffer;
                current.Position = 0L;
                result = decryptBuffer;
            }

            if ((flags & 8) != 0)
            {
                if (inflateBuffer == null)
                {
                    if (inflateBufferCapacity == int.MinValue)
                    {
                        inflateBuffer.Capacity = (int)current.Length * 2;
                    }
                    else
                    {
                        inflateBuffer.Capacity = inflateBufferCapacity;
                    }
                }

                inflateBuffer.Position = 0L;
                // Reads from the decrypted buffer when decryption ran, otherwise straight from the
                // input after the header.
                var inflater = new DeflateStream(current, CompressionMode.Decompress);
                var chunkSize = 1000;
                var chunk = new byte[chunkSize];
                int read;
                do
                {
                    read = inflater.Read(chunk, 0, chunkSize);
                    if (read > 0)
                    {
                        inflateBuffer.Write(chunk, 0, read);
                    }
                }
                while (read >= chunkSize);
                result = inflateBuffer;
            }

            if (result != null)
            {
                return result.ToArray();
            }

            // With neither flag set, the payload is everything after the 4-byte header, copied out
            // unchanged.
            var remaining = new byte[input.Length - input.Position];
            _ = input.Read(remaining, 0, remaining.Length);
            return remaining;
        }
    }
}
