// Stand-in for java.io (File, byte and character streams, Serializable, IOException...) over System.IO.
using System;
using System.IO;
using System.Text;

namespace java.io
{
    // Ghost interface java.io.Serializable as IKVM renders it: a value wrapper; classes implement Serializable.__Interface.
    public struct Serializable
    {
        public object __n419d09ce27d40ccf8a2fb2a7;

        public static Serializable Cast(object obj)
        {
            if (obj != null && !IsInstance(obj))
                throw new java.lang.ClassCastException(obj.GetType().FullName + " cannot be cast to java.io.Serializable");
            Serializable s;
            s.__n419d09ce27d40ccf8a2fb2a7 = obj;
            return s;
        }

        public static bool IsInstance(object obj) => obj is __Interface || obj is string || obj is Array || obj is global::System.Exception || obj.GetType().IsPrimitive;

        public object ToObject() => __n419d09ce27d40ccf8a2fb2a7;

        public override string ToString() => java.lang.String.valueOf(__n419d09ce27d40ccf8a2fb2a7);

        public interface __Interface
        {
        }
    }

    public interface Closeable : java.lang.AutoCloseable
    {
    }

    public interface Flushable
    {
        void flush();
    }

    [Serializable] public class IOException : java.lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
        public IOException(string message, global::System.Exception cause) : base(message, cause) { }
        public IOException(global::System.Exception cause) : base(cause) { }
    }

    [Serializable] public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
        internal FileNotFoundException(string message, global::System.Exception cause) : base(message, cause) { }
    }

    [Serializable] public class UnsupportedEncodingException : IOException
    {
        public UnsupportedEncodingException() { }
        public UnsupportedEncodingException(string message) : base(message) { }
    }

    [Serializable] public class EOFException : IOException
    {
        public EOFException() { }
        public EOFException(string message) : base(message) { }
    }

    [Serializable] public class UncheckedIOException : java.lang.RuntimeException
    {
        public UncheckedIOException(string message, IOException cause) : base(message, cause) { }
        public UncheckedIOException(IOException cause) : base(cause) { }
    }

    internal static class IOErrors
    {
        // Runs a System.IO call, giving Java's IOException types for its failures.
        internal static T Run<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (global::System.IO.FileNotFoundException e)
            {
                throw new FileNotFoundException(e.Message, e);
            }
            catch (DirectoryNotFoundException e)
            {
                throw new FileNotFoundException(e.Message, e);
            }
            catch (UnauthorizedAccessException e)
            {
                throw new FileNotFoundException(e.Message, e);
            }
            catch (global::System.IO.IOException e)
            {
                throw new IOException(e.Message, e);
            }
            catch (ObjectDisposedException e)
            {
                throw new IOException("Stream closed", e);
            }
        }

        internal static void Run(Action action) => Run(() => { action(); return 0; });

        internal static Encoding Charset(string charsetName)
        {
            try
            {
                return Encoding.GetEncoding(charsetName);
            }
            catch (ArgumentException)
            {
                throw new UnsupportedEncodingException(charsetName);
            }
        }
    }

    [Serializable]
    public class File : java.lang.Object, java.lang.Comparable, Serializable.__Interface
    {
        public static readonly string separator = Path.DirectorySeparatorChar.ToString();
        public static readonly char separatorChar = Path.DirectorySeparatorChar;
        public static readonly string pathSeparator = Path.PathSeparator.ToString();
        private readonly string path;

        /// <summary>
        /// The pathname is kept exactly as given, while Java's File normalizes it by dropping
        /// duplicate and trailing separators, so getPath, toString, equals and hashCode can differ
        /// from Java for such paths.
        /// </summary>
        public File(string pathname)
        {
            if (pathname == null)
                throw new java.lang.NullPointerException();
            path = pathname;
        }

        /// <summary>
        /// Path.Combine returns the child alone when it is rooted, so new File("/a", "/b") gives /b
        /// here, while Java's File joins the two into /a/b.
        /// </summary>
        public File(string parent, string child) { path = parent == null ? child : Path.Combine(parent, child); }

        public File(File parent, string child) { path = parent == null ? child : Path.Combine(parent.path, child); }

        public string getPath() => path;

        public string getName() => Path.GetFileName(path.TrimEnd('/', '\\'));

        public string getAbsolutePath() => Path.GetFullPath(path);

        public File getAbsoluteFile() => new File(getAbsolutePath());

        /// <summary>
        /// Only makes the path absolute with Path.GetFullPath; unlike Java's getCanonicalPath, it
        /// does not resolve symbolic links.
        /// </summary>
        public string getCanonicalPath() => Path.GetFullPath(path);

        public string getParent()
        {
            string parent = Path.GetDirectoryName(path);
            return string.IsNullOrEmpty(parent) ? null : parent;
        }

        public File getParentFile() => getParent() is string p ? new File(p) : null;

        public bool exists() => global::System.IO.File.Exists(path) || Directory.Exists(path);

        public bool isFile() => global::System.IO.File.Exists(path);

        public bool isDirectory() => Directory.Exists(path);

        public bool canRead()
        {
            if (Directory.Exists(path))
                return true;
            try
            {
                using (global::System.IO.File.OpenRead(path))
                    return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only the read-only attribute is checked, not the access rights that Java's canWrite
        /// tests, so a file the process may not write can still give true here.
        /// </summary>
        public bool canWrite() => exists() && (Directory.Exists(path) || (global::System.IO.File.GetAttributes(path) & FileAttributes.ReadOnly) == 0);

        public long length() => isFile() ? new FileInfo(path).Length : 0L;

        public long lastModified() => exists() ? new DateTimeOffset(global::System.IO.File.GetLastWriteTimeUtc(path)).ToUnixTimeMilliseconds() : 0L;

        public bool delete()
        {
            try
            {
                if (global::System.IO.File.Exists(path))
                    global::System.IO.File.Delete(path);
                else if (Directory.Exists(path))
                    Directory.Delete(path);
                else
                    return false;
                return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        public void deleteOnExit() => AppDomain.CurrentDomain.ProcessExit += (s, e) => delete();

        /// <summary>
        /// Directory.CreateDirectory also creates every missing parent, so mkdir here acts like
        /// Java's mkdirs, while Java's mkdir returns false when the parent is missing; a failure of
        /// CreateDirectory throws a .NET exception instead of giving false as Java does.
        /// </summary>
        public bool mkdir()
        {
            if (exists())
                return false;
            Directory.CreateDirectory(path);
            return true;
        }

        public bool mkdirs() => mkdir();

        public bool createNewFile()
        {
            if (exists())
                return false;
            IOErrors.Run(() => global::System.IO.File.Create(path).Dispose());
            return true;
        }

        /// <summary>
        /// File.Move moves only files, so renaming a directory gives false here, while Java's
        /// renameTo can rename directories.
        /// </summary>
        public bool renameTo(File dest)
        {
            try
            {
                global::System.IO.File.Move(path, dest.path);
                return true;
            }
            catch (global::System.Exception)
            {
                return false;
            }
        }

        public File[] listFiles()
        {
            if (!Directory.Exists(path))
                return null;
            string[] entries = Directory.GetFileSystemEntries(path);
            var files = new File[entries.Length];
            for (int i = 0; i < entries.Length; i++)
                files[i] = new File(entries[i]);
            return files;
        }

        public static File createTempFile(string prefix, string suffix) => createTempFile(prefix, suffix, null);

        public static File createTempFile(string prefix, string suffix, File directory)
        {
            if (prefix == null || prefix.Length < 3)
                throw new java.lang.IllegalArgumentException("Prefix string too short");
            string dir = directory?.path ?? Path.GetTempPath();
            string name = Path.Combine(dir, prefix + Guid.NewGuid().ToString("N").Substring(0, 16) + (suffix ?? ".tmp"));
            IOErrors.Run(() => global::System.IO.File.Create(name).Dispose());
            return new File(name);
        }

        public int compareTo(object o) => string.CompareOrdinal(path, ((File)o).path);

        public override bool equals(object obj) => obj is File f && f.path == path;

        public override int hashCode() => java.lang.String.instancehelper_hashCode(path) ^ 1234321;

        public override string toString() => path;
    }

    public abstract class InputStream : java.lang.Object, Closeable
    {
        public abstract int read();

        public virtual int read(byte[] b) => read(b, 0, b.Length);

        public virtual int read(byte[] b, int off, int len)
        {
            if (len == 0)
                return 0;
            int c = read();
            if (c == -1)
                return -1;
            b[off] = (byte)c;
            int i = 1;
            for (; i < len; i++)
            {
                c = read();
                if (c == -1)
                    break;
                b[off + i] = (byte)c;
            }
            return i;
        }

        public virtual long skip(long n)
        {
            long skipped = 0;
            while (skipped < n && read() != -1)
                skipped++;
            return skipped;
        }

        public virtual int available() => 0;

        public virtual void close() { }

        public virtual bool markSupported() => false;

        // A java.io view of a .NET stream (also the base of FileInputStream).
        public class Wrapper : InputStream
        {
            internal readonly Stream stream;

            public Wrapper(Stream stream) { this.stream = stream; }

            public Stream getStream() => stream;

            public override int read() => IOErrors.Run(() => stream.ReadByte());

            public override int read(byte[] b, int off, int len)
            {
                if (len == 0)
                    return 0;
                int n = IOErrors.Run(() => stream.Read(b, off, len));
                return n == 0 ? -1 : n;
            }

            public override int available() => IOErrors.Run(() => stream.CanSeek ? (int)global::System.Math.Min(int.MaxValue, stream.Length - stream.Position) : 0);

            public override void close() => stream.Dispose();
        }
    }

    public abstract class OutputStream : java.lang.Object, Closeable, Flushable
    {
        public abstract void write(int b);

        public virtual void write(byte[] b) => write(b, 0, b.Length);

        public virtual void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++)
                write(b[off + i]);
        }

        public virtual void flush() { }

        public virtual void close() { }

        // A java.io view of a .NET stream (also the base of FileOutputStream).
        public class Wrapper : OutputStream
        {
            internal readonly Stream stream;

            public Wrapper(Stream stream) { this.stream = stream; }

            public Stream getStream() => stream;

            public override void write(int b) => IOErrors.Run(() => stream.WriteByte((byte)b));

            public override void write(byte[] b, int off, int len) => IOErrors.Run(() => stream.Write(b, off, len));

            public override void flush() => IOErrors.Run(() => stream.Flush());

            public override void close() => stream.Dispose();
        }
    }

    public class FileInputStream : InputStream.Wrapper
    {
        public FileInputStream(File file) : base(Open(file.getPath())) { }

        public FileInputStream(string name) : base(Open(name)) { }

        private static Stream Open(string path)
        {
            if (Directory.Exists(path))
                throw new FileNotFoundException(path + " (Is a directory)");
            return IOErrors.Run(() => (Stream)new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
        }
    }

    public class FileOutputStream : OutputStream.Wrapper
    {
        public FileOutputStream(File file) : this(file.getPath(), false) { }

        public FileOutputStream(File file, bool append) : this(file.getPath(), append) { }

        public FileOutputStream(string name) : this(name, false) { }

        public FileOutputStream(string name, bool append)
            : base(IOErrors.Run(() => (Stream)new FileStream(name, append ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read))) { }
    }

    public class ByteArrayInputStream : InputStream.Wrapper
    {
        public ByteArrayInputStream(byte[] buf) : base(new MemoryStream(buf, false)) { }

        /// <summary>
        /// MemoryStream throws ArgumentException when offset plus length runs past the array, while
        /// Java's constructor cuts the end down to buf.length; markSupported also stays false here,
        /// unlike Java's ByteArrayInputStream, which supports mark and reset.
        /// </summary>
        public ByteArrayInputStream(byte[] buf, int offset, int length) : base(new MemoryStream(buf, offset, length, false)) { }
    }

    public class ByteArrayOutputStream : OutputStream.Wrapper
    {
        public ByteArrayOutputStream() : base(new MemoryStream()) { }

        public ByteArrayOutputStream(int size) : base(new MemoryStream(size)) { }

        public byte[] toByteArray() => ((MemoryStream)stream).ToArray();

        public int size() => (int)stream.Length;

        public void reset() => stream.SetLength(0);

        public string toString(string charsetName) => IOErrors.Charset(charsetName).GetString(toByteArray());

        /// <summary>
        /// Always decodes as UTF-8, while Java's no-argument toString uses the platform default
        /// charset.
        /// </summary>
        public override string toString() => Encoding.UTF8.GetString(toByteArray());

        public override void close() { }
    }

    public class FilterInputStream : InputStream
    {
        protected volatile InputStream @in;

        protected FilterInputStream(InputStream @in) { this.@in = @in; }

        public override int read() => @in.read();

        public override int read(byte[] b, int off, int len) => @in.read(b, off, len);

        public override long skip(long n) => @in.skip(n);

        public override int available() => @in.available();

        public override void close() => @in.close();
    }

    public class FilterOutputStream : OutputStream
    {
        protected OutputStream @out;

        public FilterOutputStream(OutputStream @out) { this.@out = @out; }

        public override void write(int b) => @out.write(b);

        public override void write(byte[] b, int off, int len)
        {
            for (int i = 0; i < len; i++)
                write(b[off + i]);
        }

        public override void flush() => @out.flush();

        public override void close()
        {
            try
            {
                flush();
            }
            finally
            {
                @out.close();
            }
        }
    }

    /// <summary>
    /// Nothing is buffered and the size argument is ignored: reads go straight to the wrapped
    /// stream, and markSupported stays false, while Java's BufferedInputStream returns true and
    /// supports mark and reset, and throws IllegalArgumentException for a size of zero or less.
    /// </summary>
    public class BufferedInputStream : FilterInputStream
    {
        public BufferedInputStream(InputStream @in) : base(@in) { }

        public BufferedInputStream(InputStream @in, int size) : base(@in) { }
    }

    public class BufferedOutputStream : FilterOutputStream
    {
        private readonly MemoryStream buffer = new MemoryStream();
        private readonly int size;

        public BufferedOutputStream(OutputStream @out) : this(@out, 8192) { }

        public BufferedOutputStream(OutputStream @out, int size) : base(@out) { this.size = size; }

        public override void write(int b)
        {
            buffer.WriteByte((byte)b);
            if (buffer.Length >= size)
                FlushBuffer();
        }

        public override void write(byte[] b, int off, int len)
        {
            buffer.Write(b, off, len);
            if (buffer.Length >= size)
                FlushBuffer();
        }

        private void FlushBuffer()
        {
            if (buffer.Length > 0)
                @out.write(buffer.GetBuffer(), 0, (int)buffer.Length);
            buffer.SetLength(0);
        }

        public override void flush()
        {
            FlushBuffer();
            @out.flush();
        }
    }

    public class DataInputStream : FilterInputStream
    {
        public DataInputStream(InputStream @in) : base(@in) { }

        public void readFully(byte[] b) => readFully(b, 0, b.Length);

        public void readFully(byte[] b, int off, int len)
        {
            while (len > 0)
            {
                int n = read(b, off, len);
                if (n < 0)
                    throw new EOFException();
                off += n;
                len -= n;
            }
        }

        public int readInt()
        {
            var b = new byte[4];
            readFully(b);
            return (b[0] << 24) | (b[1] << 16) | (b[2] << 8) | b[3];
        }

        public byte readByte()
        {
            int c = read();
            if (c < 0)
                throw new EOFException();
            return (byte)c;
        }
    }

    public abstract class Reader : java.lang.Object, Closeable
    {
        public abstract int read(char[] cbuf, int off, int len);

        public virtual int read()
        {
            var c = new char[1];
            return read(c, 0, 1) == -1 ? -1 : c[0];
        }

        public virtual int read(char[] cbuf) => read(cbuf, 0, cbuf.Length);

        public abstract void close();
    }

    // Reader over a .NET TextReader (InputStreamReader, StringReader, BufferedReader).
    public class TextReaderWrapper : Reader
    {
        internal TextReader reader;

        protected TextReaderWrapper(TextReader reader) { this.reader = reader; }

        public override int read(char[] cbuf, int off, int len)
        {
            int n = IOErrors.Run(() => reader.Read(cbuf, off, len));
            return n == 0 && len > 0 ? -1 : n;
        }

        public override int read() => IOErrors.Run(() => reader.Read());

        public virtual bool ready() => reader.Peek() >= 0;

        public override void close() => reader.Dispose();
    }

    public class InputStreamReader : TextReaderWrapper
    {
        /// <summary>
        /// Without a charset this reader decodes UTF-8, not the platform default charset that
        /// Java's InputStreamReader uses.
        /// </summary>
        public InputStreamReader(InputStream @in) : this(@in, Encoding.UTF8) { }

        public InputStreamReader(InputStream @in, string charsetName) : this(@in, IOErrors.Charset(charsetName)) { }

        /// <summary>
        /// StreamReader still skips a leading byte order mark that matches the given encoding, such
        /// as the UTF-8 one, even with detection turned off, while Java's InputStreamReader hands
        /// it on as the character U+FEFF.
        /// </summary>
        private InputStreamReader(InputStream @in, Encoding encoding) : base(new StreamReader(new JavaInputStreamAdapter(@in), encoding, false)) { }
    }

    public class StringReader : TextReaderWrapper
    {
        public StringReader(string s) : base(new global::System.IO.StringReader(s)) { }
    }

    public class BufferedReader : TextReaderWrapper
    {
        private readonly Reader source;

        public BufferedReader(Reader @in) : base(@in is TextReaderWrapper w ? w.reader : new ReaderAdapter(@in)) { source = @in; }

        /// <summary>
        /// The size is ignored with no check, while Java's BufferedReader throws
        /// IllegalArgumentException when it is zero or less.
        /// </summary>
        public BufferedReader(Reader @in, int size) : this(@in) { }

        public string readLine() => IOErrors.Run(() => reader.ReadLine());

        public override void close() => source.close();
    }

    // .NET Stream over a java.io.InputStream (for System.IO readers).
    public sealed class JavaInputStreamAdapter : Stream
    {
        private readonly InputStream @in;

        public JavaInputStreamAdapter(InputStream @in) { this.@in = @in; }

        public override bool CanRead => true;
        public override bool CanSeek => false;
        public override bool CanWrite => false;
        public override long Length => throw new NotSupportedException();
        public override long Position { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }
        public override void Flush() { }
        public override int Read(byte[] buffer, int offset, int count)
        {
            int n = @in.read(buffer, offset, count);
            return n < 0 ? 0 : n;
        }
        public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
        public override void SetLength(long value) => throw new NotSupportedException();
        public override void Write(byte[] buffer, int offset, int count) => throw new NotSupportedException();
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                @in.close();
            base.Dispose(disposing);
        }
    }

    internal sealed class ReaderAdapter : TextReader
    {
        private readonly Reader reader;

        internal ReaderAdapter(Reader reader) { this.reader = reader; }

        public override int Read() => reader.read();

        public override int Read(char[] buffer, int index, int count)
        {
            int n = reader.read(buffer, index, count);
            return n < 0 ? 0 : n;
        }
    }
}
