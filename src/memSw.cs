/*
 * Shows a grid of switch/value pairs, preloaded with 13h and 3Fh, and offers three actions that
 * each begin by parsing the grid with switches(). Read sends one read query per row and writes the
 * fifth reply byte back into that row. Write sends the setup-mode-in, per-row setting and
 * setup-mode-out sequence that commands() builds. Save writes that same sequence to a .dat file
 * and closes the dialog. Each action that talks to the display opens its own port with openPort
 * and disposes it afterwards, so no connection outlives a button press.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Text;
using System.Windows.Forms;

using QuaretiaLib;
using QuaretiaUSBCOM;

namespace GTPacker
{
    /// <summary>
    /// Memory Switches dialog: reads the listed switches from the display, writes them, or saves
    /// them as a macro .dat. Closing with Retry tells Form1 that saveFileName holds a new macro.
    /// </summary>
    public class memSw : Form
    {
        /// <summary>
        /// The macro file written by Save macro.
        /// </summary>
        public string saveFileName = "";

        /// <summary>
        /// Used only to build the command byte arrays; it holds no connection.
        /// </summary>
        private GTModule GT;
        /// <summary>
        /// Read on every openPort call, so a change made through setPort applies from the next
        /// button press; bps can't be changed after construction.
        /// </summary>
        private string port;
        private int bps;
        private DataGridView grid;
        private Button buttonRead;
        private Button buttonWrite;
        private Button buttonSave;
        private Button buttonClose;

        public memSw(bool japanese, string model, string port, int bps)
        {
            // The model is fixed for the dialog's lifetime, so command building and the parameters
            // derived from it never follow a later model change.
            GT = new GTModule(model);
            this.port = port;
            this.bps = bps;

            grid = new DataGridView();
            grid.Dock = DockStyle.Fill;
            grid.Columns.Add("sw", "Switch");
            grid.Columns.Add("data", "Value");
            // The switches the program's own commands set: autoexec (13h) and touch package (3Fh).
            grid.Rows.Add("13h", "00h");
            grid.Rows.Add("3Fh", "00h");

            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Bottom;
            panel.Height = 36;
            buttonRead = new Button();
            buttonWrite = new Button();
            buttonSave = new Button();
            buttonClose = new Button();
            buttonRead.Click += new EventHandler(buttonRead_Click);
            buttonWrite.Click += new EventHandler(buttonWrite_Click);
            buttonSave.Click += new EventHandler(buttonSave_Click);
            buttonClose.Click += new EventHandler(buttonClose_Click);
            panel.Controls.AddRange(new Control[] { buttonRead, buttonWrite, buttonSave, buttonClose });

            Controls.Add(grid);
            Controls.Add(panel);
            ClientSize = new Size(360, 260);
            StartPosition = FormStartPosition.CenterParent;
            setLanguage(japanese);
        }

        public void setPort(string port)
        {
            this.port = port;
        }

        public DialogResult ShowDialog(bool japanese)
        {
            // Relabelled on every showing so a reused dialog follows a language change made in the
            // caller.
            setLanguage(japanese);
            // Mono keeps the last result of a reused form; Retry would loop in the caller.
            DialogResult = DialogResult.None;
            return ShowDialog();
        }

        private void setLanguage(bool japanese)
        {
            Text = japanese ? "メモリスイッチ" : "Memory Switches";
            grid.Columns[0].HeaderText = japanese ? "スイッチ" : "Switch";
            grid.Columns[1].HeaderText = japanese ? "値" : "Value";
            buttonRead.Text = japanese ? "読出" : "Read";
            buttonWrite.Text = japanese ? "書込" : "Write";
            buttonSave.Text = japanese ? "マクロ保存" : "Save macro";
            buttonClose.Text = japanese ? "閉じる" : "Close";
        }

        /// <summary>
        /// The listed switch numbers and values, each one hex byte; null, after a message, when one
        /// is not.
        /// </summary>
        private List<byte[]> switches()
        {
            // Rows are added in grid order and the new row is skipped, so list[i] matches
            // grid.Rows[i]; buttonRead relies on this to write values back.
            List<byte[]> list = new List<byte[]>();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (row.IsNewRow)
                    continue;
                byte sw, data;
                // Convert.ToString turns an emptied cell's null into an empty string, so hexByte
                // always gets a string; a rejected cell stops the whole action before any port is
                // opened.
                if (!Form1.hexByte(Convert.ToString(row.Cells[0].Value), out sw) || !Form1.hexByte(Convert.ToString(row.Cells[1].Value), out data))
                {
                    MessageBox.Show("Switch and value must be one hex byte each, like 13h.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Null, not an empty list, marks failure; an empty grid gives an empty list,
                    // with which Read sends nothing and Write sends only setup mode in and out.
                    return null;
                }
                list.Add(new byte[] { sw, data });
            }
            return list;
        }

        /// <summary>
        /// User setup mode in, a memory switch setting for each row, user setup mode out.
        /// </summary>
        private List<byte[]> commands(List<byte[]> list)
        {
            int size;
            List<byte[]> commandList = new List<byte[]>();
            // The size outputs are discarded; callers use each array's Length instead. Write and
            // Save both use this one list, so the display and the macro get the same bytes.
            commandList.Add(GT.userSetupModeIn(out size));
            foreach (byte[] s in list)
            {
                commandList.Add(GT.memorySwSetting(s[0], s[1], out size));
            }
            commandList.Add(GT.userSetupModeOut(out size));
            return commandList;
        }

        private CommunicationPort openPort()
        {
            CommunicationPort com = new CommunicationPort(CommunicationPort.comPortNumber(port), bps, Parity.None);
            com.Open();
            // When the port did not open, it is disposed and null is returned after the message,
            // so callers just return.
            if (!com.IsOpen)
            {
                MessageBox.Show("No display answered.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                com.Dispose();
                return null;
            }
            // Set before any read so the ReadByte calls in buttonRead are bounded; the catch there
            // handles the timeout.
            com.ReadTimeout = 1000;
            return com;
        }

        private void buttonRead_Click(object sender, EventArgs e)
        {
            List<byte[]> list = switches();
            CommunicationPort com;
            // Because of the short-circuit, the port is opened only after the grid parsed, and com
            // is assigned inside the condition.
            if (list == null || (com = openPort()) == null)
                return;
            try
            {
                for (int i = 0; i < list.Count; i++)
                {
                    int size;
                    com.Write(GT.memorySwRead(list[i][0], out size), 0, size);
                    // Reply: 28h 65h 05h sw data.
                    byte[] reply = new byte[5];
                    for (int n = 0; n < reply.Length; n++)
                    {
                        // Exactly five bytes are read one at a time; the first four are not
                        // checked and only the last is used.
                        reply[n] = com.ReadByte();
                    }
                    // Shown as two uppercase hex digits plus h, e.g. a reply byte 0x0A becomes
                    // "0Ah", the same form as the preloaded values.
                    grid.Rows[i].Cells[1].Value = reply[4].ToString("X2") + "h";
                }
            }
            catch (TimeoutException)
            {
                // A timeout ends the loop: rows already read keep their new values and the rest
                // keep their old ones.
                MessageBox.Show("No display answered.", "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            com.Dispose();
        }

        private void buttonWrite_Click(object sender, EventArgs e)
        {
            List<byte[]> list = switches();
            CommunicationPort com;
            if (list == null || (com = openPort()) == null)
                return;
            // No reply is read after a write; the commands go out back to back.
            foreach (byte[] command in commands(list))
            {
                com.Write(command, 0, command.Length);
            }
            com.Dispose();
        }

        /// <summary>
        /// Writes the commands as "prt" lines, the form compile reads from a macro .dat.
        /// </summary>
        private void buttonSave_Click(object sender, EventArgs e)
        {
            List<byte[]> list = switches();
            if (list == null)
                return;
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Macro (*.dat)|*.dat";
            // Cancelling leaves saveFileName and DialogResult unchanged, so the dialog stays open.
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            StringBuilder text = new StringBuilder();
            foreach (byte[] command in commands(list))
            {
                text.Append("prt");
                foreach (byte b in command)
                {
                    // Bytes are written in lowercase, e.g. 0x3F becomes " 3fh", unlike the
                    // uppercase values shown in the grid.
                    text.Append(" ").Append(b.ToString("x2")).Append("h");
                }
                text.Append("\r\n");
            }
            // Overwrites any existing file; each command takes one ASCII line ending in CRLF.
            File.WriteAllText(dialog.FileName, text.ToString(), Encoding.ASCII);
            // Set before DialogResult, because assigning DialogResult closes the modal dialog and
            // the caller reads the name once Retry comes back.
            saveFileName = dialog.FileName;
            DialogResult = DialogResult.Retry;
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Closes the dialog. saveFileName is never cleared, so it can still hold the name from
            // an earlier save; only a Retry result marks it as new.
            DialogResult = DialogResult.Cancel;
        }
    }
}
