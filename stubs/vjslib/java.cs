// STAND-IN for J#'s vjslib (not served by any registry): just the java.io file streams and the
// java.util.zip streams that RLArchive calls, with sbyte[] buffers and read returning -1 at the
// end as in Java. The zip work is handed on to System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;

namespace java.io
{
    /// <summary>Reads a file.</summary>
    public class FileInputStream
    {
        internal readonly Stream stream;

        public FileInputStream(string name)
        {
            stream = new FileStream(name, FileMode.Open, FileAccess.Read);
        }

        public int read(sbyte[] b, int off, int len)
        {
            return java.util.zip.Bytes.Read(stream, b, off, len);
        }

        public void close()
        {
            stream.Dispose();
        }
    }

    /// <summary>Writes a file, replacing it.</summary>
    public class FileOutputStream
    {
        internal readonly Stream stream;

        public FileOutputStream(string name)
        {
            stream = new FileStream(name, FileMode.Create, FileAccess.Write);
        }

        public void write(sbyte[] b, int off, int len)
        {
            stream.Write((byte[])(Array)b, off, len);
        }

        public void close()
        {
            stream.Dispose();
        }
    }
}

namespace java.util.zip
{
    using java.io;

    internal static class Bytes
    {
        // Java's contract: the count read, or -1 at the end of the data.
        internal static int Read(Stream stream, sbyte[] b, int off, int len)
        {
            if (len == 0)
            {
                return 0;
            }
            int n = stream.Read((byte[])(Array)b, off, len);
            return n == 0 ? -1 : n;
        }
    }

    /// <summary>One entry of a zip archive; a name ending in '/' is a folder.</summary>
    public class ZipEntry
    {
        public const int DEFLATED = 8;

        private readonly string name;
        internal int method = DEFLATED;

        public ZipEntry(string name)
        {
            this.name = name;
        }

        public string getName()
        {
            return name;
        }

        public bool isDirectory()
        {
            return name.EndsWith("/");
        }

        public void setMethod(int method)
        {
            this.method = method;
        }
    }

    /// <summary>Reads the entries of a zip archive in order.</summary>
    public class ZipInputStream
    {
        private readonly FileInputStream input;
        private readonly ZipArchive archive;
        private int next;
        private Stream current;

        public ZipInputStream(FileInputStream input)
        {
            this.input = input;
            archive = new ZipArchive(input.stream, ZipArchiveMode.Read, true);
        }

        public ZipEntry getNextEntry()
        {
            closeEntry();
            if (next >= archive.Entries.Count)
            {
                return null;
            }
            ZipArchiveEntry entry = archive.Entries[next++];
            current = entry.Open();
            return new ZipEntry(entry.FullName);
        }

        public int read(sbyte[] b, int off, int len)
        {
            return current == null ? -1 : Bytes.Read(current, b, off, len);
        }

        public void closeEntry()
        {
            if (current != null)
            {
                current.Dispose();
                current = null;
            }
        }

        public void close()
        {
            closeEntry();
            archive.Dispose();
            input.close();
        }
    }

    /// <summary>Writes a zip archive entry by entry.</summary>
    public class ZipOutputStream
    {
        private readonly FileOutputStream output;
        private readonly ZipArchive archive;
        private Stream current;

        public ZipOutputStream(FileOutputStream output)
        {
            this.output = output;
            archive = new ZipArchive(output.stream, ZipArchiveMode.Create, true);
        }

        public void putNextEntry(ZipEntry e)
        {
            closeEntry();
            CompressionLevel level = e.method == ZipEntry.DEFLATED ? CompressionLevel.Optimal : CompressionLevel.NoCompression;
            current = archive.CreateEntry(e.getName(), level).Open();
        }

        public void write(sbyte[] b, int off, int len)
        {
            current.Write((byte[])(Array)b, off, len);
        }

        public void closeEntry()
        {
            if (current != null)
            {
                current.Dispose();
                current = null;
            }
        }

        public void close()
        {
            closeEntry();
            archive.Dispose();
            output.close();
        }
    }
}
