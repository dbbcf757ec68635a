/*
 * Reads binary result files through small cached blocks. BlockReader keeps a 100-byte cache,
 * serves small reads from it and reloads when the requested range is not inside it;
 * BlockReaderGeneric uses it to fill a marshalled structure of type T. DoubleBlockReader caches
 * 3000 doubles at a time and assembles longer requests across several cache reloads. In every
 * reader, offsets are byte positions in the file, and OpenFile must come before any read.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace GALVENO.Results
{
  public class BlockReader
  {
    protected byte[] m_Block1 = new byte[BLOCKSIZE];
    protected const int BLOCKSIZE = 100;
    protected int m_Block1Pos;
    protected int m_Block1Size;
    protected FileStream m_Fs;

    public void OpenFile(string fileName)
    {
      m_Fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
    }

    /// <summary>
    /// Requests of BLOCKSIZE or more bytes go straight to ReadBlock, which fills buffer from index
    /// 0 with at most BLOCKSIZE bytes taken from file position offset; smaller requests are served
    /// from the cache.
    /// </summary>
    public int Read(byte[] buffer, int offset, int bufferSize)
    {
      if (buffer == null)
        return 0;

      if (bufferSize >= BLOCKSIZE)
      {
        return ReadBlock(buffer, offset, bufferSize);
      }

      if (m_Block1 == null)
        ReadBlock(m_Block1, offset, BLOCKSIZE);

      return ReadRecordFromBlock(buffer, offset, bufferSize);
    }

    /// <summary>
    /// Reloads the cache at offset when offset lies before it or fewer than bufferSize bytes remain
    /// after offset. Example: with the cache at 200 holding 100 bytes, a 40-byte request at 250 has
    /// 50 bytes left, so it copies from cache index 50 without touching the file.
    /// </summary>
    protected int ReadRecordFromBlock(byte[] buffer, int offset, int bufferSize)
    {
      if (m_Block1Pos > offset ||
        (m_Block1Size - (offset - m_Block1Pos)) < bufferSize)
        ReadBlock(m_Block1, offset, BLOCKSIZE);

      int bytesToRead = bufferSize;
      if (bytesToRead > m_Block1Size)
        bytesToRead = m_Block1Size;

      Array.Copy(m_Block1, offset - m_Block1Pos, buffer, 0, bytesToRead);
      return bytesToRead;
    }

    /// <summary>
    /// An offset past the end of the file leaves an empty cache positioned there and returns 0.
    /// Cache position and size are updated only when buffer is the cache; any other buffer just
    /// receives the bytes.
    /// </summary>
    protected int ReadBlock(byte[] buffer, int offset, int bufferSize)
    {
      if (buffer == null)
        return 0;

      if (offset > m_Fs.Length)
      {
        m_Block1Pos = offset;
        m_Block1Size = 0;
        return m_Block1Size;
      }

      m_Fs.Seek(offset, System.IO.SeekOrigin.Begin);
      int bytesRead = m_Fs.Read(buffer, 0, BLOCKSIZE);
      if (buffer != m_Block1)
        return bytesRead;
      m_Block1Size = bytesRead;

      m_Block1Pos = offset;

      return m_Block1Size;
    }

    public void CloseFile()
    {
      m_Fs.Close();
    }
  }

  public class BlockReaderGeneric<T>
  {
    BlockReader m_File = new BlockReader();
    TSSize m_StructSize = new TSSize();

    public void OpenFile(string fileName)
    {
      m_File.OpenFile(fileName);
    }

    public void CloseFile()
    {
      m_File.CloseFile();
    }

    public sealed class TSSize
    {
      public int m_Size;
      public TSSize()
      {
        m_Size = Marshal.SizeOf(typeof(T));
      }

      public int Size
      {
        get { return m_Size; }
      }
    }

    /// <summary>
    /// Reads Marshal.SizeOf(T) bytes at offset and copies them into buffer in place. Only reference
    /// types are filled, since a value-type argument is a copy. The returned size is the structure
    /// size, not the number of bytes read.
    /// </summary>
    public int Read(T buffer, int offset)
    {
      byte[] block = new byte[m_StructSize.Size];
      m_File.Read(block, offset, m_StructSize.Size);
      GCHandle gch = GCHandle.Alloc(block, GCHandleType.Pinned);
      if (buffer != null && !typeof(T).IsValueType)
        Marshal.PtrToStructure(gch.AddrOfPinnedObject(), (object)buffer);
      gch.Free();
      return m_StructSize.Size;
    }
  }

  /// <summary>
  /// Reads doubles through a cache of 3000 doubles; read sizes are counted in doubles and file
  /// offsets in bytes.
  /// </summary>
  public class DoubleBlockReader
  {
    protected const int TYPESIZE = 8;
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class CustomField
    {
      [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
      public double[] pole = new double[3000];
    };

    /// <summary>
    /// Byte size of the marshalled block: 3000 doubles of 8 bytes each, 24000 bytes.
    /// </summary>
    public int m_Size = Marshal.SizeOf(typeof(CustomField));
    protected CustomField m_Block1;
    protected int m_Block1Pos;
    protected int m_Block1Size;
    protected FileStream m_Fs;

    public bool OpenFile(string fileName)
    {
      if (File.Exists(fileName))
      {
        m_Fs = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
        return true;
      }
      return false;
    }

    /// <summary>
    /// Converts the count to bytes with TYPESIZE, then converts the byte count read back to
    /// doubles.
    /// </summary>
    public int Read(double[] buffer, int offset, int bufferSize)
    {
      bufferSize = bufferSize * TYPESIZE;
      if (buffer == null)
        return 0;

      if (m_Block1 == null)
        ReadBlock(m_Block1, offset, m_Size);

      return ReadRecordFromBlock(buffer, offset, bufferSize) / TYPESIZE;
    }

    /// <summary>
    /// Copies from the cache until bufferSize bytes are gathered or the file ends, reloading the
    /// cache right after the part already copied. Example: 5000 doubles from offset 0 take 3000
    /// from the first 24000-byte block, reload at 24000, then take 2000 more, returning 40000
    /// bytes.
    /// </summary>
    protected int ReadRecordFromBlock(double[] buffer, int offset, int bufferSize)
    {
      int bytesReaded = 0;

      if (m_Block1Pos > offset ||
        offset >= (m_Block1Size + m_Block1Pos))
        ReadBlock(m_Block1, offset, m_Size);

      while (true)
      {
        if (m_Block1Size == 0)
          return bytesReaded;

        int bytesToEndOfBlock1 = m_Block1Pos + m_Block1Size - offset - bytesReaded;
        int bytesToRead = 0;
        if ((bytesToEndOfBlock1 + bytesReaded) > bufferSize)
          bytesToRead = bufferSize - bytesReaded;
        else
          bytesToRead = bytesToEndOfBlock1;

        Array.Copy(m_Block1.pole, (offset + bytesReaded - m_Block1Pos) / TYPESIZE, buffer, bytesReaded / TYPESIZE, bytesToRead / TYPESIZE);
        bytesReaded += bytesToRead;

        if (bytesReaded < bufferSize)
          ReadBlock(m_Block1, offset + bytesReaded, m_Size);

        if (bytesReaded == bufferSize)
          return bytesReaded;

        if (m_Block1Size == 0)
          return bytesReaded;

      }
    }

    /// <summary>
    /// The parsed block always goes to m_Block1, whatever block is passed. At the end of the file a
    /// short read leaves the rest of the array zero, and m_Block1Size holds the real byte count.
    /// </summary>
    protected int ReadBlock(CustomField block, int offset, int bufferSize)
    {
      if (block == null)
        block = new CustomField();
      byte[] bytes = new byte[m_Size];
      if (offset > m_Fs.Length)
      {
        m_Block1Pos = offset;
        m_Block1Size = 0;
        return m_Block1Size;
      }

      m_Fs.Seek(offset, System.IO.SeekOrigin.Begin);
      m_Block1Size = m_Fs.Read(bytes, 0, m_Size);

      m_Block1Pos = offset;

      GCHandle gch = GCHandle.Alloc(bytes, GCHandleType.Pinned);
      m_Block1 = (CustomField)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CustomField));
      gch.Free();

      return m_Block1Size;
    }

    public void CloseFile()
    {
      m_Fs.Close();
    }
  }
}
