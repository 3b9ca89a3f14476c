/*
 * Implements the main form's event handlers for serial I/O, the project tree and the settings
 * boxes. A timer drains bytes from previewCom into a hex dump with a text column, using
 * readoutString and readoutDigit to carry a partial row across ticks. The package menu items open
 * previewCom, check the firmware version, and send one memory switch write between the commands
 * that enter and leave user setup mode. Tree clicks set which editing controls are enabled, and
 * the resolution and start address boxes are applied on Enter or on leaving. The memory switch
 * dialog loop adds each file it saves to the macro folder.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.IO.Ports;

using QuaretiaLib;
using QuaretiaUSBCOM;

namespace GTPacker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Each tick dumps every byte waiting on the port. Each byte is shown as two hex digits,
        /// and a text column builds up beside them. A row ends after 16 bytes, or just before a
        /// 0x10 or 0x28 byte.
        /// </summary>
        private void timerReadout_Tick(object sender, EventArgs e)
        {
            // The null check covers only the first run. After a flush, readoutString is set to
            // "\r\nTEXT: " and not null, so this prefix is not restored.
            if (readoutString == null)
                readoutString = "text: ";

            bool updated = false;

            // When the port is missing, closed or disposed, the timer turns itself off and stays
            // off until something enables it again.
            if ((previewCom == null) || (!previewCom.IsOpen) || (previewCom.disposed == true))
            {
                timerReadout.Enabled = false;
                return;
            }
            // The short read timeout lets ReadByte throw soon after the incoming data runs out,
            // and that throw is what ends the loop below.
            previewCom.ReadTimeout = 2;
            try
            {
                // The loop ends only when ReadByte throws, for a timeout or any other reason, and
                // the empty catch swallows that exception.
                while (true)
                {
                    byte rbyte = previewCom.ReadByte();
                    // The pending text row is flushed before the marker byte, so the marker starts
                    // a new row. Example: bytes 41 42 10 give "41 42 ", then "text: AB", a line
                    // break, then "10 ".
                    if ((rbyte == 0x10) || (rbyte == 0x28))
                    {
                        textBoxReadOut.AppendText(readoutString);
                        textBoxReadOut.AppendText("\r\n");
                        readoutDigit = 0;
                        readoutString = "\r\nTEXT: ";
                    }
                    textBoxReadOut.AppendText(rbyte.ToString("X2") + " ");

                    // Text column mapping: 0x07 becomes '?', 0x20 becomes '.', and 0x41 becomes
                    // 'A'. Bytes above 0x7F also come out as '?', because ASCII decoding replaces
                    // them.
                    if (rbyte < 0x20)
                    {
                        readoutString = readoutString + "?";
                    }
                    else if (rbyte == 0x20)
                    {
                        readoutString = readoutString + ".";
                    }
                    else
                    {
                        readoutString = readoutString + Encoding.ASCII.GetString(new Byte[] { rbyte });
                    }

                    // readoutDigit counts bytes since the last row break. The sixteenth byte
                    // flushes the text column and resets the count.
                    if (++readoutDigit >= 16)
                    {
                        readoutDigit = 0;
                        textBoxReadOut.AppendText(readoutString);
                        textBoxReadOut.AppendText("\r\n");
                        readoutString = "\r\nTEXT: ";
                    }
                    updated = true;
                }
            }
            catch { }
            // When anything was read, the partial text line is flushed and followed by a blank
            // line. readoutString is set back to "\r\nTEXT: ", so the next tick's text column
            // starts on a line of its own.
            if (updated)
            {
                readoutDigit = 0;
                textBoxReadOut.AppendText(readoutString);
                readoutString = "\r\nTEXT: ";
                textBoxReadOut.AppendText("\r\n\r\n");
            }
        }

        private void Form1_Deactivate(object sender, EventArgs e)
        {
            // The command port is closed whenever the form loses activation.
            closeCommandCom();
        }

        private void packageToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The package items all write memory switch 0x3f and differ only in the value, from 0
            // to 4.
            setMemorySw(0x3f, 0);
        }

        private void package1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(0x3f, 1);
        }

        private void package2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(0x3f, 2);
        }

        private void package3ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(0x3f, 3);
        }

        private void setPackage4ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            setMemorySw(0x3f, 4);
        }

        /// <summary>
        /// Closes the command port, opens previewCom on the selected port, and runs checkCommport
        /// before reading firmVersion. previewCom is closed on both the version-failure path and
        /// the success path.
        /// </summary>
        private void setMemorySw(int sw, int data)
        {
            closeCommandCom();
            if (!comportTest())
            {
                MessageBox.Show("Please select port.", "GT Packer", MessageBoxButtons.OK);
                return;
            }
            Int32 bps;
            // A baud rate that isn't an integer falls back to 38400. For example, "115200" gives
            // 115200, and an empty box gives 38400.
            if (!Int32.TryParse(comboBoxBPS.Text, out bps))
                bps = 38400;

            previewCom = new CommunicationPort(comboBoxPort.Text, bps, Parity.None);

            checkCommport(true);

            // "1.20"
            if (firmVersion < 0x312E3230u)
            {
                if(japaneseToolStripMenuItem.Checked == true)
                    MessageBox.Show("ファームバージョン　F1.20以降が必要です。");
                else
                    MessageBox.Show("Firmware version F1.20 or later is required.");

                if(previewCom.IsOpen)
                    previewCom.Close();
                return;
            }

            Int32 size;
            // Each GT call returns a command buffer and puts its byte count in size. The switch
            // write is sent between entering and leaving user setup mode.
            previewCom.Write(GT.userSetupModeIn(out size), 0, size);
            previewCom.Write(GT.memorySwSetting(sw, data, out size), 0, size);
            previewCom.Write(GT.userSetupModeOut(out size), 0, size);

            if(previewCom.IsOpen)
                previewCom.Close();

        }

        private void buttonAbort_Click(object sender, EventArgs e)
        {
            // Abort only acts in on-module mode. It hides the button and sets previewBreakRequest.
            if (checkBoxOnModule.Checked == true)
            {
                buttonAbort.Visible = false;
                previewBreakRequest = true;
            }
        }

        private void treeView1_Click_1(object sender, EventArgs e)
        {
            TreeNode node = treeView1.SelectedNode;
            // A click with no node selected (after File > New, for example) changes nothing.
            if (node == null)
                return;

            // Because && binds tighter than ||, this matches Design_Folder itself or any node
            // whose direct parent is Design_Folder. For those nodes, the context menu, renaming
            // and color depth are all disabled.
            if (node.Text == "Design_Folder" || node.Level >= 1 && node.Parent.Text == "Design_Folder")
            {
                treeView1.ContextMenuStrip.Enabled = false;
                treeView1.LabelEdit = false;
                groupBoxColorDepth.Enabled = false;
            }
            else
            {
                // Other nodes get the context menu, and only nodes below the top level can be
                // renamed.
                treeView1.ContextMenuStrip.Enabled = true;
                // 親の時
                if (node.Level == 0)
                    treeView1.LabelEdit = false;
                else
                    treeView1.LabelEdit = true;
                // The color depth group is enabled only for image index 1 or 5, the same test that
                // updateResolution uses.
                if (node.ImageIndex == 1 || node.ImageIndex == 5)
                    groupBoxColorDepth.Enabled = true;
                else
                    groupBoxColorDepth.Enabled = false;
            }

            // The wait cursor stays up while treeViewUpdate runs.
            Cursor.Current = Cursors.WaitCursor;
            treeViewUpdate();
            Cursor.Current = Cursors.Default;
        }

        private void textBoxResolution_TextChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Parses "W x H", ignoring case and spaces, into the selected node's Folder and rewrites
        /// the box in normal form. Example: " 640 X 480" stores 640 and 480. If either side is zero
        /// or negative, both are stored as 0. If a side doesn't parse, nothing changes. With no 'x'
        /// after the first character, only the text is reset to "0 x 0".
        /// </summary>
        private void updateResolution()
        {
            TreeNode node = treeView1.SelectedNode;
            if (node != null)
            {
                if (node.ImageIndex == 1 || node.ImageIndex == 5)
                {
                    string text = textBoxResolution.Text.ToLower();
                    int separator;
                    if ((separator = text.IndexOf("x")) > 0)
                    {
                        int width, height;
                        if (Int32.TryParse(text.Substring(0, separator).Trim(), out width) && Int32.TryParse(text.Substring(separator + 1).Trim(), out height))
                        {
                            if (width <= 0 || height <= 0)
                                width = height = 0;
                            ((Folder)node.Tag).width = width;
                            ((Folder)node.Tag).height = height;
                            textBoxResolution.Text = width.ToString() + " x " + height.ToString();
                        }
                    }
                    else
                        textBoxResolution.Text = "0 x 0";
                }
            }
        }

        private void textBoxResolution_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Pressing Enter applies the resolution, as leaving the box does.
            if (e.KeyChar == '\r')
            {
                updateResolution();
            }
        }

        private void textBoxResolution_Leave(object sender, EventArgs e)
        {
            updateResolution();
        }

        private void textBoxFolderStartAdd_KeyPress(object sender, KeyPressEventArgs e)
        {
            // The start address is checked on Enter or when the box loses focus.
            if (e.KeyChar == '\r')
                checkStartAddress();
        }

        private void textBoxFolderStartAdd_Leave(object sender, EventArgs e)
        {
            checkStartAddress();
        }

        private void memorySwitchesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            closeCommandCom();
            Int32 bps;
            if (!Int32.TryParse(comboBoxBPS.Text, out bps))
                bps = 38400;

            // The dialog is created once with the language, model, port and baud rate current at
            // that moment. Later openings update only its port.
            if (memorySwitchDialog == null)
                memorySwitchDialog = new memSw(japaneseToolStripMenuItem.Checked, comboBoxModel.Text.Trim(), comboBoxPort.Text, bps);
            else
                memorySwitchDialog.setPort(comboBoxPort.Text);
  
            // Each Retry result means the dialog saved a file. If that file exists, it is added
            // under the tnMACRO node. Otherwise an error is shown and the dialog opens again.
            while (memorySwitchDialog.ShowDialog(japaneseToolStripMenuItem.Checked) == DialogResult.Retry)
            {
                string filePath = memorySwitchDialog.saveFileName;
                if (File.Exists(filePath))
                {
                    TreeNode macroFolder = treeView1.Nodes.Find("tnMACRO", false)[0];
                    addNode(macroFolder, new string[] { filePath });
                }
                else
                {
                    if (japaneseToolStripMenuItem.Checked == true)
                        MessageBox.Show("ファイルの保存に失敗しました。");
                    else
                        MessageBox.Show("Fail to same the file.");
                }
            }
        }

        private void treeView1_MouseMove(object sender, MouseEventArgs e)
        {
        }

        protected override void Dispose(bool disposing)
        {
            // The designer components are disposed only on an explicit dispose, before the base
            // Form cleanup runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
