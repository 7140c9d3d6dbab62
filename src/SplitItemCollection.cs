/*
 * Parses an archive listing from the start of a stream and turns each entry into a SplitItem that
 * points at its byte range in the same stream. Zero-length entries are directory markers. A named
 * one opens a directory level, and an empty-named one closes the innermost level; this is how each
 * entry's InnerPath is built. The collection closes the stream on Dispose only when
 * DisposeTogether is set.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace Zenvatro.FileManger
{
    /// <summary>
    /// 結合されたストリームを分割するための入り口となるインスタンスです。
    /// </summary>
    public class SplitItem
    {
        private readonly string _name;
        private readonly string _path;
        private readonly Stream _baseStream;
        private readonly long _position;
        private readonly long _length;
        private readonly int _index;

        /// <summary>
        /// BeginPosition and Length are absolute byte offsets in BaseStream, and Index is the
        /// entry's place in the listing.
        /// </summary>
        internal SplitItem(string Name, string Path, Stream BaseStream, long BeginPosition, long Length, int Index)
        {
            _name = Name;
            _path = Path;
            _baseStream = BaseStream;
            _position = BeginPosition;
            _length = Length;
            _index = Index;
        }

        /// <summary>
        /// 分割されたストリームを返します。
        /// </summary>
        public PartialStream GetStream()
        {
            // Returns null for directory entries, since they have no data.
            return _length == 0 ? null : new PartialStream(_baseStream, _position, _length);
        }

        public PartialStream GetStream(bool ReturnNull)
        {
            // With ReturnNull false, a zero-length entry yields an empty stream instead of null.
            return ReturnNull && _length == 0 ? null : new PartialStream(_baseStream, _position , _length);
        }

        public string Name
        {
            get { return _name; }
        }

        public string InnerPath
        {
            get { return _path; }
        }

        public bool IsDirectory
        {
            get { return _length == 0; }
        }

        public bool IsFile
        {
            get { return _length != 0; }
        }

        public bool IsDirectryEnd
        {
            // An end marker also counts as IsDirectory, so callers filter it out with this
            // property.
            get { return _length == 0 && _name == ""; }
        }

        public int Index
        {
            get { return _index; }
        }

        public long Length
        {
            get { return _length; }
        }
    }
    
    public class SplitItemCollection : IEnumerable<SplitItem>, IDisposable
    {
        private SplitItem[] _data;
        private int _length;
        private Stream _stream;
        private bool _auto;

        public SplitItemCollection(Stream BaseStream, bool DisposeTogether)
        {
            if (BaseStream == null) { throw new ArgumentNullException("BaseStream", "BaseStreamにnullを指定することはできません。"); }
            BaseStream.Seek(0, SeekOrigin.Begin);
            _stream = BaseStream;
            // BinaryReader reads little-endian. The layout is the int32 signature, an int32 entry
            // count, and then an int32 data length and a name for each entry. After the whole
            // listing, the entries' data follows back to back in listing order.
            BinaryReader reader = new BinaryReader(_stream);
            if (reader.ReadInt32() != 0x6375796D) { throw new ArgumentException("不正なファイルフォーマットのストリームが指定されました。", "BaseStream"); }
            _length = reader.ReadInt32();
            if (_length < 0) { throw new ArgumentException("不正なファイルフォーマットのストリームが指定されました。", "BaseStream"); }
            string[] names = new string[_length];
            int[] lengths = new int[_length];
            _data = new SplitItem[_length];
            int i;
            for (i = 0; i < _length; i++)
            {
                lengths[i] = reader.ReadInt32();
                names[i] = ReadString(reader);
            }
            long pos = _stream.Position;
            string path = ".";
            // Example: entries "a"(0), "f"(10), ""(0) and "g"(5) give the paths ./a, ./a/f, ./a/
            // and ./g. The empty name drops "/a" from the path. The data of f starts at the end of
            // the listing, and the data of g starts 10 bytes later.
            for (int j = 0; j < _length; j++)
            {
                _data[j] = new SplitItem(names[j], path + "/" + names[j], _stream, pos, lengths[j], j);
                if (lengths[j] == 0)
                {
                    if (names[j] != "") { path += "/" + names[j]; }
                    else { path = path.Remove(path.LastIndexOf('/')); }
                }
                pos += lengths[j];
            }

            _auto = DisposeTogether;
        }

        /// <summary>
        /// Opens the file read-only and sets DisposeTogether, so Dispose closes it.
        /// </summary>
        public SplitItemCollection(string path) : this(File.OpenRead(path), true) { }

        public SplitItem this[int Index] { get { return _data[Index]; } }

        public int Length { get { return _length; } }

        public SplitItem[] InnerArray { get { return _data; } }

        public IEnumerator<SplitItem> GetEnumerator()
        {
            for (int i = 0; i < _length; i++)
            {
                yield return _data[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            for (int i = 0; i < _length; i++)
            {
                yield return _data[i];
            }
        }

        public bool DisposeTogether { get { return _auto; } set { _auto = value; } }

        public void Dispose()
        {
            // Closes the stream only when DisposeTogether is true; otherwise the caller keeps
            // ownership.
            if (_auto && _stream != null) { _stream.Close(); }
        }


        private static string ReadString(BinaryReader reader)
        {
            // A name is a one-byte character count, so at most 255, followed by that many 16-bit
            // code units.
            int length = reader.ReadByte();
            char[] chars = new char[length];
            for (int i = 0; i < length; i++) { chars[i] = (char)reader.ReadInt16(); }
            return new string(chars);
        }


    }

}
