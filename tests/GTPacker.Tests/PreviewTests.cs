/*
 * Checks what the preview pane shows for pictures and for plain files. A node is clicked, the test
 * waits until the info box reports the compensated size, then it inspects the bitmap in the
 * preview picture box. The node's Folder settings (format, width, height) and the compensation
 * choice change the result. Each step builds on the settings left by the one before, so their
 * order matters. Plain files are shown as text or as a hex dump.
 */
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using QuaretiaLib;
using Xunit;
using static GTPacker.Tests.Harness;

namespace GTPacker.Tests
{
    public class PreviewTests
    {
        /// <summary>Clicks node and waits for the preview to finish; returns the info text.</summary>
        public static string Preview(Form1 form, TreeNode node)
        {
            // The info box is emptied first, so the wait ends on text written by this click and
            // not by an earlier one.
            TextBox info = Get<TextBox>(form, "textBoxImageInfo");
            info.Text = "";
            Click(form, node);
            Assert.True(PumpUntil(() => info.Text.Contains("Compensated Size")));
            return info.Text;
        }

        [Fact]
        public void J7_ImagePreviewShowsWhatTheModuleShows()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = Path.Combine(TempDir(), "six");
                Directory.CreateDirectory(dir);
                string path = Path.Combine(dir, "grad.png");
                using (Bitmap bmp = new Bitmap(40, 20))
                {
                    // A gradient gives quantising many different values to act on.
                    for (int x = 0; x < 40; x++)
                        for (int y = 0; y < 20; y++)
                            bmp.SetPixel(x, y, Color.FromArgb(x * 6, y * 12, 200 - x * 3));
                    bmp.Save(path);
                }
                TreeNode imageRam = Root(form, "tnImageRAM");
                Drop(form, imageRam, dir);
                TreeNode folder = imageRam.Nodes[0];
                ((Folder)folder.Tag).imageFormat = GTModule.imageFormat.Color6bit;
                PictureBox picture = Get<PictureBox>(form, "pictureBoxPreview");

                Assert.Equal("Original Image Size\r\n40 x 20\r\n      v\r\n      v\r\nCompensated Size\r\n40 x 20", Preview(form, folder.Nodes[0]));
                Bitmap shown = (Bitmap)picture.Image;
                // The picture is drawn on the 800 x 480 module canvas.
                Assert.Equal(new Size(800, 480), shown.Size);
                for (int x = 0; x < 40; x++)
                    for (int y = 0; y < 20; y++)
                    {
                        Color c = shown.GetPixel(x, y);
                        // Two bits per channel leave four levels: 0, 85, 170 and 255.
                        Assert.All(new int[] { c.R, c.G, c.B }, v => Assert.Contains(v, new[] { 0, 85, 170, 255 }));
                    }

                // The folder's resolution sizes the picture first.
                ((Folder)folder.Tag).width = 20;
                ((Folder)folder.Tag).height = 10;
                Assert.EndsWith("Compensated Size\r\n20 x 10", Preview(form, folder.Nodes[0]));

                // What lies beyond the module's width is dimmed.
                Drop(form, imageRam, TreeTests.Picture(TempDir(), "wide.png", 900, 10, Color.White));
                Preview(form, imageRam.Nodes[1]);
                shown = (Bitmap)picture.Image;
                // Inside the 800-pixel width, white stays 255. At x = 850 it reads 255 / 2 + 60 =
                // 187.
                Assert.Equal(255, shown.GetPixel(100, 5).R);
                Assert.Equal(255 / 2 + 60, shown.GetPixel(850, 5).R);

                // A missing file shows the placeholder picture.
                File.Delete(Path.Combine(dir, "grad.png"));
                ((Folder)folder.Tag).width = 0;
                ((Folder)folder.Tag).imageFormat = GTModule.imageFormat.NativeFormat;
                // The placeholder fills the 800 x 480 canvas and is mid-grey at its centre.
                Assert.StartsWith("Original Image Size\r\n800 x 480", Preview(form, folder.Nodes[0]));
                Assert.Equal(Color.FromArgb(128, 128, 128), ((Bitmap)picture.Image).GetPixel(400, 240));

                // X Compensate squeezes a picture kept in the default model's own 24-bit colour too.
                Get<ComboBox>(form, "comboBoxCompensate").SelectedIndex = 0;
                // The 900-pixel-wide white picture is reported 837 wide after X Compensate.
                Assert.EndsWith("Compensated Size\r\n837 x 10", Preview(form, imageRam.Nodes[1]));
            });
        }

        [Fact]
        public void J8_FilePreviewShowsTextAndHexDump()
        {
            Run(() =>
            {
                Form1 form = NewForm();
                string dir = TempDir();
                string text = Path.Combine(dir, "note.txt");
                // Text is written as Shift_JIS, and the preview must decode it back.
                File.WriteAllBytes(text, Encoding.GetEncoding("Shift_JIS").GetBytes("hello 日本語"));
                string bin = Path.Combine(dir, "data.bin");
                byte[] data = new byte[17];
                for (int i = 0; i < data.Length; i++)
                    data[i] = (byte)(i * 16);
                File.WriteAllBytes(bin, data);
                TreeNode gpram = Root(form, "tnGPRAM");
                // Dropped files appear in name order, so data.bin is Nodes[0] and note.txt is
                // Nodes[1].
                Drop(form, gpram, bin, text);
                TextBox preview = Get<TextBox>(form, "textBoxPreview");

                Click(form, gpram.Nodes[1]);
                Assert.Equal("hello 日本語", preview.Text);
                Assert.True(preview.Visible);
                Click(form, gpram.Nodes[0]);
                // The 17 bytes dump as 16 "XXh " entries, then CRLF, then the seventeenth entry.
                Assert.Equal("00h 10h 20h 30h 40h 50h 60h 70h 80h 90h A0h B0h C0h D0h E0h F0h \r\n00h ", preview.Text);
            });
        }
    }
}
