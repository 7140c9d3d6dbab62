/*
 * Runs the real form in an empty temporary folder. Application.Run returns once the form closes
 * itself, and then the extracted files and the wav must exist.
 */
using System.IO;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SelfDecombine.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void ExtractsArchiveAndRestoresBgmThenCloses()
        {
            var resources = new ResourceManager("SelfDecombine.Properties.Resources", typeof(MainForm).Assembly);
            var bgm1 = (byte[])resources.GetObject("bgm_zenvatro1");
            TempFolder.Run(() =>
            {
                Application.Run(new MainForm());

                Assert.True(File.Exists("data/placeholder.txt"));
                Assert.True(File.Exists("readme.txt"));
                byte[] wav = File.ReadAllBytes("bgm_zenvatro.wav");
                // Each bgm_zenvatro1 byte is paired with one decoded byte, so the wav is twice
                // that length.
                Assert.Equal(2 * bgm1.Length, wav.Length);
                Assert.Equal("RIFF", Encoding.ASCII.GetString(wav, 0, 4));
                Assert.Equal("WAVE", Encoding.ASCII.GetString(wav, 8, 4));
            });
        }
    }
}
