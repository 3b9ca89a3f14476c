using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

using QuaretiaLib;
using QuaretiaUSBCOM;

namespace GTPacker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Preview cancel handshake flags used by breakPreviewAsync.
        /// </summary>
        private bool breakPreviewStandBy;
        private bool breakPreviewMode;

        /// <summary>
        /// The map lines that the slideshow sends in turn.
        /// </summary>
        private List<string> slideshowLines = new List<string>();

        #region Tree file
        /// <summary>
        /// Reads a tree written by Form1_FormClosing or saveTree: "Ver0876", then one line a node
        /// (level, image index, format, start address, text, name, width, height).
        /// </summary>
        private void loadTree(string file)
        {
            string[] lines = File.ReadAllLines(file, Encoding.UTF8);
            if (lines.Length == 0 || lines[0] != "Ver0876")
            {
                MessageBox.Show("Not a tree file:" + file, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            treeView1.Nodes.Clear();
            List<TreeNode> parents = new List<TreeNode>();
            for (int i = 1; i < lines.Length; i++)
            {
                string[] field = lines[i].Split(',');
                if (field.Length < 8)
                {
                    continue;
                }
                int level = int.Parse(field[0]);
                TreeNode node = new TreeNode(field[4]);
                node.Name = field[5];
                node.ImageIndex = int.Parse(field[1]);
                Folder folder = new Folder(int.Parse(field[3]));
                folder.imageFormat = (GTModule.imageFormat)Enum.Parse(typeof(GTModule.imageFormat), field[2]);
                folder.width = int.Parse(field[6]);
                folder.height = int.Parse(field[7]);
                node.Tag = folder;
                if (level == 0)
                {
                    treeView1.Nodes.Add(node);
                }
                else
                {
                    parents[level - 1].Nodes.Add(node);
                }
                parents.RemoveRange(level, parents.Count - level);
                parents.Add(node);
            }
        }

        /// <summary>
        /// One tree file line: level, image index, format, start address, text, name, width,
        /// height.
        /// </summary>
        private string treeLine(TreeNode n)
        {
            return n.Level + "," + n.ImageIndex + "," + ((Folder)n.Tag).imageFormat
                + "," + ((Folder)n.Tag).startAddress + "," + n.Text
                + "," + n.Name + "," + ((Folder)n.Tag).width + ","
                + ((Folder)n.Tag).height + ",";
        }

        /// <summary>
        /// Writes every node below parent, one line each, in the format loadTree reads.
        /// </summary>
        private void saveTree(TreeNode parent, StreamWriter sWriter)
        {
            foreach (TreeNode n in parent.Nodes)
            {
                sWriter.WriteLine(treeLine(n));
                saveTree(n, sWriter);
            }
        }

        /// <summary>
        /// Writes the whole tree to file, as tree.bin: without a byte order mark, "Ver0876" first,
        /// then every node's line. Every node's Tag must be a Folder.
        /// </summary>
        private void saveTreeFile(string file)
        {
            StreamWriter sWriter = new StreamWriter(file, false, new UTF8Encoding(false));
            sWriter.Write("Ver0876\r\n");
            foreach (TreeNode n in treeView1.Nodes)
            {
                sWriter.WriteLine(treeLine(n));
                saveTree(n, sWriter);
            }
            sWriter.Close();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            newTree();
        }

        /// <summary>
        /// The file chosen in an open dialog showing filter, or null when none is.
        /// </summary>
        private string chooseFile(string filter)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = filter;
            return (dialog.ShowDialog() == DialogResult.OK) ? dialog.FileName : null;
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string file = chooseFile("Tree (*.nor;*.bin)|*.nor;*.bin|All files (*.*)|*.*");
            if (file != null)
            {
                loadTree(file);
                saveFileName = file;
            }
        }

        private void saveTreeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            saveTreeFile(Path.ChangeExtension(saveFileName, ".nor"));
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Tree (*.nor)|*.nor|All files (*.*)|*.*";
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                saveFileName = dialog.FileName;
                saveTreeFile(saveFileName);
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Tree editing
        /// <summary>
        /// The folder that takes dropped or added files: the nearest folder (icon 1, 5 or 6) at or
        /// above node, else FROM2 when nothing is selected.
        /// </summary>
        private TreeNode dropFolder(TreeNode node)
        {
            // Walks up from the selected node to the nearest folder (icon 1, 5 or 6). A
            // level-0 node always ends the walk, so node is null here only when nothing is
            // selected.
            while (node != null && node.ImageIndex != 1 && node.ImageIndex != 5 && node.ImageIndex != 6)
                if (node.Level == 0)
                    break;
                else
                    node = node.Parent;
            if (node == null)
                node = treeView1.Nodes.Find("tnFROM2", false)[0];
            return node;
        }

        private void deleteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The five memory roots stay.
            if (treeView1.SelectedNode != null && treeView1.SelectedNode.Level > 0)
            {
                treeView1.SelectedNode.Remove();
            }
        }

        private void addFolderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog dialog = new FolderBrowserDialog();
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                addNode(dropFolder(treeView1.SelectedNode), new string[] { dialog.SelectedPath });
            }
        }

        private void addFilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                string[] files = dialog.FileNames;
                Array.Sort(files);
                addNode(dropFolder(treeView1.SelectedNode), files);
            }
        }
        #endregion

        #region Folder settings
        /// <summary>
        /// Stores the start address typed for the selected folder; blank means none (-1).
        /// </summary>
        private void checkStartAddress()
        {
            TreeNode node = treeView1.SelectedNode;
            if (node == null || (node.ImageIndex != 1 && node.ImageIndex != 5))
            {
                return;
            }
            int address;
            if (!addressValidate(textBoxFolderStartAdd.Text, out address))
            {
                MessageBox.Show("Invalid start address.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            ((Folder)node.Tag).startAddress = address;
            textBoxFolderStartAdd.Text = (address >= 0) ? address.ToString("X") + "h" : "";
        }

        /// <summary>
        /// The handler radioButton1b_CheckedChanged shows, for the other format buttons: the
        /// format is the one imageFormatDic gives the button.
        /// </summary>
        private void radioButtonFormat_CheckedChanged(object sender, EventArgs e)
        {
            if (((RadioButton)sender).Checked && treeView1.SelectedNode != null)
            {
                foreach (KeyValuePair<GTModule.imageFormat, RadioButton> pair in imageFormatDic)
                {
                    if (pair.Value == sender)
                    {
                        ((Folder)treeView1.SelectedNode.Tag).imageFormat = pair.Key;
                    }
                }
            }
        }

        private void comboBoxModel_SelectedIndexChanged(object sender, EventArgs e)
        {
            GT = new GTModule(comboBoxModel.Text);
            showPitchAndNativeFormat();
        }

        private void buttonAspectAdj_Click(object sender, EventArgs e)
        {
            showPitchAndNativeFormat();
        }

        /// <summary>
        /// Switches the export and display buttons together.
        /// </summary>
        private void buttons(bool enable)
        {
            buttonMap.Enabled = enable;
            buttonWriteDisplay.Enabled = enable;
            buttonFile2Disp.Enabled = enable;
            enableCommandButtons(enable);
        }
        #endregion

        #region Touch setting file
        /// <summary>
        /// Applies touch_params_key to the block: each byte XOR the key's bytes in turn.
        /// </summary>
        private void decript(ref byte[] bb)
        {
            for (int i = 0; i < bb.Length; i++)
            {
                bb[i] ^= touch_params_key[i % touch_params_key.Length];
            }
        }

        /// <summary>
        /// Table-driven CRC-16 with CRC_POLY_16; the table is filled on first use.
        /// </summary>
        private ushort update_crc_16(ushort crc, byte c)
        {
            if (!crc_tab16_init)
            {
                for (int i = 0; i < 256; i++)
                {
                    ushort value = (ushort)i;
                    for (int j = 0; j < 8; j++)
                    {
                        value = ((value & 1) != 0) ? (ushort)((value >> 1) ^ CRC_POLY_16) : (ushort)(value >> 1);
                    }
                    crc_tab16[i] = value;
                }
                crc_tab16_init = true;
            }
            return (ushort)((crc >> 8) ^ crc_tab16[(crc ^ c) & 0xff]);
        }
        #endregion

        #region Display link
        /// <summary>
        /// True when a port is chosen.
        /// </summary>
        private bool comportTest()
        {
            return comboBoxPort.Text.Trim() != "";
        }

        /// <summary>
        /// Opens previewCom on the chosen port unless it is open already.
        /// </summary>
        private bool openCommandCom()
        {
            if (previewCom == null || previewCom.disposed)
            {
                int bps;
                if (!int.TryParse(comboBoxBPS.Text, out bps))
                    bps = 38400;
                previewCom = new CommunicationPort(CommunicationPort.comPortNumber(comboBoxPort.Text), bps, Parity.None);
            }
            if (!previewCom.IsOpen)
            {
                previewCom.Open();
            }
            return previewCom.IsOpen;
        }

        /// <summary>
        /// Asks the display its firmware version and shows it in the status bar; firmVersion is 0
        /// when nothing answers. keepOpen leaves the port open for the caller.
        /// </summary>
        private void checkCommport(bool keepOpen)
        {
            firmVersion = 0;
            if (comportTest() && openCommandCom())
            {
                previewCom.Write(new byte[] { 0x1f, 0x28, 0x65, 0x40, 0x02 }, 0, 5);
                previewCom.ReadTimeout = 1000;
                try
                {
                    // Reply: 28h 65h 40h 02h and four ASCII bytes, packed high byte first.
                    byte[] header = { 0x28, 0x65, 0x40, 0x02 };
                    for (int i = 0; i < header.Length; i++)
                    {
                        if (previewCom.ReadByte() != header[i])
                            i = -1;
                    }
                    uint version = 0;
                    for (int i = 0; i < 4; i++)
                    {
                        version = (version << 8) | previewCom.ReadByte();
                    }
                    firmVersion = version;
                }
                catch { }
            }
            if (firmVersion != 0)
            {
                byte[] text = BitConverter.GetBytes(firmVersion);
                Array.Reverse(text);
                toolStripStatusLabelDisplayStatus.Text = "Firmware F" + Encoding.ASCII.GetString(text);
            }
            else
            {
                toolStripStatusLabelDisplayStatus.Text = "No display answered.";
            }
            if (!keepOpen && previewCom != null && previewCom.IsOpen)
            {
                previewCom.Close();
            }
        }

        private void buttonCheckPort_Click(object sender, EventArgs e)
        {
            checkCommport(false);
        }

        /// <summary>
        /// Reads a byte written like 1fh, 1F or 0x1F.
        /// </summary>
        internal static bool hexByte(string token, out byte value)
        {
            token = token.Trim().ToLower();
            if (token.EndsWith("h"))
                token = token.Substring(0, token.Length - 1);
            else if (token.StartsWith("0x"))
                token = token.Substring(2);
            return byte.TryParse(token, NumberStyles.AllowHexSpecifier, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// The bytes written in a command text: [..] or {..} groups of hex bytes, "quoted text"
        /// as UTF-8; ' and // start a comment to the end of the line, anything else is passed
        /// over. Null, after a message, when a token is not a byte.
        /// </summary>
        private byte[] commandBytes(string text)
        {
            List<byte> data = new List<byte>();
            int i = 0;
            while (i < text.Length)
            {
                int end;
                if (text[i] == '\'' || (text[i] == '/' && i + 1 < text.Length && text[i + 1] == '/'))
                {
                    end = text.IndexOf('\n', i);
                    i = (end < 0) ? text.Length : end;
                }
                else if (text[i] == '"')
                {
                    end = text.IndexOf('"', i + 1);
                    if (end < 0)
                        end = text.Length;
                    data.AddRange(Encoding.UTF8.GetBytes(text.Substring(i + 1, end - i - 1)));
                    i = end + 1;
                }
                else if (text[i] == '[' || text[i] == '{')
                {
                    end = text.IndexOf(text[i] == '[' ? ']' : '}', i + 1);
                    if (end < 0)
                        end = text.Length;
                    foreach (string token in text.Substring(i + 1, end - i - 1).Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        byte value;
                        if (!hexByte(token, out value))
                        {
                            MessageBox.Show("Not a byte: " + token, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return null;
                        }
                        data.Add(value);
                    }
                    i = end + 1;
                }
                else
                {
                    i++;
                }
            }
            return data.ToArray();
        }

        /// <summary>
        /// Sends data to the display in blocks, moving the progress bar, and shows the Read out
        /// panel so that the answer appears.
        /// </summary>
        private void sendBytes(byte[] data)
        {
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }
            if (!openCommandCom())
            {
                toolStripStatusLabelDisplayStatus.Text = "No display answered.";
                return;
            }
            for (int i = 0; i < data.Length; i += 4096)
            {
                int size = Math.Min(4096, data.Length - i);
                previewCom.Write(data, i, size);
                toolStripProgressBar1.Value = (int)(100L * (i + size) / data.Length);
                this.Refresh();
            }
            toolStripProgressBar1.Value = 0;
            groupBoxReadOut.Visible = true;
            splitter4.Visible = true;
            timerReadout.Enabled = true;
        }

        private void sendCommand(string text)
        {
            byte[] data = commandBytes(text);
            if (data != null)
            {
                sendBytes(data);
            }
        }

        private void btnCmdSend_Click(object sender, EventArgs e)
        {
            sendCommand(txtCmd.Text);
        }

        private void btnCmdClear_Click(object sender, EventArgs e)
        {
            txtCmd.Text = "";
        }

        private void buttonReadClear_Click(object sender, EventArgs e)
        {
            textBoxReadOut.Text = "";
        }

        /// <summary>
        /// Sends the command bytes of the Map box line that holds the caret.
        /// </summary>
        private void sendMapLine()
        {
            string text = textBoxDebug.Text;
            int caret = Math.Min(textBoxDebug.SelectionStart, text.Length);
            int start = (caret > 0) ? text.LastIndexOf('\n', caret - 1) + 1 : 0;
            int end = text.IndexOf('\n', caret);
            if (end < 0)
                end = text.Length;
            sendCommand(text.Substring(start, end - start));
        }

        private void textBoxDebug_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                e.Handled = true;
                sendMapLine();
            }
        }

        private void textBoxDebug_DoubleClick(object sender, EventArgs e)
        {
            sendMapLine();
        }

        private void buttonOpenMapFile_Click(object sender, EventArgs e)
        {
            string file = chooseFile("Map file (*.txt)|*.txt|All files (*.*)|*.*");
            if (file != null)
            {
                textBoxDebug.Text = File.ReadAllText(file, Encoding.UTF8);
            }
        }

        private void buttonMoveCursor_Click(object sender, EventArgs e)
        {
            int x, y, size;
            if (!int.TryParse(textBoxCursorX.Text, out x) || !int.TryParse(textBoxCursorY.Text, out y))
            {
                MessageBox.Show("Cursor position must be a number.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            sendBytes(GT.cursorSet(x, y, out size));
        }

        private void buttonClearScreen_Click(object sender, EventArgs e)
        {
            sendBytes(new byte[] { 0x0c });
        }

        private void buttonWriteDisplay_Click(object sender, EventArgs e)
        {
            buttons(false);
            if (compile(true))
            {
                sendBytes(File.ReadAllBytes(saveFileName));
            }
            buttons(true);
        }

        private void buttonFile2Disp_Click(object sender, EventArgs e)
        {
            string file = chooseFile("Binary (*.bin)|*.bin|All files (*.*)|*.*");
            if (file != null)
            {
                sendBytes(File.ReadAllBytes(file));
            }
        }
        #endregion

        #region Slideshow
        private void slidshowByMapToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string file = chooseFile("Map file (*.txt)|*.txt|All files (*.*)|*.*");
            if (file == null)
            {
                return;
            }
            slideshowLines.Clear();
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                // Image display commands are written in [..]; the font set-up uses {..}.
                if (line.Trim().StartsWith("[") && line.Contains("]"))
                {
                    slideshowLines.Add(line);
                }
            }
            if (slideshowLines.Count == 0)
            {
                MessageBox.Show("No image display command in the map.", "GT Packer", MessageBoxButtons.OK);
                return;
            }
            slideshowPointer = 0;
            timerSlidshow.Enabled = true;
            formshow.ShowDialog(this);
        }

        private void timerSlidshow_Tick(object sender, EventArgs e)
        {
            string line = slideshowLines[slideshowPointer];
            slideshowPointer = (slideshowPointer + 1) % slideshowLines.Count;
            formshow.showLine(line);
            sendCommand(line);
        }

        private void formshow_FormClosed(object sender, FormClosedEventArgs e)
        {
            timerSlidshow.Enabled = false;
            closeCommandCom();
        }
        #endregion
    }
}
