using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace GALVENO.Results
{
    /// <summary> Class for Result stored to file. (virtual file performs write blocks of data to file)  </summary>
    public class FloatBlockFile : IDisposable
    {
        bool disposed = false;
        private bool notSavedData = false;

        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 4;
        /// <summary> Current block data. </summary>
        protected Field block1;
        /// <summary> Current block data position inside file. </summary>
        protected int block1Pos;
        /// <summary> Current block data size. </summary>
        protected int block1Size;
        /// <summary> Stream to open file. </summary>
        protected FileStream fs;
        private BinaryWriter fsf;

        /// <summary> Current block size. </summary>
        public int size = Marshal.SizeOf(typeof(Field));

        /// <summary> Current file length. </summary>
        public long Length
        {
            get
            {
                // Returns zero when no read stream is open, for example after CloseFile.
                if (fs == null)
                    return 0;
                return fs.Length;
            }
        }

        /// <summary> Current file length. For write file stream </summary>
        public long LengthFsForWrite
        {
            get
            {
                // Returns zero when no writer is open, for example after CloseFile or when the
                // file was opened read-only.
                if (fsf == null)
                    return 0;
                return fsf.BaseStream.Length;
            }
        }

        /// <summary> File data block. </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class Field
        {
            /// <summary> Data block constructor. </summary>
            public Field() { }

            /// <summary> Data block buffer. </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
            public float[] pole = new float[3000];
        }

        /// <summary> Opens File with path = fileName. </summary>        
        public bool OpenFile(string fileName, bool write)
        {
            if (write)
            {
                // An existing file gets a writer and a separate reader, both with
                // FileShare.ReadWrite, so the second open does not fail on the first one's sharing
                // lock.
                if (File.Exists(fileName))
                {
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
                else
                {
                    // CreateNew throws if the file appears between the Exists check and this call.
                    // The new file gets its read stream too, shared as above.
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
            }
            else
            {
                // A missing file returns false instead of throwing. Callers must check the result
                // before reading.
                if (!File.Exists(fileName))
                {
                    return false;
                }
                else
                {
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                    return true;
                }
            }
        }

        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            if (fsf != null)
            {
                fsf.Dispose();
                fsf = null;
            }

            if (fs != null)
            {
                fs.Dispose();
                fs = null;
            }
        }

        /// <summary> Reads block data starting at offset. </summary>
        public int Read(float[] buffer, int offset, int bufferSize)
        {
            // Converts the element count to bytes, because all block arithmetic below works in
            // bytes. For example 250 floats give 1000 bytes.
            bufferSize = bufferSize * TYPESIZE;
            if (buffer == null)
                return 0;
            if (block1 == null)
                ReadBlock(block1, offset);
            int readed1 = ReadRecordFromBlock(buffer, offset, bufferSize);
            // Returns the count actually copied in bytes. A read past the end of the file reports
            // fewer bytes than requested.
            return readed1;
        }

        /// <summary> Writes block data starting at offset. </summary>                
        public bool Write(float[] buffer, int offset, int bufferSize)
        {
            // offset is a byte position in the file. bufferSize is an element count, and each
            // float takes 4 bytes.
            fsf.Seek(offset, SeekOrigin.Begin);
            for (int i = 0; i < bufferSize; i++)
            {
                fsf.Write(buffer[i]);
            }
            fsf.Flush();
            block1 = null;
            return true;
        }

        /// <summary> Dispose function. </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary> Read one record from block oject.(records with size 1000)  </summary>
        protected int ReadRecordFromBlock(float[] buffer, int offset, int bufferSize)
        {
            int readed1 = 0;
            // Reloads the cache only when offset lies outside [block1Pos, block1Pos + block1Size).
            // A read inside the cached range touches no disk.
            if ((block1Pos > offset) || (offset >= block1Size + block1Pos))
            {
                if (notSavedData)
                {
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                }
                ReadBlock(block1, offset);
            }
            do
            {
                // A block size of zero means offset is at or past the end of the file, so the
                // partial count is returned.
                if (block1Size == 0)
                    return readed1;
                // Bytes still available in the cached block from the current read position. For
                // example block1Pos 0, block1Size 12000, offset 11000 and readed1 0 give len1
                // 1000.
                int len1 = block1Pos + block1Size - offset - readed1;
                int len2 = 0;
                // Takes only what the caller still needs when the block holds more than that.
                // Otherwise it takes the rest of the block and continues in the next one.
                if (len1 + readed1 > bufferSize)
                {
                    len2 = bufferSize - readed1;
                }
                else
                {
                    len2 = len1;
                }
                // Byte positions are divided by TYPESIZE to get array indices. Offsets that are
                // not multiples of 4 are truncated to the previous element.
                Array.Copy(block1.pole, (offset + readed1 - block1Pos) / TYPESIZE, buffer, readed1 / TYPESIZE, len2 / TYPESIZE);
                readed1 += len2;

                if (readed1 < bufferSize)
                {
                    if (notSavedData)
                    {
                        WriteBlock(block1, block1Pos);
                        notSavedData = false;
                    }
                    // The next block starts exactly where this copy ended, so a record that
                    // straddles two blocks is joined without a gap.
                    ReadBlock(block1, offset + readed1);
                }
            } while (readed1 != bufferSize && block1Size != 0);

            return readed1;
        }

        /// <summary> Read specified date from file into block. </summary>
        protected int ReadBlock(Field block, int offset)
        {
            if (block == null)
            {
                // Only the local parameter is replaced. The result is stored in block1 further
                // down.
                block = new Field();
            }
            byte[] buffer = new byte[size];
            // An offset equal to the length is not caught here. The Read call then returns 0,
            // which also produces an empty block.
            if (offset > fs.Length)
            {
                block1Pos = offset;
                block1Size = 0;
                return block1Size;
            }
            fs.Seek(offset, SeekOrigin.Begin);
            // Read may return fewer bytes than size near the end of the file. block1Size then
            // marks how much of the block is valid.
            block1Size = fs.Read(buffer, 0, size);
            block1Pos = offset;
            // The buffer is pinned so that its address stays fixed while PtrToStructure copies the
            // bytes into a new Field.
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            // Marshal.PtrToStructure always reads the full marshalled size of Field from the
            // buffer, even when block1Size is smaller.
            block1 = (Field)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(Field));
            gch.Free();
            return block1Size;
        }

        /// <summary> Write specified date from block int file. </summary>  
        protected int WriteBlock(Field block, int offset)
        {
            return 0;
        }

        /// <summary> Write one record to block oject.(records with size 1000)  </summary>
        private bool WriteRecordIntoBlock(float[] buffer, int offset, int bufferSize)
        {
            int written = 0;

            if (block1 == null)
            {
                block1 = new Field();
                block1Pos = 0;
                block1Size = size;
            }
            // Here the range test uses the fixed block size rather than block1Size, because a
            // block being written always spans a full block.
            if ((block1Pos > offset) || (offset >= size + block1Pos))
            {
                if (notSavedData)
                {
                    WriteBlock(block1, block1Pos);
                }

                // Past the end of the file there is nothing to load, so a zeroed block is started
                // at offset.
                if (offset > fs.Length)
                {
                    block1 = new Field();
                    block1Pos = offset;
                    block1Size = size;
                }
                else
                {
                    ReadBlock(block1, offset);
                    block1Size = size;
                }
            }
            do
            {
                // Counts the bytes left in the block from the write position onward.
                int len1 = block1Pos + size - offset - written;
                int len2 = 0;
                if (len1 < bufferSize)
                {
                    len2 = len1;
                }
                else
                {
                    len2 = bufferSize - written;
                }
                Array.Copy(buffer, written / TYPESIZE, block1.pole, (offset + written - block1Pos) / TYPESIZE, len2 / TYPESIZE);
                notSavedData = true;

                written += len2;
                if (written < bufferSize)
                {
                    // When the record spills over, the full block is flushed before the next block
                    // is loaded at the continuation offset.
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                    ReadBlock(block1, offset + written);
                    block1Size = size;
                }
            } while (written != bufferSize);
            return true;
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    // Both the writer and the read stream are released here.
                    if (fsf != null)
                    {
                        fsf.Dispose();
                        fsf = null;
                    }
                    if (fs != null)
                    {
                        fs.Dispose();
                        fs = null;
                    }
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
    }

    /// <summary> Class for Result stored to file. </summary>
    public class FloatBlockReader : IDisposable
    {
        bool disposed = false;

        /// <summary> File data block. </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class CustomField
        {
            /// <summary> Data block constructor. </summary>
            public CustomField() { }

            /// <summary> Data block buffer. </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3000)]
            public float[] pole = new float[3000];
        }

        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 4;

        /// <summary> Current block data. </summary>
        protected CustomField m_Block1;
        /// <summary> Current block data position inside file. </summary>
        protected int m_Block1Pos;
        /// <summary> Current block data size. </summary>
        protected int m_Block1Size;

        /// <summary> Stream to open file. </summary>
        protected System.IO.FileStream m_Fs;

        /// <summary> Current block size. </summary>
        public int m_Size = Marshal.SizeOf(typeof(CustomField));
        
        /// <summary> Opens File with path = fileName. </summary>
        public bool OpenFile(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                return true;
            }
            else
                return false;
        }
        
        /// <summary> Reads block data starting at offset. </summary>
        public int Read(float[] buffer, int offset, int bufferSize)
        {
            // Converts the element count to bytes before the block arithmetic below.
            bufferSize = bufferSize * TYPESIZE;
            if (buffer == null)
                return 0;
            if (m_Block1 == null)
                ReadBlock(m_Block1, offset, m_Size);
            int readed1 = ReadRecordFromBlock(buffer, offset, bufferSize);
            // Returns the byte count actually copied, which is smaller when the file ended early.
            return readed1;
        }

        /// <summary> Read one record from block oject.(records with size 1000)  </summary>
        protected int ReadRecordFromBlock(float[] buffer, int offset, int bufferSize)
        {
            int readed1 = 0;

            // The block is reloaded only when offset falls outside the bytes currently cached.
            if ((m_Block1Pos > offset) || (offset >= m_Block1Size + m_Block1Pos))
            {
                ReadBlock(m_Block1, offset, m_Size);
            }
            do
            {
                if (m_Block1Size == 0)
                    return readed1;
                int len1 = m_Block1Pos + m_Block1Size - offset - readed1;
                int len2 = 0;
                if (len1 + readed1 > bufferSize)
                {
                    len2 = bufferSize - readed1;
                }
                else
                {
                    len2 = len1;
                }
                Array.Copy(m_Block1.pole, (offset + readed1 - m_Block1Pos) / TYPESIZE, buffer, readed1 / TYPESIZE, len2 / TYPESIZE);
                readed1 += len2;

                if (readed1 < bufferSize)
                {
                    ReadBlock(m_Block1, offset + readed1, m_Size);
                }
            } while (readed1 != bufferSize && m_Block1Size != 0);

            return readed1;
        }

        /// <summary> Read specified date from file into block. </summary>
        protected int ReadBlock(CustomField block, int offset, int bufferSize)
        {
            if (block == null)
            {
                block = new CustomField();
            }
            byte[] buffer = new byte[m_Size];
            if (offset > m_Fs.Length)
            {
                m_Block1Pos = offset;
                m_Block1Size = 0;
                return m_Block1Size;
            }
            m_Fs.Seek(offset, SeekOrigin.Begin);
            // The last block of the file may be short. m_Block1Size then limits how much of it is
            // copied out.
            m_Block1Size = m_Fs.Read(buffer, 0, m_Size);
            m_Block1Pos = offset;
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            m_Block1 = (CustomField)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CustomField));
            gch.Free();
            return m_Block1Size;
        }

        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            if (m_Fs != null)
            {
                m_Fs.Dispose();
                m_Fs = null;
            }
        }

        /// <summary> Current file length. </summary>
        public long Length
        {
            get
            {
                if (m_Fs == null)
                    return 0;
                return m_Fs.Length;
            }
        }

        #region IDisposable Members

        /// <summary> Dispose function. </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    if (this.m_Fs != null)
                        m_Fs.Dispose();
                    m_Fs = null;
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
        #endregion
    }
    
    /// <summary> Class for Result stored to file. </summary>
    public class Int32BlockReader
    {
        /// <summary> File data block. </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class CustomField
        {
            /// <summary> Data block constructor. </summary>
            public CustomField() { }

            /// <summary> Data block buffer. </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public int[] pole = new int[1000];
        }

        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 4;

        /// <summary> Current block data. </summary>
        protected CustomField m_Block1;
        /// <summary> Current block data position inside file. </summary>
        protected int m_Block1Pos;
        /// <summary> Current block data size. </summary>
        protected int m_Block1Size;

        /// <summary> Stream to open file. </summary>
        protected System.IO.FileStream m_Fs;

        /// <summary> Current block size. </summary>
        public int m_Size = Marshal.SizeOf(typeof(CustomField));

        /// <summary> Opens File with path = fileName. </summary>
        public void OpenFile(string fileName)
        {
            // Throws if the file is missing. Unlike the other readers there is no Exists check
            // here.
            m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary> Reads block data starting at offset. </summary>
        public int Read(int[] buffer, int offset, int bufferSize)
        {
            // Converts the element count to bytes; each int takes 4 bytes.
            bufferSize = bufferSize * TYPESIZE;
            if (buffer == null)
                return 0;
            if (m_Block1 == null)
                ReadBlock(m_Block1, offset, m_Size);
            return ReadRecordFromBlock(buffer, offset, bufferSize);
        }

        /// <summary> Read one record from block oject.(records with size 1000)  </summary>
        protected int ReadRecordFromBlock(int[] buffer, int offset, int bufferSize)
        {
            int readed1 = 0;

            if ((m_Block1Pos > offset) || (offset >= m_Block1Size + m_Block1Pos))
            {
                ReadBlock(m_Block1, offset, m_Size);
            }
            do
            {
                if (m_Block1Size == 0)
                    return readed1;
                int len1 = m_Block1Pos + m_Block1Size - offset - readed1;
                int len2 = 0;
                if (len1 + readed1 > bufferSize)
                {
                    len2 = bufferSize - readed1;
                }
                else
                {
                    len2 = len1;
                }
                Array.Copy(m_Block1.pole, (offset + readed1 - m_Block1Pos) / TYPESIZE, buffer, readed1 / TYPESIZE, len2 / TYPESIZE);
                readed1 += len2;

                if (readed1 < bufferSize)
                {
                    ReadBlock(m_Block1, offset + readed1, m_Size);
                }
            } while (readed1 != bufferSize && m_Block1Size != 0);

            return readed1;
        }

        /// <summary> Read specified date from file into block. </summary>
        protected int ReadBlock(CustomField block, int offset, int bufferSize)
        {
            if (block == null)
            {
                block = new CustomField();
            }
            byte[] buffer = new byte[m_Size];
            if (offset > m_Fs.Length)
            {
                m_Block1Pos = offset;
                m_Block1Size = 0;
                return m_Block1Size;
            }
            m_Fs.Seek(offset, SeekOrigin.Begin);
            m_Block1Size = m_Fs.Read(buffer, 0, m_Size);
            m_Block1Pos = offset;
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            m_Block1 = (CustomField)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CustomField));
            gch.Free();
            return m_Block1Size;
        }

        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            // Close is called without a null check, so this throws if OpenFile was never called.
            m_Fs.Close();
        }
    }

    /// <summary> Class for Result stored to file. </summary>
    public class Int64BlockFile : IDisposable
    {
        private bool notSavedData = false;
        bool disposed = false;
        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 8;
        /// <summary> Current block data.  </summary>
        protected Field block1;

        /// <summary> Current block data position inside file.  </summary>
        protected int block1Pos;
        /// <summary> Current block data size.  </summary>
        protected int block1Size;

        /// <summary> Stream to open file. </summary>
        protected FileStream fs;
        private BinaryWriter fsf;

        /// <summary> Current block size. </summary>
        public int size = Marshal.SizeOf(typeof(Field));

        /// <summary> Current file length.  </summary>
        public long Length 
        {
            get 
            {
                if (fs == null)
                    return 0;
                return fs.Length; 
            }
        }

        /// <summary> File data block. </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class Field
        {
            /// <summary> Data block constructor. </summary>
            public Field() { }

            /// <summary> Data block buffer. </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public long[] pole = new long[1000];
        }

        /// <summary> Opens File with path = fileName. </summary>        
        public bool OpenFile(string fileName, bool write)
        {
            if (write)
            {
                if (File.Exists(fileName))
                {
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.Open, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
                else
                {
                    fsf = new BinaryWriter(File.Open(fileName, FileMode.CreateNew, FileAccess.Write, FileShare.ReadWrite));
                    fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                    return true;
                }
            }
            else
            {
                // In read mode a missing file makes FileStream throw instead of returning false.
                fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                return true;
            }
        }
        
        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            if (fsf != null)
            {
                fsf.Dispose();
                fsf = null;
            }

            if (fs != null)
            {
                fs.Dispose();
                fs = null;
            }
        }

        /// <summary> Reads block data starting at offset.  </summary>
        public int Read(long[] buffer, int offset, int bufferSize)
        {
            // Converts the element count to bytes; each long takes 8 bytes.
            bufferSize = bufferSize * TYPESIZE;
            if (buffer == null)
                return 0;
            if (block1 == null)
                ReadBlock(block1, offset);
            return ReadRecordFromBlock(buffer, offset, bufferSize);
        }

        /// <summary> Dispose function. </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        /// <summary> Read one record from block oject.(records with size 1000)  </summary>
        protected int ReadRecordFromBlock(long[] buffer, int offset, int bufferSize)
        {
            int readed1 = 0;
            if ((block1Pos > offset) || (offset >= block1Size + block1Pos))
            {
                if (notSavedData)
                {
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                }
                ReadBlock(block1, offset);
            }
            do
            {
                if (block1Size == 0)
                    return readed1;
                int len1 = block1Pos + block1Size - offset - readed1;
                int len2 = 0;
                if (len1 + readed1 > bufferSize)
                {
                    len2 = bufferSize - readed1;
                }
                else
                {
                    len2 = len1;
                }
                Array.Copy(block1.pole, (offset + readed1 - block1Pos) / TYPESIZE, buffer, readed1 / TYPESIZE, len2 / TYPESIZE);
                readed1 += len2;

                if (readed1 < bufferSize)
                {
                    if (notSavedData)
                    {
                        WriteBlock(block1, block1Pos);
                        notSavedData = false;
                    }
                    ReadBlock(block1, offset + readed1);
                }
            } while (readed1 != bufferSize && block1Size != 0);

            return readed1;
        }

        /// <summary> Read specified date from file into block.  </summary>
        protected int ReadBlock(Field block, int offset)
        {
            if (block == null)
            {
                block = new Field();
            }
            byte[] buffer = new byte[size];
            if (offset > fs.Length)
            {
                block1Pos = offset;
                block1Size = 0;
                return block1Size;
            }
            fs.Seek(offset, SeekOrigin.Begin);
            block1Size = fs.Read(buffer, 0, size);
            block1Pos = offset;
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            block1 = (Field)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(Field));
            gch.Free();
            return block1Size;
        }


        /// <summary> Writes block data starting at offset.  </summary>                
        public bool Write(long[] buffer, int offset, int bufferSize)
        {
            // offset is in bytes. Each element is written as 8 bytes at that position.
            fsf.Seek(offset, SeekOrigin.Begin);
            for (int i = 0; i < bufferSize; i++)
            {
                fsf.Write(buffer[i]);
            }
            fsf.Flush();
            block1 = null;
            return true;
        }

        /// <summary> Write one record to block oject.(records with size 1000) </summary>
        private bool WriteRecordIntoBlock(long[] buffer, int offset, int bufferSize)
        {
            int written = 0;

            if (block1 == null)
            {
                block1 = new Field();
                block1Pos = 0;
                block1Size = size;
            }
            if ((block1Pos > offset) || (offset >= size + block1Pos))
            {
                if (notSavedData)
                {
                    WriteBlock(block1, block1Pos);
                }

                if (offset > fs.Length)
                {
                    block1 = new Field();
                    block1Pos = offset;
                    block1Size = size;
                }
                else
                {
                    ReadBlock(block1, offset);
                    block1Size = size;
                }
            }
            do
            {
                int len1 = block1Pos + size - offset - written;
                int len2 = 0;
                if (len1 < bufferSize)
                {
                    len2 = len1;
                }
                else
                {
                    len2 = bufferSize - written;
                }
                // Byte offsets divided by 8 give the element indices in both arrays.
                Array.Copy(buffer, written / TYPESIZE, block1.pole, (offset + written - block1Pos) / TYPESIZE, len2 / TYPESIZE);
                notSavedData = true;

                written += len2;
                if (written < bufferSize)
                {
                    WriteBlock(block1, block1Pos);
                    notSavedData = false;
                    ReadBlock(block1, offset + written);
                    block1Size = size;
                }
            } while (written != bufferSize);
            return true;
        }

        /// <summary> Write specified date from block int file.  </summary>  
        protected int WriteBlock(Field block, int offset)
        {
            return 0;
        }
        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    if (fsf != null)
                    {
                        fsf.Dispose();
                        fsf = null;
                    }
                    if (fs != null)
                    {
                        fs.Dispose();
                        fs = null;
                    }
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
    }

    /// <summary> Class for Result stored to file. </summary>
    public class Int64BlockReader : IDisposable
    {
        /// <summary> File data block. </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public class CustomField
        {
            /// <summary> Data block constructor. </summary>
            public CustomField() { }

            /// <summary> Data block buffer. </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1000)]
            public long[] pole = new long[1000];
        }

        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 8;

        /// <summary> Current block data. </summary>
        protected CustomField m_Block1;
        /// <summary> Current block data position inside file. </summary>
        protected int m_Block1Pos;
        /// <summary> Current block data size. </summary>
        protected int m_Block1Size;

        /// <summary> Stream to open file. </summary>
        protected System.IO.FileStream m_Fs;
        private bool disposed = false;

        /// <summary> Current block size. </summary>
        public int m_Size = Marshal.SizeOf(typeof(CustomField));
        
        /// <summary> Opens File with path = fileName. </summary>
        public bool OpenFile(string fileName)
        {
            if (System.IO.File.Exists(fileName))
            {
                m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                return true;
            }
            return false;
        }

        /// <summary> Get opened file name. </summary>
        public string FileName()
        {
            // Throws if no file is open.
            return m_Fs.Name;
        }
        
        /// <summary> Reads block data starting at offset. </summary>
        public int Read(long[] buffer, int offset, int bufferSize)
        {
            // Converts the element count to bytes; each long takes 8 bytes.
            bufferSize = bufferSize * TYPESIZE;
            if (buffer == null)
                return 0;
            if (m_Block1 == null)
                ReadBlock(m_Block1, offset, m_Size);
            return ReadRecordFromBlock(buffer, offset, bufferSize);
        }

        /// <summary> Read one record from block oject.(records with size 1000)  </summary>
        protected int ReadRecordFromBlock(long[] buffer, int offset, int bufferSize)
        {
            int readed1 = 0;

            if ((m_Block1Pos > offset) || (offset >= m_Block1Size + m_Block1Pos))
            {
                ReadBlock(m_Block1, offset, m_Size);
            }
            do
            {
                if (m_Block1Size == 0)
                    return readed1;
                int len1 = m_Block1Pos + m_Block1Size - offset - readed1;
                int len2 = 0;
                if (len1 + readed1 > bufferSize)
                {
                    len2 = bufferSize - readed1;
                }
                else
                {
                    len2 = len1;
                }
                Array.Copy(m_Block1.pole, (offset + readed1 - m_Block1Pos) / TYPESIZE, buffer, readed1 / TYPESIZE, len2 / TYPESIZE);
                readed1 += len2;

                if (readed1 < bufferSize)
                {
                    ReadBlock(m_Block1, offset + readed1, m_Size);
                }
            } while (readed1 != bufferSize && m_Block1Size != 0);
            return readed1;
        }

        /// <summary> Read specified date from file into block. </summary>
        protected int ReadBlock(CustomField block, int offset, int bufferSize)
        {
            if (block == null)
            {
                block = new CustomField();
            }
            byte[] buffer = new byte[m_Size];
            if (offset > m_Fs.Length)
            {
                m_Block1Pos = offset;
                m_Block1Size = 0;
                return m_Block1Size;
            }
            m_Fs.Seek(offset, SeekOrigin.Begin);
            m_Block1Size = m_Fs.Read(buffer, 0, m_Size);
            m_Block1Pos = offset;
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            m_Block1 = (CustomField)Marshal.PtrToStructure(gch.AddrOfPinnedObject(), typeof(CustomField));
            gch.Free();
            return m_Block1Size;
        }

        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            m_Fs.Close();
        }

         /// <summary> Dispose function. </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this.disposed)
            {
                // If disposing equals true, dispose all managed and unmanaged resources.
                if (disposing)
                {
                    if (this.m_Fs != null)
                        m_Fs.Dispose();
                    m_Fs = null;
                }
                // Note disposing has been done.
                disposed = true;
            }
        }
    }

    /// <summary> Class for Result stored to file. </summary>
    public class UnknownBlockReader
    {
        /// <summary> Data type size in bytes. </summary>
        protected const int TYPESIZE = 8;

        /// <summary> Current block data position inside file. </summary>
        protected int m_Block1Pos;
        /// <summary> Current block data size. </summary>
        protected int m_Block1Size;

        /// <summary> Stream to open file. </summary>
        protected System.IO.FileStream m_Fs;

        /// <summary> Opens File with path = fileName. </summary>
        public void OpenFile(string fileName)
        {
            m_Fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
        }

        /// <summary> Read data from file into block. </summary>
        public int Read(ref object block, Type t, int size, int offset)
        {
            // size must be at least the marshalled size of t. PtrToStructure reads that many bytes
            // from the buffer.
            byte[] buffer = new byte[size];
            // Past the end of the file, block is left unchanged and 0 is returned.
            if (offset > m_Fs.Length)
            {
                m_Block1Pos = offset;
                m_Block1Size = 0;
                return m_Block1Size;
            }
            m_Fs.Seek(offset, SeekOrigin.Begin);
            // A short read leaves the tail of the buffer zeroed, so trailing fields of t come out
            // as zero.
            m_Block1Size = m_Fs.Read(buffer, 0, size);
            m_Block1Pos = offset;
            GCHandle gch = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            block = Marshal.PtrToStructure(gch.AddrOfPinnedObject(), t);
            gch.Free();
            return m_Block1Size;
        }

        /// <summary> Closes fs. </summary>
        public void CloseFile()
        {
            m_Fs.Close();
        }
    }
}
