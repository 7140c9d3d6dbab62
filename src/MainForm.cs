/*
 * When the form is first shown, it extracts the archive in the source resource into the current
 * folder. Only if that succeeds does it rebuild the wav named by BgmPath from two more resources.
 * It closes either way. Both steps report progress through SetMaximum and SetProgress, which use
 * Invoke to update the controls.
 */
using System;
using System.IO;
using System.Windows.Forms;
using SelfDecombine.Properties;
using Zenvatro.Extension;
using Zenvatro.FileManger;

namespace SelfDecombine
{
    public partial class MainForm : Form
    {
        private const string BgmPath = "bgm_zenvatro.wav";

        public MainForm()
        {
            InitializeComponent();
        }

        // 表示されたらアーカイブを展開し、続けてBGMを復元して閉じる
        private async void MainForm_Shown(object sender, EventArgs e)
        {
            bool succeeded;
            using (var source = new SplitItemCollection(new MemoryStream(Resources.source), true))
            {
                succeeded = await Combiner.DecombineAnsyc(source, SetMaximum, SetProgress);
            }
            if (succeeded)
            {
                nameLabel.Text = BgmPath;
                // This progress callback receives only a value, so the lambda pairs it with
                // BgmPath for the label.
                await Extensions.BGMDeflostAnsyc(new MemoryStream(Resources.bgm_zenvatro1), new MemoryStream(Resources.bgm_zenvatro2), BgmPath, SetMaximum, value => SetProgress(value, BgmPath));
            }
            Close();
        }

        // 作業スレッドから呼ばれるため、Invokeで画面を更新する
        private void SetMaximum(int maximum)
        {
            Invoke((Action)(() => progressBar.Maximum = maximum));
        }

        private void SetProgress(int value, string name)
        {
            Invoke((Action)(() =>
            {
                progressBar.Value = value;
                nameLabel.Text = name;
            }));
        }
    }
}
