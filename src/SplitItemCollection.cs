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
            return _length == 0 ? null : new PartialStream(_baseStream, _position, _length);
        }

        public PartialStream GetStream(bool ReturnNull)
        {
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
            BinaryReader _read = new BinaryReader(_stream);
            if (_read.ReadInt32() != 0x6375796D) { throw new ArgumentException("不正なファイルフォーマットのストリームが指定されました。", "BaseStream"); }
            _length = _read.ReadInt32();
            if (_length < 0) { throw new ArgumentException("不正なファイルフォーマットのストリームが指定されました。", "BaseStream"); }
            string[] name = new string[_length];
            int[] lengs = new int[_length];
            _data = new SplitItem[_length];
            int i;
            for (i = 0; i < _length; i++)
            {
                lengs[i] = _read.ReadInt32();
                name[i] = ReadString(_read);
            }
            long pos = _stream.Position;
            string path = ".";
            for (int j = 0; j < _length; j++)
            {
                _data[j] = new SplitItem(name[j], path + "/" + name[j], _stream, pos, lengs[j], j);
                if (lengs[j] == 0)
                {
                    if (name[j] != "") { path += "/" + name[j]; }
                    else { path = path.Remove(path.LastIndexOfAny(new[] { '/' })); }
                }
                pos += lengs[j];
            }

            _auto = DisposeTogether;
        }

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
            if (_auto && _stream != null) { _stream.Close(); }
        }


        private static string ReadString(BinaryReader _read)
        {
            int length = _read.ReadByte();
            char[] chars = new char[length];
            for (int i = 0; i < length; i++) { chars[i] = (char)_read.ReadInt16(); }
            return new string(chars);
        }


    }

}
