/*
 * Tests the memory tree: which files each root accepts on drop, how dropped folders are laid out,
 * and drag moves and copies. It also covers deletion, per-folder settings, saving and reopening
 * the tree, and how touch setting files are recognised. Files are made in temp folders with the
 * helpers here and dropped through the harness. Nodes are compared as text plus image index, which
 * tells node kinds apart. Describe turns a whole tree with its Folder settings into one string, so
 * two trees can be compared.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using QuaretiaLib;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class TreeTests
    {
        public static string Picture(string folder, string name, int width, int height, Color color)
        {
            string path = Path.Combine(folder, name);
            // Writes a PNG of the given size, filled with one colour, and returns its path.
            using (Bitmap bmp = new Bitmap(width, height))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    g.Clear(color);
                bmp.Save(path, ImageFormat.Png);
            }
            return path;
        }

        public static string FileOf(string folder, string name, string text)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, text);
            return path;
        }

        private static string[] Children(TreeNode node)
        {
            // Text and image index of each direct child, e.g. "a.png/2". In these tests 1 marks a
            // folder, 2 a picture, 3 another file, 4 a font and 7 a touch slot.
            return node.Nodes.Cast<TreeNode>().Select(n => n.Text + "/" + n.ImageIndex).ToArray();
        }

        private static void DragNode(Form1 form, TreeNode node, TreeNode target, DragDropEffects effect)
        {
            TreeView tree = Get<TreeView>(form, "treeView1");
            // A point 2 pixels inside target's bounds, turned into screen coordinates, lets the
            // handler's hit test land on target. effect chooses Copy or Move.
            Point at = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
            Invoke(form, "treeView1_DragDrop", tree, new DragEventArgs(new DataObject(node), 0, at.X, at.Y, DragDropEffects.All, effect));
        }

        [Fact]
        public void J3_DropFollowsAddNodeRulesAndDeleteKeepsRoots()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                TreeNode imageRam = Root(form, "tnImageRAM");
                TreeNode from2 = Root(form, "tnFROM2");
                TreeNode gpram = Root(form, "tnGPRAM");
                TreeNode macro = Root(form, "tnMACRO");
                TreeView tree = Get<TreeView>(form, "treeView1");

                // Image RAM keeps the picture and the text file. The font, the unknown file and
                // the .dat are each refused with one message, in the dropped files' name order.
                Drop(form, imageRam, Picture(dir, "a.png", 8, 8, Color.Red), FileOf(dir, "f.ttf", "font"), FileOf(dir, "n.txt", "x"), FileOf(dir, "m.dat", "prt 00h"), FileOf(dir, "junk.xyz", "not an image"));
                Assert.Equal(new[] { "a.png/2", "n.txt/3" }, Children(imageRam));
                Assert.Equal(3, Messages.Count);
                Assert.StartsWith("Font file can be added to FROM2 only", Messages[0]);
                Assert.StartsWith("Not an Image File", Messages[1]);
                Assert.StartsWith("\".dat\" file can be added to Macro memory only", Messages[2]);

                Drop(form, from2, Path.Combine(dir, "f.ttf"));
                // MACRO refuses the .txt but keeps .dat and .c, listed in name order.
                Drop(form, macro, Path.Combine(dir, "n.txt"), Path.Combine(dir, "m.dat"), FileOf(dir, "c.c", "0x01"));
                Assert.Equal(new[] { "f.ttf/4" }, Children(from2));
                Assert.Equal(new[] { "c.c/3", "m.dat/3" }, Children(macro));
                Assert.StartsWith("\".txt\" file can be added to Memory only", Messages[3]);

                // A folder: subfolders first, then files, each in sorted order, under a folder node.
                string pics = Path.Combine(dir, "pics");
                Directory.CreateDirectory(Path.Combine(pics, "b"));
                Directory.CreateDirectory(Path.Combine(pics, "a"));
                Picture(Path.Combine(pics, "a"), "x.png", 4, 4, Color.Blue);
                Picture(pics, "z.png", 4, 4, Color.Blue);
                Picture(pics, "y.png", 4, 4, Color.Blue);
                Drop(form, gpram, pics);
                TreeNode folder = gpram.Nodes[0];
                Assert.Equal("pics/1", folder.Text + "/" + folder.ImageIndex);
                // Subfolders a and b come before the files y.png and z.png.
                Assert.Equal(new[] { "a/1", "b/1", "y.png/2", "z.png/2" }, Children(folder));
                Assert.Equal(new[] { "x.png/2" }, Children(folder.Nodes[0]));

                // A file dropped on a file goes into that file's folder.
                Drop(form, folder.Nodes[2], Picture(dir, "w.png", 4, 4, Color.Blue));
                // Dropped on y.png, w.png joins pics after its four children.
                Assert.Equal("w.png", folder.Nodes[4].Text);

                // Dragging a node onto a folder moves it there; with Ctrl (Copy) the original stays.
                DragNode(form, imageRam.Nodes[1], gpram, DragDropEffects.Copy);
                DragNode(form, imageRam.Nodes[0], gpram, DragDropEffects.Move);
                Assert.Equal(new[] { "n.txt/3" }, Children(imageRam));
                // The copy and the moved node are appended after pics.
                Assert.Equal(new[] { "pics/1", "n.txt/3", "a.png/2" }, Children(gpram));

                tree.SelectedNode = macro;
                // Deleting a root leaves all five roots in place.
                Invoke(form, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(5, tree.Nodes.Count);
                tree.SelectedNode = folder;
                // Deleting a folder removes it and everything below it.
                Invoke(form, "deleteToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(new[] { "n.txt/3", "a.png/2" }, Children(gpram));

                Invoke(form, "newToolStripMenuItem_Click", null, EventArgs.Empty);
                // New empties every root.
                Assert.True(tree.Nodes.Cast<TreeNode>().All(n => n.Nodes.Count == 0));
                // New leaves no node selected under .NET (Mono keeps the removed one); a click
                // below the roots then changes nothing.
                tree.SelectedNode = null;
                // A left click at 200,300 with no selection; the test passes if no exception is
                // thrown.
                Invoke(form, "treeView1_Click_1", tree, new MouseEventArgs(MouseButtons.Left, 1, 200, 300, 0));
            });
        }

        [Fact]
        public void J4_FormatButtonsAndStartAddressSetTheSelectedFolder()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                Directory.CreateDirectory(Path.Combine(dir, "screen"));
                TreeNode from2 = Root(form, "tnFROM2");
                Drop(form, from2, Path.Combine(dir, "screen"));
                TreeNode folder = from2.Nodes[0];
                // The radio buttons and boxes below write to the Folder held in the selected
                // node's Tag.
                Folder settings = (Folder)folder.Tag;
                Click(form, folder);

                Get<RadioButton>(form, "radioButton16b").Checked = true;
                Assert.Equal(GTModule.imageFormat.Color16, settings.imageFormat);
                Get<RadioButton>(form, "radioButton24pkg").Checked = true;
                Assert.Equal(GTModule.imageFormat.Color24Packed, settings.imageFormat);
                Get<RadioButton>(form, "radioButton6b").Checked = true;
                Assert.Equal(GTModule.imageFormat.Color6bit, settings.imageFormat);

                TextBox address = Get<TextBox>(form, "textBoxFolderStartAdd");
                // Enter accepts 1000h. Leave accepts 0x20 and rewrites it as 20h.
                address.Text = "1000h";
                Invoke(form, "textBoxFolderStartAdd_KeyPress", address, new KeyPressEventArgs('\r'));
                Assert.Equal(0x1000, settings.startAddress);
                address.Text = "0x20";
                Invoke(form, "textBoxFolderStartAdd_Leave", address, EventArgs.Empty);
                Assert.Equal(0x20, settings.startAddress);
                Assert.Equal("20h", address.Text);
                // Bad text keeps the old address and shows one message. Blank text sets -1, which
                // is shown as an empty box.
                address.Text = "zz";
                Invoke(form, "textBoxFolderStartAdd_Leave", address, EventArgs.Empty);
                Assert.Equal(0x20, settings.startAddress);
                Assert.Equal("Invalid start address.", Messages.Single());
                address.Text = " ";
                Invoke(form, "textBoxFolderStartAdd_Leave", address, EventArgs.Empty);
                Assert.Equal(-1, settings.startAddress);

                TextBox resolution = Get<TextBox>(form, "textBoxResolution");
                // 640x480 is stored as width 640 and shown as "640 x 480".
                resolution.Text = "640x480";
                Invoke(form, "textBoxResolution_Leave", resolution, EventArgs.Empty);
                Assert.Equal("640 x 480", resolution.Text);
                Assert.Equal(640, settings.width);

                // Selecting the folder again shows what it holds.
                Click(form, Root(form, "tnImageRAM"));
                // Reselecting the folder reloads the controls from its Folder.
                Click(form, folder);
                Assert.True(Get<RadioButton>(form, "radioButton6b").Checked);
                Assert.Equal("", address.Text);
                Assert.Equal("640 x 480", resolution.Text);
            });
        }

        private static string Describe(TreeNodeCollection nodes)
        {
            // Depth-first: each node writes its level, text, name, image index, and its Folder's
            // format, address and size, then its children. Every node's Tag must be a Folder, or
            // the cast throws.
            StringBuilder text = new StringBuilder();
            foreach (TreeNode n in nodes)
            {
                Folder f = (Folder)n.Tag;
                text.Append(n.Level + ":" + n.Text + "|" + n.Name + "|" + n.ImageIndex + "|" + f.imageFormat + "|" + f.startAddress + "|" + f.width + "x" + f.height + ";");
                text.Append(Describe(n.Nodes));
            }
            return text.ToString();
        }

        [Fact]
        public void J5_TreeIsKeptAcrossCloseAndSaveAsThenOpen()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                Directory.CreateDirectory(Path.Combine(dir, "set", "inner"));
                Picture(Path.Combine(dir, "set", "inner"), "p.png", 4, 4, Color.Green);
                Drop(form, Root(form, "tnImageRAM"), Path.Combine(dir, "set"));
                Drop(form, Root(form, "tnGPRAM"), FileOf(dir, "doc.txt", "hello"));
                Folder settings = (Folder)Root(form, "tnImageRAM").Nodes[0].Tag;
                // Settings are changed so the round trips must carry them, not just the nodes.
                settings.imageFormat = GTModule.imageFormat.Color12Bit;
                settings.startAddress = 0x400;
                settings.width = 320;
                settings.height = 240;
                string before = Describe(Get<TreeView>(form, "treeView1").Nodes);

                form.Close();
                // Closing keeps the tree, and the next form loads it back unchanged.
                Form1 next = NewForm();
                Assert.Equal(before, Describe(Get<TreeView>(next, "treeView1").Nodes));

                string file = Path.Combine(dir, "saved.nor");
                FileAnswers.Enqueue(file);
                // Save writes saved.nor, New clears the tree, and opening the same file brings
                // back the same description.
                Invoke(next, "saveToolStripMenuItem_Click", null, EventArgs.Empty);
                Invoke(next, "newToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.NotEqual(before, Describe(Get<TreeView>(next, "treeView1").Nodes));
                FileAnswers.Enqueue(file);
                Invoke(next, "openToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(before, Describe(Get<TreeView>(next, "treeView1").Nodes));

                // Save Tree after an export writes the tree beside the .bin, not over it.
                string output = Path.Combine(dir, "out.bin");
                Get<CheckBox>(next, "checkBoxGPRAM").Checked = true;
                FileAnswers.Enqueue(output);
                // Export of GPRAM alone gives the 5 bytes of "hello" plus 13.
                Invoke(next, "buttonMap_Click", null, EventArgs.Empty);
                byte[] exported = File.ReadAllBytes(output);
                // Save Tree then writes out.nor beside out.bin, equal to saved.nor, and leaves the
                // .bin unchanged.
                Invoke(next, "saveTreeToolStripMenuItem_Click", null, EventArgs.Empty);
                Assert.Equal(13 + 5, exported.Length);
                Assert.Equal(exported, File.ReadAllBytes(output));
                Assert.Equal(File.ReadAllBytes(file), File.ReadAllBytes(Path.Combine(dir, "out.nor")));
            });
        }

        /// <summary>A touch setting block: 'T','P', name, revision, 'A', and its CRC-16 last.</summary>
        public static byte[] TouchBlock(string name)
        {
            byte[] block = new byte[1024];
            // 1024 bytes, zero after the header text: "TP", the name padded to 15, " 0100" and
            // "A".
            Encoding.ASCII.GetBytes("TP" + name.PadRight(15) + " 0100A").CopyTo(block, 0);
            // CRC-16 over bytes 0 to 1021 with the reflected polynomial 0xA001, starting from 0
            // and taking one bit per inner step. It is stored low byte first in the last two
            // bytes.
            ushort crc = 0;
            for (int i = 0; i < 1022; i++)
            {
                crc ^= block[i];
                for (int j = 0; j < 8; j++)
                    crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0xA001) : (ushort)(crc >> 1);
            }
            block[1022] = (byte)crc;
            block[1023] = (byte)(crc >> 8);
            return block;
        }

        [Fact]
        public void J6_GoodTouchFilesBecomeSlotsOthersStayPlainBinaries()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                File.WriteAllBytes(Path.Combine(dir, "p1.bin"), TouchBlock("PANEL-ONE"));
                File.WriteAllBytes(Path.Combine(dir, "p2.bin"), TouchBlock("PANEL-TWO"));
                byte[] bad = TouchBlock("PANEL-BAD");
                // One flipped bit breaks p3's CRC, and p4 is cut to 1000 bytes.
                bad[100] ^= 1;
                File.WriteAllBytes(Path.Combine(dir, "p3.bin"), bad);
                File.WriteAllBytes(Path.Combine(dir, "p4.bin"), TouchBlock("PANEL-ONE").Take(1000).ToArray());
                TreeNode macro = Root(form, "tnMACRO");

                Drop(form, macro, Path.Combine(dir, "p1.bin"), Path.Combine(dir, "p2.bin"), Path.Combine(dir, "p3.bin"), Path.Combine(dir, "p4.bin"));

                // Only p1 and p2 become numbered slots that show name and revision. p3 and p4 stay
                // plain files.
                Assert.Equal(new[] { "1:p1.bin[PANEL-ONE      0100]/7", "2:p2.bin[PANEL-TWO      0100]/7", "p3.bin/3", "p4.bin/3" }, Children(macro));
            });
        }
    }
}
