/*
 * Drives the form's serial-link features against a Listener that stands in for the display. Each
 * test connects a form to the display port and calls a button or key handler by reflection. It
 * then pumps messages until the listener has received enough bytes and compares the exact byte
 * stream. Listener.Reply decides what, if anything, is sent back, which lets a test script the
 * firmware's answers. Messages holds the texts shown to the user, which several tests check as
 * well.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class LinkTests
    {
        /// <summary>
        /// Frames that wrap a command: SetupIn goes before the command and SetupOut after it, as
        /// the expected streams of J13 and J17 show.
        /// </summary>
        public static readonly byte[] SetupIn = { 0x1F, 0x28, 0x65, 0x01, 0x49, 0x4E };
        public static readonly byte[] SetupOut = { 0x1F, 0x28, 0x65, 0x02, 0x4F, 0x55, 0x54 };
        /// <summary>
        /// The firmware query. Display answers only once the received bytes end with it.
        /// </summary>
        private static readonly byte[] FirmwareQuery = { 0x1F, 0x28, 0x65, 0x40, 0x02 };

        public static bool EndsWith(List<byte> data, byte[] tail)
        {
            // A list shorter than tail gives false before Skip is reached. For example, 3 received
            // bytes never match the 5-byte query.
            return data.Count >= tail.Length && data.Skip(data.Count - tail.Length).SequenceEqual(tail);
        }

        /// <summary>A listener that answers the firmware version query with version.</summary>
        private static Listener Display(string version)
        {
            Listener display = new Listener();
            // A null reply sends nothing. After a match data is emptied, and the answer is the
            // four-byte reply head followed by each version character as one byte, so "1.20"
            // becomes 31 2E 32 30.
            display.Reply = data =>
            {
                if (!EndsWith(data, FirmwareQuery))
                    return null;
                data.Clear();
                return new byte[] { 0x28, 0x65, 0x40, 0x02 }.Concat(version.Select(c => (byte)c)).ToArray();
            };
            return display;
        }

        public static Form1 Connected()
        {
            // The port box is set to the display ID, so the link handlers talk to the test
            // listener.
            Form1 form = NewForm();
            Get<ComboBox>(form, "comboBoxPort").Text = Form1.QuaretiaDisplayID;
            return form;
        }

        private static byte[] Bytes(params int[] values)
        {
            // Lets frames be written as int literals. The cast is unchecked, so only the low eight
            // bits of each value are kept.
            return values.Select(v => (byte)v).ToArray();
        }

        [Fact]
        public void J13_SendCommandSendsTheWrittenBytesAndShowsTheAnswer()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    // Every write gets the answer 28 41 and the gathered data is emptied, so each
                    // send shows the same answer in the read-out.
                    display.Reply = data => { data.Clear(); return Bytes(0x28, 0x41); };
                    Form1 form = Connected();
                    TextBox command = Get<TextBox>(form, "txtCmd");
                    // AutoMacro1 fills the command box. Sending it yields the command framed by
                    // SetupIn and SetupOut.
                    Invoke(form, "AutoMacro1", null, EventArgs.Empty);
                    Invoke(form, "btnCmdSend_Click", null, EventArgs.Empty);
                    byte[] expected = SetupIn.Concat(Bytes(0x1F, 0x28, 0x65, 0x03, 0x13, 0x01)).Concat(SetupOut).ToArray();
                    Assert.True(PumpUntil(() => display.Received.Length >= expected.Length));
                    Assert.Equal(expected, display.Received);
                    TextBox readOut = Get<TextBox>(form, "textBoxReadOut");
                    Assert.True(PumpUntil(() => readOut.Text.Contains("28 41")));
                    Assert.True(Get<GroupBox>(form, "groupBoxReadOut").Visible);

                    // Braced and bracketed hex accepts both 28h and 0x0c forms. Quoted text goes
                    // out as UTF-8 (é as C3 A9). Text after ' or // up to the line end is skipped,
                    // so 99h and 98h are never sent, leaving six bytes in all.
                    command.Text = "{1Fh 28h} \"Aé\" ' a comment [99h]\r\n// [98h]\r\n[0x0c]";
                    Invoke(form, "btnCmdSend_Click", null, EventArgs.Empty);
                    Assert.True(PumpUntil(() => display.Received.Length >= expected.Length + 6));
                    Assert.Equal(Bytes(0x1F, 0x28, 0x41, 0xC3, 0xA9, 0x0C), display.Received.Skip(expected.Length).ToArray());

                    // A bad token stops the whole send, including the valid 1fh before it, and
                    // shows one message.
                    command.Text = "[1fh zz]";
                    Invoke(form, "btnCmdSend_Click", null, EventArgs.Empty);
                    // A fixed wait, because the check is that no further bytes arrive.
                    Pump(200);
                    Assert.Equal(expected.Length + 6, display.Received.Length);
                    Assert.Equal(new[] { "Not a byte: zz" }, Messages);

                    // Both clear buttons empty their boxes.
                    Invoke(form, "buttonReadClear_Click", null, EventArgs.Empty);
                    Invoke(form, "btnCmdClear_Click", null, EventArgs.Empty);
                    Assert.Equal("", readOut.Text);
                    Assert.Equal("", command.Text);
                }
            });
        }

        [Fact]
        public void J14_MapLineUnderTheCaretIsSent()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    Form1 form = Connected();
                    TextBox map = Get<TextBox>(form, "textBoxDebug");
                    map.Text = "//ImageRAM\r\n00000000h    Image:    a.png X=4 Y=2\r\n         [1Fh 28h 66h 31h 00h ]\r\n// END\r\n";
                    map.SelectionStart = map.Text.IndexOf("28h");
                    // Enter sends the bracketed bytes of the line that holds the caret.
                    Invoke(form, "textBoxDebug_KeyPress", map, new KeyPressEventArgs('\r'));
                    Assert.True(PumpUntil(() => display.Received.Length >= 5));
                    // Caret on the //ImageRAM comment line: a double-click there sends nothing, so
                    // the total stays at the first five bytes.
                    map.SelectionStart = 2;
                    Invoke(form, "textBoxDebug_DoubleClick", map, EventArgs.Empty);
                    Pump(200);
                    Assert.Equal(Bytes(0x1F, 0x28, 0x66, 0x31, 0x00), display.Received);
                }
            });
        }

        [Fact]
        public void J15_PortListFirmwareCheckCursorAndClearScreen()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                ComboBox port = Get<ComboBox>(form, "comboBoxPort");
                // With only the listener present, the dropdown lists just the display ID and
                // enables the port check.
                Invoke(form, "comboBoxPort_DropDown", port, EventArgs.Empty);
                Assert.Equal(new object[] { Form1.QuaretiaDisplayID }, port.Items.Cast<object>().ToArray());
                Assert.True(Get<Button>(form, "buttonCheckPort").Enabled);
                port.Text = Form1.QuaretiaDisplayID;
                ToolStripStatusLabel status = Get<ToolStripStatusLabel>(form, "toolStripStatusLabelDisplayStatus");
                using (Listener display = Display("1.20"))
                {
                    // The check sends the firmware query and keeps the four answered version bytes
                    // in firmVersion, the first byte highest.
                    Invoke(form, "buttonCheckPort_Click", null, EventArgs.Empty);
                    Assert.Equal(0x312E3230u, Get<uint>(form, "firmVersion"));
                    Assert.Equal("Firmware F1.20", status.Text);

                    // Move cursor sends X=10 and Y=300 as little-endian pairs (0A 00 and 2C 01),
                    // and clear screen sends 0C. A non-number Y sends nothing and raises the only
                    // message.
                    Get<TextBox>(form, "textBoxCursorX").Text = "10";
                    Get<TextBox>(form, "textBoxCursorY").Text = "300";
                    Invoke(form, "buttonMoveCursor_Click", null, EventArgs.Empty);
                    Invoke(form, "buttonClearScreen_Click", null, EventArgs.Empty);
                    Get<TextBox>(form, "textBoxCursorY").Text = "y";
                    Invoke(form, "buttonMoveCursor_Click", null, EventArgs.Empty);
                    Assert.True(PumpUntil(() => display.Received.Length >= 5 + 9));
                    // An extra wait so that stray bytes would show up before the exact comparison.
                    Pump(100);
                    Assert.Equal(FirmwareQuery.Concat(Bytes(0x1F, 0x28, 0x61, 0x01, 10, 0, 0x2C, 0x01, 0x0C)), display.Received);
                    Assert.Single(Messages);
                }
                // With the port closed and the listener gone, the check gets no answer and resets
                // firmVersion to 0.
                Invoke(form, "closeCommandCom");
                Invoke(form, "buttonCheckPort_Click", null, EventArgs.Empty);
                Assert.Equal(0u, Get<uint>(form, "firmVersion"));
                Assert.Equal("No display answered.", status.Text);
            });
        }

        [Fact]
        public void J16_WriteDisplaySendsTheExportAndFileToDispAChosenBin()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    Form1 form = Connected();
                    string dir = TempDir();
                    // A 3 x 3 picture in Image RAM, checked for writing.
                    Drop(form, Root(form, "tnImageRAM"), TreeTests.Picture(dir, "p.png", 3, 3, Color.Blue));
                    Get<CheckBox>(form, "checkBoxImageRam").Checked = true;
                    Invoke(form, "buttonWriteDisplay_Click", null, EventArgs.Empty);
                    byte[] written = File.ReadAllBytes("temp.bin");
                    // temp.bin in the working folder holds 3 x 3 pixels at 3 bytes each, which is
                    // 27 bytes, plus 12 more. The same bytes go to the display.
                    Assert.Equal(12 + 27, written.Length);
                    Assert.True(PumpUntil(() => display.Received.Length >= written.Length));
                    Assert.Equal(written, display.Received);
                    // A completed write also enables the export button.
                    Assert.True(Get<Button>(form, "buttonMap").Enabled);

                    string chosen = Path.Combine(dir, "chosen.bin");
                    File.WriteAllBytes(chosen, Bytes(1, 2, 3));
                    // The queued path answers the file prompt. The chosen file's bytes go out
                    // unchanged after the earlier ones.
                    FileAnswers.Enqueue(chosen);
                    Invoke(form, "buttonFile2Disp_Click", null, EventArgs.Empty);
                    Assert.True(PumpUntil(() => display.Received.Length >= written.Length + 3));
                    Assert.Equal(Bytes(1, 2, 3), display.Received.Skip(written.Length).ToArray());
                }
            });
        }

        [Fact]
        public void J17_TouchPackageSwitchNeedsFirmware120()
        {
            Run(() =>
            {
                using (Listener display = Display("1.10"))
                {
                    Form1 form = Connected();
                    // Below 1.20 only the firmware query is sent, and the switch is refused with a
                    // message.
                    Invoke(form, "package2ToolStripMenuItem_Click", null, EventArgs.Empty);
                    Pump(200);
                    Assert.Equal(FirmwareQuery, display.Received);
                    Assert.Equal(new[] { "Firmware version F1.20 or later is required." }, Messages);
                }
                using (Listener display = Display("1.20"))
                {
                    Form1 form = Connected();
                    Invoke(form, "package2ToolStripMenuItem_Click", null, EventArgs.Empty);
                    // At 1.20 the query is followed by the switch command inside SetupIn and
                    // SetupOut.
                    byte[] expected = FirmwareQuery.Concat(SetupIn).Concat(Bytes(0x1F, 0x28, 0x65, 0x03, 0x3F, 0x02)).Concat(SetupOut).ToArray();
                    Assert.True(PumpUntil(() => display.Received.Length >= expected.Length));
                    Assert.Equal(expected, display.Received);
                }
            });
        }

        [Fact]
        public void J7_OnGtStreamsThePictureInSlicesAndAbortStopsIt()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    Form1 form = Connected();
                    // With the module box checked, previewing a picture also streams it to the
                    // display.
                    Get<CheckBox>(form, "checkBoxOnModule").Checked = true;
                    TreeNode imageRam = Root(form, "tnImageRAM");
                    Drop(form, imageRam, TreeTests.Picture(TempDir(), "red.png", 20, 4, Color.Red));
                    PreviewTests.Preview(form, imageRam.Nodes[0]);

                    // 800 x 480 (the picture on the module-sized canvas) in slices 8 pixels wide.
                    const int slice = 8 + 9 + 8 * 480 * 3;
                    // Each slice is an 8-byte cursor move, a 9-byte header and 8 x 480 pixels at 3
                    // bytes. 800 / 8 gives 100 slices, plus a final 8-byte cursor move.
                    Assert.True(PumpUntil(() => display.Received.Length >= 100 * slice + 8));
                    byte[] sent = display.Received;
                    Assert.Equal(100 * slice + 8, sent.Length);
                    // The first slice moves to 0,0, and its header gives width 8 and height 480
                    // (E0 01). The first red pixel arrives as 00 00 FF.
                    Assert.Equal(Bytes(0x1F, 0x28, 0x61, 0x01, 0, 0, 0, 0, 0x1F, 0x28, 0x66, 0x33, 8, 0, 0xE0, 0x01, 0x98, 0x00, 0x00, 0xFF), sent.Take(20).ToArray());
                    // The second slice starts 8 pixels to the right.
                    Assert.Equal(Bytes(0x1F, 0x28, 0x61, 0x01, 8, 0, 0, 0), sent.Skip(slice).Take(8).ToArray());
                    // Pixels go row by row, 8 per row. Offset 17 + 4 x 8 x 3 is row 4, below the
                    // 4-row picture, so it is black.
                    Assert.Equal(Bytes(0, 0, 0), sent.Skip(17 + 4 * 8 * 3).Take(3).ToArray());

                    // Abort part-way: fewer slices, then the cursor goes home.
                    Click(form, imageRam.Nodes[0]);
                    // Clicking the node again starts a second stream, which is aborted once more
                    // than three of its slices are in.
                    Assert.True(PumpUntil(() => display.Received.Length > sent.Length + 3 * slice));
                    Invoke(form, "buttonAbort_Click", null, EventArgs.Empty);
                    // The stream ends by closing its port.
                    Assert.True(PumpUntil(() => Get<QuaretiaUSBCOM.CommunicationPort>(form, "previewCom").disposed));
                    // The aborted stream still ends in whole slices plus the 8-byte cursor move,
                    // and it is shorter than a full one.
                    Assert.True(PumpUntil(() => (display.Received.Length - sent.Length) % slice == 8));
                    Assert.True(display.Received.Length - sent.Length < 100 * slice);
                }
            });
        }
    }
}
