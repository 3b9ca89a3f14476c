/*
 * UI tests for the memory switch dialog and the slideshow window that Form1 opens. Each test runs
 * inside Harness.Run with a Listener standing in for the display, drives the window by reflection,
 * and then checks the bytes the Listener received and the message boxes the harness recorded.
 * Steps hooks Harness.OnForm so that queued actions run on the open dialog while the menu click
 * that opened it is still waiting in its modal loop.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class DialogTests
    {
        /// <summary>
        /// Runs each step once on the open window of type T, after the harness tick that found
        /// it, so that a step may open dialogs of its own; with no step left the harness closes it.
        /// </summary>
        private static void Steps<T>(Queue<Action<T>> steps) where T : Form
        {
            // This replaces any earlier OnForm. The harness calls it on each 50 ms tick for every
            // visible window other than Form1, so the same window of type T is seen many times
            // while one step runs.
            OnForm = f =>
            {
                T window = f as T;
                if (window == null || steps.Count == 0)
                    return false;
                // The Tag marks a step in progress. A step that opens a message box or a file
                // dialog keeps pumping messages, so ticks keep coming, and without the mark a
                // later tick would start the next step on top of it. Returning true in both cases
                // keeps the window open.
                if (window.Tag == null)
                {
                    window.Tag = "busy";
                    Action<T> step = steps.Dequeue();
                    // BeginInvoke puts the step after this tick. The Tag goes back to null only
                    // when the step returns, so the tick after that starts the following step.
                    window.BeginInvoke((Action)(() => { step(window); window.Tag = null; }));
                }
                return true;
            };
        }

        [Fact]
        public void J18_MemorySwitchesReadWriteAndSaveMacro()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    // This answers only a read request, whose last five bytes are 1F 28 65 05
                    // followed by a switch number. It echoes 28 65 05 and the switch, then sends
                    // value 07 for switch 0x13 and 02 for any other. It clears the connection's
                    // bytes so the next match uses only bytes received after this answer. Writes
                    // get no answer.
                    display.Reply = data =>
                    {
                        if (data.Count < 5 || !data.Skip(data.Count - 5).Take(4).SequenceEqual(new byte[] { 0x1F, 0x28, 0x65, 0x05 }))
                            return null;
                        byte sw = data[data.Count - 1];
                        data.Clear();
                        return new byte[] { 0x28, 0x65, 0x05, sw, (byte)(sw == 0x13 ? 0x07 : 0x02) };
                    };
                    Form1 form = LinkTests.Connected();
                    string macro = Path.Combine(TempDir(), "switches.dat");
                    int sentBeforeRefusal = 0;
                    string readBack = null;
                    Queue<Action<memSw>> steps = new Queue<Action<memSw>>();
                    // Step one writes row 0 as 01h, then reads both rows back (07h and 02h from
                    // the Reply above). Row 1 then gets 1G, which is not one hex byte, so its
                    // write sends nothing and its save is refused as well; these are the two
                    // messages counted below.
                    steps.Enqueue(dialog =>
                    {
                        DataGridView grid = Get<DataGridView>(dialog, "grid");
                        grid.Rows[0].Cells[1].Value = "01h";
                        Invoke(dialog, "buttonWrite_Click", null, EventArgs.Empty);
                        Invoke(dialog, "buttonRead_Click", null, EventArgs.Empty);
                        readBack = grid.Rows[0].Cells[1].Value + " " + grid.Rows[1].Cells[1].Value;
                        sentBeforeRefusal = display.Received.Length;
                        grid.Rows[1].Cells[1].Value = "1G";
                        Invoke(dialog, "buttonWrite_Click", null, EventArgs.Empty);
                        Invoke(dialog, "buttonSave_Click", null, EventArgs.Empty);
                    });
                    // Step two runs on the same dialog: valid values and a queued file name let
                    // the save write the macro. With no step left, the next tick closes the
                    // dialog.
                    steps.Enqueue(dialog =>
                    {
                        DataGridView grid = Get<DataGridView>(dialog, "grid");
                        grid.Rows[0].Cells[1].Value = "01h";
                        grid.Rows[1].Cells[1].Value = "0";
                        FileAnswers.Enqueue(macro);
                        Invoke(dialog, "buttonSave_Click", null, EventArgs.Empty);
                    });
                    Steps(steps);
                    // This call returns only after the dialog has closed, and the asserts below
                    // rely on that.
                    Invoke(form, "memorySwitchesToolStripMenuItem_Click", null, EventArgs.Empty);

                    // Only the first write reached the display: SetupIn, switch 0x13 set to 01,
                    // switch 0x3F set to 00 (row 1's value before it was changed), then SetupOut.
                    // The two reads follow with nothing around them.
                    byte[] written = LinkTests.SetupIn.Concat(new byte[] { 0x1F, 0x28, 0x65, 0x03, 0x13, 0x01, 0x1F, 0x28, 0x65, 0x03, 0x3F, 0x00 }).Concat(LinkTests.SetupOut).ToArray();
                    byte[] read = { 0x1F, 0x28, 0x65, 0x05, 0x13, 0x1F, 0x28, 0x65, 0x05, 0x3F };
                    Assert.Equal(written.Concat(read), display.Received);
                    Assert.Equal("07h 02h", readBack);
                    Assert.Equal(sentBeforeRefusal, display.Received.Length);
                    Assert.Equal(2, Messages.Count(m => m.StartsWith("Switch and value must be one hex byte")));

                    // The saved macro has one prt line per command in lowercase hex with an h
                    // suffix, and these are the same four commands whose bytes make up written.
                    Assert.Equal("prt 1fh 28h 65h 01h 49h 4eh\r\nprt 1fh 28h 65h 03h 13h 01h\r\nprt 1fh 28h 65h 03h 3fh 00h\r\nprt 1fh 28h 65h 02h 4fh 55h 54h\r\n", File.ReadAllText(macro));
                    // Saving also adds the file under the macro root, with its full path as the
                    // node name.
                    TreeNode macroRoot = Root(form, "tnMACRO");
                    Assert.Equal(macro, macroRoot.Nodes.Cast<TreeNode>().Single().Name);

                    // Exporting only the macro area compiles that file back into exactly the bytes
                    // that went over the link, followed by 2048 zero bytes.
                    foreach (string box in new[] { "checkBoxImageRam", "checkBoxFROM2", "checkBoxGPRAM", "checkBoxGPROM" })
                        Get<CheckBox>(form, box).Checked = false;
                    Get<CheckBox>(form, "checkBoxMacroMem").Checked = true;
                    Invoke(form, "compile", true);
                    Assert.Equal(written.Concat(new byte[2048]), File.ReadAllBytes("temp.bin"));
                }
            });
        }

        [Fact]
        public void J19_SlideshowSendsTheMapsImageLinesInTurnUntilClosed()
        {
            Run(() =>
            {
                using (Listener display = new Listener())
                {
                    Form1 form = LinkTests.Connected();
                    string dir = TempDir();
                    string map = Path.Combine(dir, "map.txt");
                    // The map has one ImageRAM entry with two bracketed command lines and a braced
                    // line between them. Only the bracketed commands are expected among the bytes
                    // sent.
                    File.WriteAllText(map, "//ImageRAM\r\n00000000h    Image:    a.png\r\n         [1Fh 28h 66h 31h 01h ]\r\n    {1Bh 74h FEh }\r\n         [1Fh 28h 66h 31h 02h ]\r\n// END\r\n", Encoding.UTF8);
                    // A 100 ms interval lets several slides pass within the 600 ms pumped below.
                    Get<Timer>(form, "timerSlidshow").Interval = 100;
                    byte[] first = { 0x1F, 0x28, 0x66, 0x31, 0x01 };
                    byte[] second = { 0x1F, 0x28, 0x66, 0x31, 0x02 };
                    int atClose = -1;
                    // This keeps the slideshow window open until three 5-byte commands have
                    // arrived, then records the count and closes the window. Returning true stops
                    // the harness from closing the window itself or recording it as a message.
                    OnForm = f =>
                    {
                        if (!(f is Slidshow))
                            return false;
                        if (display.Received.Length >= 15)
                        {
                            atClose = display.Received.Length;
                            f.Close();
                        }
                        return true;
                    };
                    FileAnswers.Enqueue(map);
                    Invoke(form, "slidshowByMapToolStripMenuItem_Click", null, EventArgs.Empty);
                    Pump(600);
                    // After the second command, the show wraps back to the first.
                    Assert.Equal(first.Concat(second).Concat(first), display.Received.Take(15));
                    Assert.False(Get<Timer>(form, "timerSlidshow").Enabled);
                    // Closing stops the timer, so at most one more 5-byte command can follow the
                    // count taken at close.
                    Assert.True(display.Received.Length <= atClose + 5);

                    string none = Path.Combine(dir, "none.txt");
                    File.WriteAllText(none, "// END\r\n");
                    FileAnswers.Enqueue(none);
                    Invoke(form, "slidshowByMapToolStripMenuItem_Click", null, EventArgs.Empty);
                    // A map with no command gives only this message, and no slideshow window
                    // records anything.
                    Assert.Equal(new[] { "No image display command in the map." }, Messages);
                }
            });
        }
    }
}
