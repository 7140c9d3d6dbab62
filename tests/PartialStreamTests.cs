/*
 * The PartialStream covers bytes 10 to 29 of a 100-byte source but counts its own positions from
 * 0.
 */
using System.IO;
using System.Linq;
using Xunit;
using Zenvatro.FileManger;

namespace SelfDecombine.Tests
{
    public class PartialStreamTests
    {
        [Fact]
        public void ReadsSeeksAndFollowsPosition()
        {
            var stream = new PartialStream(new MemoryStream(Enumerable.Range(0, 100).Select(i => (byte)i).ToArray()), 10, 20);
            var buffer = new byte[50];

            // A read stops at the 20-byte length even when 50 bytes are requested, and ReadByte
            // then returns -1.
            Assert.Equal(20, stream.Read(buffer, 0, 50));
            Assert.Equal(29, buffer[19]);
            Assert.Equal(-1, stream.ReadByte());

            Assert.Equal(0, stream.Seek(0, SeekOrigin.Begin));
            Assert.Equal(10, stream.ReadByte());
            Assert.Equal(1, stream.Position);
            // Seeks are relative to the window: from 1, +5 gives 6 and then 11; from End, -2 gives
            // 18, which reads source byte 28.
            Assert.Equal(6, stream.Seek(5, SeekOrigin.Current));
            Assert.Equal(11, stream.Seek(5, SeekOrigin.Current));
            Assert.Equal(11, stream.Position);
            Assert.Equal(18, stream.Seek(-2, SeekOrigin.End));
            Assert.Equal(28, stream.ReadByte());
        }
    }
}
