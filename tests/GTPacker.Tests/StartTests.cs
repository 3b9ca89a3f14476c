/*
 * Covers start-up and settings behaviour: the initial tree, model and labels, the language switch
 * and its persistence, and the command-box templates. It also covers a command-line mode, run as a
 * separate mono process, that copies a folder's files flat. The UI tests run inside Run and reach
 * controls by name. The command-line test uses no form and checks files, the exit code and the
 * error output instead.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class StartTests
    {
        [Fact]
        public void J1_StartShowsFiveRootsFourModelsAndEnglishLabels()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                TreeView tree = Get<TreeView>(form, "treeView1");
                // The five roots, in this fixed order.
                Assert.Equal(new[] { "Image RAM", "FROM2", "GPRAM", "GPFROM", "MACRO" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                ComboBox model = Get<ComboBox>(form, "comboBoxModel");
                Assert.Equal(4, model.Items.Count);
                // The default model, its X pitch, native colour and compensation all show at
                // start.
                Assert.Equal("GT800X480A-C903P", model.Text);
                Assert.Equal("0.1926", Get<TextBox>(form, "textBoxPitchX").Text);
                Assert.Equal("(Color24)", Get<Label>(form, "ColorNativeFormat").Text);
                Assert.Equal("Export File", Get<Button>(form, "buttonMap").Text);
                Assert.Equal("No Compensate", Get<ComboBox>(form, "comboBoxCompensate").Text);
            });
        }

        private static Process Collect(string folder, out string errors)
        {
            // Runs GTPacker.exe from the test folder under mono, with the folder as its only
            // argument.
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "GTPacker.exe") + "\" \"" + folder + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardError = true;
            Process process = Process.Start(start);
            // Error output is read to its end before waiting, so a full pipe cannot stall the
            // child. The run must end within 60 seconds.
            errors = process.StandardError.ReadToEnd();
            Assert.True(process.WaitForExit(60000));
            return process;
        }

        [Fact]
        public void J2_CollectFilesCopiesFlatKeepingTheFirstOfAName()
        {
            // A fresh folder under the temp path keeps runs apart. It is deleted at the end.
            string root = Path.Combine(Path.GetTempPath(), "gtcollect-" + System.Guid.NewGuid().ToString("N"));
            string folder = Path.Combine(root, "work");
            Directory.CreateDirectory(Path.Combine(folder, "a"));
            Directory.CreateDirectory(Path.Combine(folder, "b"));
            // Files of the folder itself are copied before those of its subfolders.
            File.WriteAllText(Path.Combine(folder, "same.txt"), "first");
            File.WriteAllText(Path.Combine(folder, "a", "one.txt"), "1");
            File.WriteAllText(Path.Combine(folder, "a", "same.txt"), "second");
            File.WriteAllText(Path.Combine(folder, "b", "two.txt"), "2");

            string errors;
            // The error output becomes the failure message if the exit code is not 0.
            Assert.True(Collect(folder, out errors).ExitCode == 0, errors);

            string copy = Path.Combine(root, "--Copy--");
            // Copies land in --Copy-- beside the given folder, with no subfolders. same.txt holds
            // "first", from the top folder.
            Assert.Equal(new[] { "one.txt", "same.txt", "two.txt" }, Directory.GetFiles(copy).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal("first", File.ReadAllText(Path.Combine(copy, "same.txt")));

            // A missing folder ends with no window and nothing copied, its error on the error
            // output and exit code 1.
            Assert.Equal(1, Collect(Path.Combine(root, "missing"), out errors).ExitCode);
            Assert.Contains("missing", errors);
            // Still three files: the failed run added nothing.
            Assert.Equal(3, Directory.GetFiles(copy).Length);
            Directory.Delete(root, true);
        }

        [Fact]
        public void J11_LanguageSwitchesLabelsAndKeepsTheCompensationChoice()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                ComboBox compensate = Get<ComboBox>(form, "comboBoxCompensate");
                // Index 0 is X Compensate, and it must stay selected as the labels change.
                compensate.SelectedIndex = 0;
                // Checking one language unchecks the other and relabels buttons, the tree's
                // context menu and the compensation list.
                Get<ToolStripMenuItem>(form, "japaneseToolStripMenuItem").Checked = true;
                Assert.False(Get<ToolStripMenuItem>(form, "englishToolStripMenuItem").Checked);
                Assert.Equal("ファイルに保存", Get<Button>(form, "buttonMap").Text);
                Assert.Equal("フォルダを追加", Get<ContextMenuStrip>(form, "contextMenuStrip1").Items[0].Text);
                Assert.Equal("X 補正", compensate.Text);

                Get<ToolStripMenuItem>(form, "englishToolStripMenuItem").Checked = true;
                Assert.False(Get<ToolStripMenuItem>(form, "japaneseToolStripMenuItem").Checked);
                Assert.Equal("Export File", Get<Button>(form, "buttonMap").Text);
                Assert.Equal("X Compensate", compensate.Text);

                // The choice is kept in config.txt for the next start.
                Get<ToolStripMenuItem>(form, "japaneseToolStripMenuItem").Checked = true;
                // Closing saves the choice, so the next form starts in Japanese.
                form.Close();
                Assert.Equal("ファイルに保存", Get<Button>(NewForm(), "buttonMap").Text);
            });
        }

        [Fact]
        public void J12_CommandTemplatesFillTheCommandBox()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                TextBox command = Get<TextBox>(form, "txtCmd");
                // Template items, reached by menu position, replace the command box's text each
                // time.
                command.ContextMenu.MenuItems[0].MenuItems[1].PerformClick();
                Assert.Equal("[1fh 5eh 01h 00h 00h] ' Start FROM MACRO1", command.Text);
                command.ContextMenu.MenuItems[5].MenuItems[4].PerformClick();
                Assert.Equal("[1fh 4bh 70h 10h 04h] \r\n ' Touch Setting Package = 4\r\n ' F1.20 or Later is required.", command.Text);
                // The touch package item of the tool strip fills in its own template.
                Get<ToolStripMenuItem>(form, "no2ToolStripMenuItem1").PerformClick();
                Assert.Equal("[1fh 4bh 70h 10h 02h] ' Touch Setting Package=2\r\n 'F1.20 or Later", command.Text);
            });
        }
    }
}
