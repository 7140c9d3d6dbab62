/*
 * Extracts a parsed SplitItemCollection onto disk under the current directory. Every directory
 * entry is created first, and then every file entry is copied from its slice of the source stream
 * into a new file. Each output path goes through ResolvePath. Any exception ends the run with an
 * error dialog and a false result. The progress callback receives a running count and the item's
 * name.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Zenvatro.Extension;
using System;
using System.IO;
using System.Linq;

namespace Zenvatro.FileManger
{
    public static class Combiner
    {

        public static bool Decombine(SplitItemCollection source, Action<int> maxSet, Action<int,string> progress)
        {
            int num = 0;
            maxSet(source.Length);
            try
            {
                // End markers are skipped, because they have an empty name and only close a
                // directory level in the listing.
                foreach (SplitItem item in source.Where(item => item.IsDirectory && !item.IsDirectryEnd))
                {
                    Directory.CreateDirectory(ResolvePath(item.InnerPath));
                    progress(++num, item.Name);
                }
                foreach (SplitItem item in source.Where(item => item.IsFile))
                {
                    // File.Create overwrites an existing file. IsFile guarantees a nonzero length,
                    // so GetStream never returns null here.
                    using (var outStream = File.Create(ResolvePath(item.InnerPath)))
                    {
                        using (var inStream = item.GetStream())
                        {
                            inStream.CopyTo(outStream);
                        }
                    }
                    progress(++num,item.Name);
                    
                }
            }
            catch (Exception e)
            {
                MessageBox.Show("ファイルが正常に展開できませんでした。\n内部エラー：\n" + e.Message, "Fictune.自己解凍プログラム", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs Decombine through Task.Factory.StartNew, and the task's result is Decombine's true
        /// or false.
        /// </summary>
        public static Task<bool> DecombineAnsyc(SplitItemCollection source, Action<int> maxSet, Action<int, string> progress)
        {
            return Task.Factory.StartNew<bool>(() => Decombine(source, maxSet, progress));
        }

        private static string ResolvePath(string innerPath)
        {
            string root = Path.GetFullPath(".");
            string rootWithSep = root.EndsWith(Path.DirectorySeparatorChar.ToString()) ? root : root + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(innerPath);
            // Paths are resolved against the process's current directory. For example, "./../x"
            // resolves to its parent and throws, while "./a/b" stays under it. The comparison
            // ignores case.
            if (!string.Equals(full, root, StringComparison.OrdinalIgnoreCase) && !full.StartsWith(rootWithSep, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("展開先のパスが不正です: " + innerPath);
            }
            return full;
        }

        
    }
}
