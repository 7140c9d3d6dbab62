/*
 * Checks that BGMDeflostAnsyc writes the bytes of bgm1 alternately with the bytes it decodes from
 * bgm2.
 */
using System.IO;
using System.Threading.Tasks;
using System.Linq;
using Xunit;
using Zenvatro.Extension;

namespace SelfDecombine.Tests
{
    public class ExtensionsTests
    {
        [Fact]
        public async Task BGMDeflostRestoresInterleavedFile()
        {
            // 全記号の頻度 0x0100、記号数 3、読み飛ばす1バイト、符号 (1, 2, 3 を1ビット右へずらしたもの)
            var bgm2 = System.Linq.Enumerable.Repeat(new byte[] { 0x01, 0x00 }, 256).SelectMany(b => b)
                .Concat(new byte[] { 0, 0, 0, 3, 0, 0x00, 0x81, 0x01, 0x80 }).ToArray();
            // Each of these three bytes is followed in the output by one decoded byte.
            var bgm1 = new byte[] { 10, 20, 30 };
            string path = Path.GetTempFileName();
            int max = 0;

            Assert.True(await Extensions.BGMDeflostAnsyc(new MemoryStream(bgm1), new MemoryStream(bgm2), path, m => max = m, p => { }));

            // 1, 2, 3 を2段階で積分すると 1, 2, 5
            Assert.Equal(new byte[] { 10, 1, 20, 2, 30, 5 }, File.ReadAllBytes(path));
            // The reported maximum matches the symbol count 3 stored in bgm2.
            Assert.Equal(3, max);
            File.Delete(path);
        }
    }
}
