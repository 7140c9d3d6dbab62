/*
 * Tests Combiner on a hand-built archive: the header int, the item count, then for each item its
 * data length, a one-byte name length and the name, followed by all item data in order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using Zenvatro.FileManger;

namespace SelfDecombine.Tests
{
    public class CombinerTests
    {
        // フォルダ、その中のファイル、フォルダの終わり、最上位のファイル
        static MemoryStream Archive(int header = 0x6375796D)
        {
            // An item with an empty name marks the end of the current folder, so b.txt lands back
            // at the top level.
            var items = new[] { Tuple.Create("dir", ""), Tuple.Create("a.txt", "abc"), Tuple.Create("", ""), Tuple.Create("b.txt", "de") };
            var stream = new MemoryStream();
            var writer = new BinaryWriter(stream);
            // The default header is the value SplitItemCollection accepts; WrongHeaderThrows
            // passes another one and expects ArgumentException.
            writer.Write(header);
            writer.Write(items.Length);
            foreach (var item in items)
            {
                writer.Write(item.Item2.Length);
                writer.Write((byte)item.Item1.Length);
                // Each char is written as a 16-bit short, so a name of n chars takes 2n bytes
                // after its length byte.
                foreach (char c in item.Item1) { writer.Write((short)c); }
            }
            foreach (var item in items) { writer.Write(Encoding.ASCII.GetBytes(item.Item2)); }
            return stream;
        }

        [Fact]
        public void DecombineWritesFoldersAndFilesBelowCurrentFolder()
        {
            using (var source = new SplitItemCollection(Archive(), true))
            {
                Assert.Equal(new[] { "./dir", "./dir/a.txt", "./dir/", "./b.txt" }, source.Select(item => item.InnerPath));
                TempFolder.Run(() =>
                {
                    int max = 0;
                    var names = new List<string>();
                    // The existing file is longer than "de", so the later assertion passes only if
                    // the old file is truncated.
                    File.WriteAllText("b.txt", "old content"); // 元より短いファイルで上書きする
                    // The maximum is the item count, 4, but only the folder and the two files
                    // report their names, not the folder-end item.
                    Assert.True(Combiner.Decombine(source, m => max = m, (i, name) => names.Add(name)));

                    Assert.Equal(4, max);
                    Assert.Equal(new[] { "dir", "a.txt", "b.txt" }, names);
                    Assert.Equal("abc", File.ReadAllText("dir/a.txt"));
                    Assert.Equal("de", File.ReadAllText("b.txt"));
                });
            }
        }

        [Fact]
        public void WrongHeaderThrows()
        {
            Assert.Throws<ArgumentException>(() => new SplitItemCollection(Archive(0x12345678), true));
        }
    }
}
