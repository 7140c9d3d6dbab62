/*
 * Rebuilds a byte file from two streams. Deflost decodes the second stream with a 256-symbol
 * frequency table, in the manner of a range coder. Integrate turns the decoded deltas back into
 * values with running sums. Combine puts one byte from the first stream before each resulting
 * byte. The Iterator delegates are lazy, so nothing is read until BGMDeflost finally passes in the
 * output file's WriteByte.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Zenvatro.Extension
{
    public static class Extensions
    {
        public static Iterator<byte> Deflost(this Stream iStr, Action<int> maxSet, Action<int> progress)
        {
            return new Iterator<byte>(action =>
            {
                // The header holds 256 big-endian 16-bit symbol counts, then a big-endian 32-bit
                // output length, one skipped byte, and the first four code bytes. Symbol i owns
                // table slots starts[i] through starts[i]+keys[i]-1.
                iStr.Seek(0, SeekOrigin.Begin);
                uint length;
                uint[] keys = new uint[256];
                uint[] starts = new uint[256];
                byte[] table = new byte[0x10000];
                uint start = 0;
                int i, j;
                for (i = 0; i < 256; i++)
                {
                    keys[i] = (uint)(iStr.ReadByte() << 8 | iStr.ReadByte());
                    starts[i] = start;
                    start += keys[i];
                    for (j = 0; j < keys[i]; j++)
                    {
                        table[starts[i] + j] = (byte)i;
                    }
                }
                length = (uint)(iStr.ReadByte() << 24 | iStr.ReadByte() << 16 | iStr.ReadByte() << 8 | iStr.ReadByte());
                maxSet((int)length);
                iStr.ReadByte();
                uint val = (uint)(iStr.ReadByte() << 24 | iStr.ReadByte() << 16 | iStr.ReadByte() << 8 | iStr.ReadByte());
                uint range = 0x80000000;
                int progressed = 0;
                for (uint pos = 0; pos < length; pos++)
                {
                    uint partialRange = range >> 16;
                    // The value of val relative to range picks a slot. For example, with range
                    // 0x80000000, partialRange is 0x8000, and val 0x10000 selects slot 2. Math.Min
                    // keeps the index inside the table.
                    byte key = table[Math.Min(val / partialRange, 0xFFFF)];
                    action(key);
                    val -= starts[key] * partialRange;
                    range = keys[key] * partialRange;
                    // Keeps range at 2^24 or above by shifting in code bytes. Past the end of the
                    // stream, zeros are shifted in.
                    while (range < 0x1000000)
                    {
                        range <<= 8;
                        val <<= 8;
                        var wk = iStr.ReadByte();
                        val |= (uint)(wk == -1 ? 0 : wk);
                    }
                    progressed++;
                    if (progressed % 10000 == 0) progress(progressed);
                }
                iStr.Close();
            });
        }
        public static Iterator<byte> Integrate(this Iterator<byte> iStr)
        {
            return new Iterator<byte>(action =>
            {
                // Keeps two running sums that take turns byte by byte, starting with sum 0, so
                // even and odd bytes form separate channels. BGMDeflost applies this step twice.
                byte[] val = new byte[2];
                byte index = 1;
                iStr(i => {
                    index ^= 1;
                    val[index] += i;
                    action(val[index]);
                });
            });
        }
        public static Iterator<byte> Combine(this Iterator<byte> iStr1, Stream iStr2)
        {
            return new Iterator<byte>(action => {
                iStr1(i => 
                { 
                    action((byte)iStr2.ReadByte()); 
                    action(i); 
                });
            });
        }
        public static bool BGMDeflost(Stream bgm1, Stream bgm2, string outPath, Action<int> maxSet,Action<int> progress) 
        {
            try
            {

                using (var str = File.Create(outPath))
                {
                    Combine(Deflost(bgm2, maxSet, progress).Integrate().Integrate(), bgm1)(str.WriteByte);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ファイルが正常に展開できませんでした。\n内部エラー：\n" + e.Message, "Fictune.自己解凍プログラム", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        public static Task<bool> BGMDeflostAnsyc(Stream bgm1, Stream bgm2, string outPath, Action<int> maxSet, Action<int> progress)
        {
            return Task.Factory.StartNew<bool>(() => BGMDeflost(bgm1, bgm2, outPath, maxSet, progress));
        }
        
        
    }
}
