/*
 * Tests exporting the tree's memory areas into one binary plus a text map. Each test builds a
 * Form1 and fills the Image RAM, FROM2, GP RAM and macro roots by dropping temp files or folders.
 * It picks areas with the check boxes, then runs buttonMap_Click (whose file name comes from
 * FileAnswers) or compile(true), which writes temp.bin in the test's working directory. It then
 * compares the bytes, the debug text box and the recorded messages. The last test covers the model
 * combo box and the pitch adjust button.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class ExportTests
    {
        /// <summary>
        /// Each int is cast to a byte, so expected data can be written as plain numbers such as 24
        /// or 65.
        /// </summary>
        private static byte[] Bytes(params int[] values)
        {
            return values.Select(v => (byte)v).ToArray();
        }

        /// <summary>
        /// Exactly the named area boxes are checked and the rest cleared; with no names, all five
        /// are cleared.
        /// </summary>
        private static void Check(Form1 form, params string[] areas)
        {
            foreach (string box in new[] { "checkBoxImageRam", "checkBoxFROM2", "checkBoxGPRAM", "checkBoxGPROM", "checkBoxMacroMem" })
                Get<CheckBox>(form, box).Checked = areas.Contains(box);
        }

        /// <summary>Drops a folder holding the given files on root and gives it a start address.</summary>
        private static TreeNode Folder(Form1 form, TreeNode root, string name, int startAddress, params KeyValuePair<string, byte[]>[] files)
        {
            // Each call makes its own temp directory, so folders built by separate calls never
            // share files.
            string dir = Path.Combine(TempDir(), name);
            Directory.CreateDirectory(dir);
            foreach (KeyValuePair<string, byte[]> file in files)
                File.WriteAllBytes(Path.Combine(dir, file.Key), file.Value);
            Drop(form, root, dir);
            // This takes the node Drop just added as the root's last child and sets the start
            // address on the Folder kept in its Tag.
            TreeNode folder = root.Nodes[root.Nodes.Count - 1];
            ((Folder)folder.Tag).startAddress = startAddress;
            return folder;
        }

        private static KeyValuePair<string, byte[]> F(string name, byte[] data)
        {
            return new KeyValuePair<string, byte[]>(name, data);
        }

        [Fact]
        public void J9_ExportWritesEveryAreaAndTheMap()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                Drop(form, Root(form, "tnImageRAM"), TreeTests.Picture(dir, "red.png", 4, 2, Color.Red));
                byte[] page = Enumerable.Range(1, 0x20).Select(i => (byte)i).ToArray();
                Folder(form, Root(form, "tnFROM2"), "pages", 0xFFF0, F("page.bin", page));
                Drop(form, Root(form, "tnGPRAM"), TreeTests.FileOf(dir, "doc.txt", "HELLO"));
                Drop(form, Root(form, "tnMACRO"),
                    TreeTests.FileOf(dir, "a.dat", "' setup\r\nprt 1fh,28h 0x41 65\r\nprt\r\nprt 1gh, 2\r\n"),
                    TreeTests.FileOf(dir, "b.hex", ":03000000010203F7\r\n:00000001FF\r\n"),
                    TreeTests.FileOf(dir, "c.c", "const char d[] = {0x0a, 0x0B,\r\n 0x0c\r\n};\r\n"));
                // GP ROM stays unchecked; the expected bytes below come in the order Image RAM,
                // FROM2, GP RAM, macro.
                Check(form, "checkBoxImageRam", "checkBoxFROM2", "checkBoxGPRAM", "checkBoxMacroMem");

                string output = Path.Combine(dir, "out.bin");
                // The save dialog is given out.bin, and the map is written beside it as out.txt.
                FileAnswers.Enqueue(output);
                Invoke(form, "buttonMap_Click", null, EventArgs.Empty);

                List<byte> expected = new List<byte>();
                // The Image RAM block is 1F 28 66 30, four zero bytes, then the length 24 in four
                // little-endian bytes: 4 × 2 pixels at 3 bytes each. Every pixel is 00 00 FF.
                expected.AddRange(Bytes(0x1F, 0x28, 0x66, 0x30, 0, 0, 0, 0, 24, 0, 0, 0));
                for (int i = 0; i < 8; i++)
                    expected.AddRange(Bytes(0x00, 0x00, 0xFF));
                // The 0x20-byte page at 0xFFF0 is cut at 0x10000. The first block (byte 02,
                // address F0 FF 00 00, length 0x10) holds 0xFFF0 to 0xFFFF. The second (address 00
                // 00 01 00) holds the other 16 bytes. Each header is 13 bytes.
                expected.AddRange(Bytes(0x1F, 0x28, 0x65, 0x30, 0x02, 0xF0, 0xFF, 0, 0, 0x10, 0, 0, 0));
                expected.AddRange(page.Take(0x10));
                expected.AddRange(Bytes(0x1F, 0x28, 0x65, 0x30, 0x02, 0x00, 0x00, 0x01, 0, 0x10, 0, 0, 0));
                expected.AddRange(page.Skip(0x10));
                // The GP RAM block uses the same 13-byte header with 00 in place of 02, address 0
                // and length 5.
                expected.AddRange(Bytes(0x1F, 0x28, 0x65, 0x30, 0x00, 0, 0, 0, 0, 5, 0, 0, 0));
                expected.AddRange(Encoding.ASCII.GetBytes("HELLO"));
                // Macro data has no header. The a.dat prt values come first (h suffix, 0x prefix,
                // or decimal 65 = 0x41). Then come 01 02 03 from the HEX data record, whose
                // checksum F7 brings the record's byte sum to 0 mod 256, and finally the three C
                // array values.
                expected.AddRange(Bytes(0x1F, 0x28, 0x41, 65, 0, 2, 1, 2, 3, 0x0A, 0x0B, 0x0C));
                Assert.Equal(expected.ToArray(), File.ReadAllBytes(output));

                string map = File.ReadAllText(Path.Combine(dir, "out.txt"));
                // The debug box shows the map text followed by a closing // END line.
                Assert.Equal(map + "// END\r\n", Get<TextBox>(form, "textBoxDebug").Text);
                Assert.Contains("[1Fh 28h 66h 31h 00h 00h 00h 00h 00h 04h 00h 04h 00h 02h 00h 18h ]", map);
                Assert.Contains("3bytes loaded.", map);
                // Exactly one message box was shown.
                Assert.StartsWith("Data Area (Image RAM)", Messages.Single());

                // A name typed without extension in a folder whose name has a dot.
                string dotted = Path.Combine(dir, "v1.2");
                Directory.CreateDirectory(dotted);
                // The dot in v1.2 must not count as an extension: the typed name again gets .bin,
                // and the map gets .txt.
                FileAnswers.Enqueue(Path.Combine(dotted, "again"));
                Invoke(form, "buttonMap_Click", null, EventArgs.Empty);
                Assert.Equal(expected.ToArray(), File.ReadAllBytes(Path.Combine(dotted, "again.bin")));
                Assert.True(File.Exists(Path.Combine(dotted, "again.txt")));
            });
        }

        [Fact]
        public void J9_ExportWarnsAndDropsWhatItCannotPlace()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                TreeNode gpram = Root(form, "tnGPRAM");
                // Both GP RAM folders start at 0x100, so their 5 bytes overlap.
                Folder(form, gpram, "one", 0x100, F("x.bin", new byte[5]));
                Folder(form, gpram, "two", 0x100, F("y.bin", new byte[5]));
                // bad.hex carries checksum F8 where its bytes need F7, and cut.hex stops after its
                // first data byte; each gives a load error.
                Drop(form, Root(form, "tnMACRO"), TreeTests.FileOf(dir, "bad.hex", ":03000000010203F8\r\n"), TreeTests.FileOf(dir, "cut.hex", ":0300000001\r\n"));
                Check(form, "checkBoxGPRAM", "checkBoxMacroMem");
                Invoke(form, "compile", true);
                string map = Get<TextBox>(form, "textBoxDebug").Text;
                Assert.Contains("Data overlap is detected", map);
                Assert.Equal(2, map.Split(new[] { "File load error" }, StringSplitOptions.None).Length - 1);
                // Both GP RAM blocks are still written, each with 13 header bytes plus 5 data
                // bytes, 36 bytes in all, and the failed macro files add nothing.
                Assert.Equal(2 * (13 + 5), File.ReadAllBytes("temp.bin").Length);

                // An area past its capacity writes nothing for it.
                gpram.Nodes.Clear();
                // Starting at 0xFFFF0, 0x20 bytes end at 0x100010.
                Folder(form, gpram, "far", 0xFFFF0, F("z.bin", new byte[0x20]));
                Check(form, "checkBoxGPRAM");
                Messages.Clear();
                Invoke(form, "compile", true);
                Assert.Contains("Memory out of range", Get<TextBox>(form, "textBoxDebug").Text);
                Assert.Empty(File.ReadAllBytes("temp.bin"));
                Assert.Contains(Messages, m => m.Contains("GP RAM out of range"));

                Messages.Clear();
                // FROM2 is unchecked here, yet its bad start address still stops the export.
                Get<TextBox>(form, "textBoxAddressFROM2").Text = "zz";
                Invoke(form, "compile", true);
                Assert.Contains("Invalid start address.", Messages);

                Messages.Clear();
                // With no area checked, the export shows only a message asking for one.
                Check(form);
                Invoke(form, "compile", true);
                Assert.Equal(new[] { "Please check memory to export." }, Messages);
            });
        }

        [Fact]
        public void J10_ModelChoiceAndCallDefaultSetPitchAndFormat()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                // Choosing this model fills the pitch box and the colour format label.
                Get<ComboBox>(form, "comboBoxModel").SelectedItem = "GT480X272C-C900";
                Assert.Equal("0.198", Get<TextBox>(form, "textBoxPitchX").Text);
                Assert.Equal("(Color16)", Get<Label>(form, "ColorNativeFormat").Text);
                Assert.Equal(480, Get<QuaretiaLib.GTModule>(form, "GT").X);

                Get<TextBox>(form, "textBoxPitchX").Text = "1";
                Get<TextBox>(form, "textBoxPitchY").Text = "2";
                // The adjust button sets both typed pitches back to 0.198, the value the model
                // choice set.
                Invoke(form, "buttonAspectAdj_Click", null, EventArgs.Empty);
                Assert.Equal("0.198", Get<TextBox>(form, "textBoxPitchX").Text);
                Assert.Equal("0.198", Get<TextBox>(form, "textBoxPitchY").Text);
            });
        }
    }
}
