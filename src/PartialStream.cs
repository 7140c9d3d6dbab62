/*
 * Exposes a window of a seekable base stream, given by a start offset and a length, as a stream
 * whose positions begin at zero. _position holds the absolute position in the base stream, and
 * Position subtracts the start from it. Reads and block writes are clipped at the window end,
 * while WriteByte may grow the window. Several instances can share one base stream, as SplitItem
 * does. Reseek moves the base back to this instance's position after another user has moved it.
 */
using System;
using System.IO;

namespace Zenvatro.FileManger
{
    /// <summary>ストリームの一部分にアクセスすることを可能にするクラスです。</summary>
    public sealed class PartialStream : Stream
    {
        private Stream _base;
        private long _length;
        private long _begin;
        /// <summary>
        /// Absolute offset in the base stream, not relative to the window.
        /// </summary>
        private long _position;

        /// <summary>指定したストリームの指定した領域の内容を取得する<see cref="PartialStream"/>クラスを初期化します。</summary>
        /// <param name="BaseStream">アクセス対象の<see cref="Stream"/></param>
        /// <param name="BeginPosition">アクセスを開始する先頭位置</param>
        /// <param name="Length">アクセスする長さ</param>
        /// <exception cref="ArgumentException"><paramref name="BaseStream"/>でシークをサポートしていないストリームが指定されました</exception>
        public PartialStream(Stream BaseStream, long BeginPosition, long Length)
        {
            if (!BaseStream.CanSeek)
            {
                throw new ArgumentException("BaseStreamに指定するストリームは、シークをサポートする必要があります。", "BaseStream");
            }
            _base = BaseStream;
            _length = Length;
            _begin = BeginPosition;
            _position = BeginPosition;
            // Positions the base at the window start so that reading can begin without a separate
            // Seek.
            _base.Seek(BeginPosition, SeekOrigin.Begin);
        }

        /// <summary>現在のストリームが読み取り可能かどうかを示す値を取得します。</summary>
        /// <returns>現在のストリームが読み取りをサポートする場合は true。それ以外の場合は false</returns>
        public override bool CanRead
        {
            get { return _base.CanRead; }
        }

        /// <summary>現在のストリームがシーク可能かどうかを示す値を取得します。</summary>
        /// <returns>現在のストリームがシークをサポートする場合は true。それ以外の場合は false</returns>
        public override bool CanSeek
        {
            get { return _base.CanSeek; }
        }

        /// <summary>現在のストリームが書き込み可能かどうかを示す値を取得します。</summary>
        /// <returns>現在のストリームが書き込みをサポートする場合は true。それ以外の場合は false</returns>
        public override bool CanWrite
        {
            get { return _base.CanWrite; }
        }

        /// <summary>このストリームのバッファをクリアし、すべてのバッファ データを基になるデバイスに書き込みます。</summary>
        public override void Flush()
        {
            _base.Flush();
        }

        /// <summary>ストリームの長さ (バイト単位) を取得します。</summary>
        /// <returns>ストリームの長さ (バイト単位)</returns>
        public override long Length
        {
            get { return _length; }
        }

        /// <summary>ストリームの先頭から現在の位置までの範囲でストリームの現在の位置を取得または設定します。</summary>
        /// <returns>ストリームの先頭から現在の位置までの範囲でのストリームの現在の位置</returns>
        public override long Position
        {
            get { return _position - _begin; }
            set { _base.Position = _position = (value + _begin); }
        }

        /// <summary>ストリーム内の現在位置を設定します。</summary>
        /// <returns>新しいストリーム内の現在位置</returns>
        /// <param name="offset">新しい位置</param>
        /// <param name="origin">新しい位置の基準として origin から使用する場所を示す <see cref="System.IO.SeekOrigin"/> のバイト オフセット</param>
        /// <exception cref="T:System.ArgumentException">origin に無効な <see cref="System.IO.SeekOrigin"/> の値が含まれています。</exception>
        public override long Seek(long offset, SeekOrigin origin)
        {
            // Every origin is converted to an absolute Begin seek on the base. Current uses this
            // instance's _position rather than the base's, and End counts from the window end. The
            // result is relative to the window start.
            switch (origin)
            {
                case SeekOrigin.Begin:
                    return (_position = _base.Seek(_begin + offset, SeekOrigin.Begin)) - _begin;
                case SeekOrigin.Current:
                    return (_position = _base.Seek(_position + offset, SeekOrigin.Begin)) - _begin;
                case SeekOrigin.End:
                    return (_position = _base.Seek(_begin + _length + offset, SeekOrigin.Begin)) - _begin;
                default:
                    throw new ArgumentException("引数の値が無効です。", "origin");
            }
        }

        /// <summary>ストリームの長さを設定します。</summary>
        public override void SetLength(long value)
        {
            // Changes only the window length; the base stream's length is untouched.
            _length = value;
        }

        /// <summary>基になるストリームからバイト シーケンスを読み取ります。</summary>
        public override int Read(byte[] buffer, int offset, int count)
        {
            // The request is clipped to the window end using the base's actual position. For
            // example, with start 100, length 50 and the base at 140, a request for 20 bytes reads
            // 10.
            int read = _base.Read(buffer, offset, _base.Position + count < _begin + _length ? count : (int)(_begin + _length - _base.Position));
            _position += read;
            return read;
        }

        /// <summary>基になるストリームにバイト シーケンスを書き込みます。</summary>
        public override void Write(byte[] buffer, int offset, int count)
        {
            int write = _base.Position + count < _begin + _length ? count : (int)(_begin + _length - _base.Position);
            _base.Write(buffer, offset, write);
            _position += write;
        }

        public override int ReadByte()
        {
            // Returns -1 at the window end even when the base stream has more data.
            if (_base.Position >= _begin + _length)
            {
                return -1;
            }
            int value = _base.ReadByte();
            if (value != -1) { _position++; }
            return value;
        }

        public override void WriteByte(byte value)
        {
            _base.WriteByte(value);
            _position++;
            // Writing past the window end extends _length so that the window covers the new byte.
            if (_base.Position > _begin + _length)
            {
                _length = _base.Position - _begin;
            }
        }

        /// <summary>
        /// Returns the restored position relative to the window start.
        /// </summary>
        public long Reseek()
        {
            return _base.Seek(_position, SeekOrigin.Begin) - _begin;
        }
    }
}
