/*
 * Builds the image preview for the tree node the user selects and can stream the result to an
 * attached display module over a serial port. previewUpdate loads and fits the picture on the UI
 * thread, takes a new ticket and awaits previewPicture2, which applies the EXIF orientation,
 * bmpConvert and bmpTrimFrame, and optionally sends the image in vertical slices through
 * previewCom. The ticket counter, previewBreakRequest (guarded by thisLock) and the shared
 * previewCom let a newer preview or a port change make older runs give up at their next Task.Delay
 * checkpoint. previewText carries the size report from the worker back to previewUpdate.
 */
using System;
using System.IO;
using System.IO.Ports;
using QuaretiaUSBCOM;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using QuaretiaLib;
using GTPacker.Properties;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace GTPacker
{
    /// <summary>
    /// Form1 の概要の説明です
    /// </summary>
    public partial class Form1 : Form
    {
        static string[] comPorts = { };

        async void OnComboBoxSelectChanged(System.Object sender, System.EventArgs e)
        {
            // Interrupt only a preview that is actually streaming through an open port, and not
            // while the read-out panel is shown.
            if (previewCom != null && !previewCom.disposed && previewCom.IsOpen && !groupBoxReadOut.Visible)
            {
                lock(thisLock)
                {
                    previewBreakRequest = true;
                }
                // Poll every 10 ms on a pool thread, so the UI stays responsive, until the
                // streaming loop sees the break and the newest run closes and disposes the port.
                // The handler finishes only after that.
                await Task.Run(() =>
                {
                    while (previewCom != null && !previewCom.disposed)
                    {
                        System.Threading.Thread.Sleep(10);
                    };
                    return 0;
                });
            }             

        }

        /// <summary>
        /// プレビューの更新
        /// </summary>
        private async void previewUpdate()
        {
            textBoxImageInfo.Text = "";
            // The image format comes from the Folder stored in the parent node's Tag, so the
            // selected node must be a file under a folder node. Its menu item is checked to match.
            QuaretiaLib.GTModule.imageFormat format = ((Folder)treeView1.SelectedNode.Parent.Tag).imageFormat;
            imageFormatDic[((Folder)treeView1.SelectedNode.Parent.Tag).imageFormat].Checked = true;

            // A 10 x 10 blank image plus Refresh clears the old preview at once, before the
            // possibly slow file load.
            pictureBoxPreview.Image = new Bitmap(10, 10);

            this.Refresh();

            
            Bitmap bmp;
            try
            {
                // A name with one leading backslash (but not a UNC "\\" path) is relative to the
                // directory of saveFileName. Any other name is opened as a full path.
                if (!treeView1.SelectedNode.Name.StartsWith(@"\\") && treeView1.SelectedNode.Name.StartsWith(@"\"))
                {
                    string ip = Path.GetDirectoryName(saveFileName) + treeView1.SelectedNode.Name;
                    bmp = new Bitmap(ip);
                }
                else
                {
                    bmp = new Bitmap(treeView1.SelectedNode.Name);
                }
                
                
            }
            catch
            {
                // Any load failure gives a GT.X by GT.Y placeholder showing the file-not-found
                // picture in the selected UI language.
                bmp = new Bitmap(GT.X, GT.Y);
                Graphics g = Graphics.FromImage(bmp);

                if(japaneseToolStripMenuItem.Checked)
                {
                    g.DrawImage(GTPacker.Properties.Resources.FileNotFound_j, 0, 0, GT.X, GT.Y);
                }
                else
                {
                    g.DrawImage(GTPacker.Properties.Resources.FileNotFound, 0, 0, GT.X, GT.Y);
                }
                g.Dispose();
            }

            Size imgS;
            // The size before any resize is kept for the "Original Image Size" line.
            imgS = new Size(bmp.Width, bmp.Height);

            // 画像サイズのリサイズ
            if (imageSize.Width > 0 && imageSize.Height > 0)
            {
                Bitmap loaded = bmp;
                // Rescale only when both target dimensions are positive. The loaded bitmap is
                // disposed once it has been copied.
                bmp = new Bitmap(loaded, imageSize);
                loaded.Dispose();
            }

            // プレビュー画像の移動、変更
            pictureBoxPreview.Visible = true;
            textBoxPreview.Visible = false;

            // プレビュー画像の表示領域
            if (bmp.Width * previewH / previewW < bmp.Height)
            {
                pictureBoxPreview.Height = previewH;
                pictureBoxPreview.Width = (previewH * bmp.Width / bmp.Height);
            
            }
            else {
                pictureBoxPreview.Width = previewW;
                pictureBoxPreview.Height = previewW * bmp.Height / bmp.Width;     
            }

            pictureBoxPreview.Image = bmp;
            // Any running preview is told to stop before a new ticket is taken.
            breakPreviewAsync();
            int myTicket;
            lock (thisLock)
            {
                // Each call gets a larger ticket. Older runs compare their ticket with
                // previewTicketNumber and stop, so only the newest run updates the screen or
                // closes the port.
                myTicket = previewTicketNumber += 1;
                // A new preview starts with no break pending from an aborted one.
                previewBreakRequest = false;
            }
            pictureBoxPreview.Cursor = Cursors.WaitCursor;
            this.Refresh();
            try
            {
                // The awaited work resumes on the UI thread, so control properties can be touched
                // after it returns.
                bmp = await previewPicture3(myTicket, bmp, format, comboBoxPort.Text);
            }
            catch (Exception ex)
            {
                // A failed conversion or write is shown in place of the sizes, and with "on GT"
                // the newest preview closes the port as the streaming path does.
                previewText = ex.Message;
                buttonAbort.Visible = false;
                if (myTicket == previewTicketNumber && checkBoxOnModule.Checked && previewCom != null)
                {
                    previewCom.Close();
                    previewCom.Dispose();
                }
            }
            pictureBoxPreview.Cursor = Cursors.Default;
            // Only the newest, unbroken run shows its result. The box is fitted again because
            // conversion and trimming can change the size.
            if (bmp != null && myTicket == previewTicketNumber && !previewBreakRequest)
            {

                if (bmp.Width * previewH / previewW < bmp.Height)
                {
                    pictureBoxPreview.Height = previewH;
                    pictureBoxPreview.Width = (previewH * bmp.Width / bmp.Height);

                }
                else
                {
                    pictureBoxPreview.Width = previewW;
                    pictureBoxPreview.Height = previewW * bmp.Height / bmp.Width;
                }

                pictureBoxPreview.Image = bmp;

                // 画像情報表示テキストボックス
                string r = "";
                r += "Original Image Size\r\n" + imgS.Width.ToString() + " x " + imgS.Height.ToString() + "\r\n";
                if(japaneseToolStripMenuItem.Checked)
                {
                    r += "　　↓\r\n";
                }
                else
                {
                    r += "      v\r\n      v\r\n";
                }
                // previewText is set by previewPicture2 (sizes, or "Abort Preview") or by the
                // catch above.
                textBoxImageInfo.Text = r + previewText;
            }


        }

        /// <summary>
        /// プレビュー準備（スレッドを抜けている状態）
        /// </summary>
        /// <param name="MyTicket">チケット</param>
        /// <param name="bmp">画像データ</param>
        /// <param name="format">画像フォーマット</param>
        /// <param name="portName">ポート番号</param>
        /// <returns>Task</returns>
        async Task<Bitmap> previewPicture3(int MyTicket, Bitmap bmp, QuaretiaLib.GTModule.imageFormat format, string portName)
        {

            // 待機
            return await previewPicture2(MyTicket, bmp, format, portName);
        }

        /// <summary>
        /// プレビュー処理
        /// </summary>
        /// <param name="MyTicket">チケット</param>
        /// <param name="bmp">画像データ</param>
        /// <param name="format">画像フォーマット</param>
        /// <param name="portName">ポート番号</param>
        /// <returns>Task</returns>
        async Task<Bitmap> previewPicture2(int MyTicket, Bitmap bmp, QuaretiaLib.GTModule.imageFormat format, string portName)
        {
            
            // Exif情報による反転
            string ret = "";

            // Reads EXIF tag 0x0112 (orientation). Values 3, 6 and 8 map to rotations, and any
            // other value leaves the image as is. If the tag appears more than once, the last one
            // wins.
            System.Drawing.RotateFlipType rot = System.Drawing.RotateFlipType.RotateNoneFlipNone;
            foreach (var item in bmp.PropertyItems)
            {
                if (item.Id == 0x0112)
                {
                    switch (item.Value[0])
                    {
                        case 3:
                            //横180度回転
                            rot = System.Drawing.RotateFlipType.Rotate180FlipNone;
                            break;
                        case 6:
                            //右90度回転
                            rot = System.Drawing.RotateFlipType.Rotate90FlipNone;
                            break;
                        case 8:
                            //左90度回転
                            rot = System.Drawing.RotateFlipType.Rotate270FlipNone;
                            break;
                        default:
                            break;
                    }
                }
            }
            bmp.RotateFlip(rot);

            // The vertical/horizontal pitch ratio from the text boxes drives the aspect
            // compensation. Non-numeric text makes Single.Parse throw, and previewUpdate shows
            // that message.
            bmpConvert(ref bmp, Single.Parse(textBoxPitchY.Text) / Single.Parse(textBoxPitchX.Text), comboBoxCompensate.SelectedIndex, format,out int compensateMax,out int compensateMin);
            // Each Task.Delay(1) yields to the UI thread so a newer preview or an abort can run.
            // Afterwards a stale ticket or a pending break ends the run early, and the break flag
            // is cleared.
            await Task.Delay(1);

            if (MyTicket != previewTicketNumber)
            {
                return bmp;
            }
            if(previewBreakRequest)
            {
                lock(this)
                {
                    previewBreakRequest = false;
                }
                return bmp;
            }
            // ret keeps the size report so it can be reused in the final or "Abort Preview" text.
            previewText = ret = ret + "Compensated Size\r\n" + bmp.Width.ToString() + " x " + bmp.Height.ToString();
            await Task.Delay(1);

            if (MyTicket != previewTicketNumber)
            {
                return bmp;
            }
            if (previewBreakRequest)
            {
                lock (this)
                {
                    previewBreakRequest = false;
                }
                return bmp;
            }

            // Trimming runs after the size report, so the reported size is the compensated size,
            // not the trimmed one.
            bmpTrimFrame(ref bmp);
            await Task.Delay(1);

            if (MyTicket != previewTicketNumber)
            {
                return bmp;
            }
            if (previewBreakRequest)
            {
                lock (this)
                {
                    previewBreakRequest = false;
                }
                return bmp;
            }

            // OnModule
            if (checkBoxOnModule.Checked && comportTest())
            {
                if (portName.Trim() == "")
                {
                    return bmp;
                }

                string comport = CommunicationPort.comPortNumber(portName);

                // An open port left by an earlier run is reused. A new one uses the selected bit
                // rate, or 38400 if the combo text is not a number.
                if (previewCom == null || previewCom.disposed)
                {
                    int bps;
                    if (!int.TryParse(comboBoxBPS.Text, out bps))
                    {
                        bps = 38400;
                    }
                    previewCom = new CommunicationPort(comport, bps, Parity.None);
                }

                if (!previewCom.IsOpen)
                {
                    previewCom.Open();
                }
                if (previewCom.IsOpen)
                {
                    if (checkBoxOnModule.Checked)
                    {
                        buttonAbort.Visible = true;
                        this.Refresh();
                    }

                    // Only the part of the image that fits within GT.X by GT.Y is sent.
                    int BMPW = System.Math.Min(bmp.Width, GT.X);
                    int BMPH = System.Math.Min(bmp.Height, GT.Y);

                    // Slice width is a multiple of 8 that grows with the display width. Example:
                    // GT.X 256 gives (256/200/8 + 1)*8 = 8; GT.X 1600 gives (1600/200/8 +
                    // 1)*8 = 16.
                    int pixUnit = (GT.X / 200 / 8 + 1) * 8;
                    byte[] GTImage;
                    int GTImagePos;

                    // The image goes out as vertical slices pixUnit pixels wide. For each slice
                    // the code sends a cursor move to (x, 0), a bit-image header for pixW x BMPH,
                    // then the pixels row by row. Once the ticket is stale or a break is pending,
                    // the remaining slices are skipped but the loop still runs to the end.
                    for (int x = 0; x < BMPW; x += pixUnit)
                    {
                        if (checkBoxOnModule.Checked)
                        {
                            await Task.Delay(1);

                            if (MyTicket != previewTicketNumber || previewBreakRequest)
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }

                        // The last slice can be narrower. For example, with a width of 250 and
                        // pixUnit 8, the slice at x = 248 has pixW 2.
                        int pixW = System.Math.Min(pixUnit, BMPW - x);
                        previewCom.Write(GT.cursorSet(x, 0, out int outLength), 0, outLength);
                        previewCom.Write(GT.RealtimeBitImageDsiplay(pixW, BMPH, out outLength), 0, outLength);

                        switch (GT.colorDepth)
                        {
                            case 16:
                                GTImage = new byte[pixW * BMPH * 2 + 1];
                                GTImage[0] = 0x91;
                                GTImagePos = 0;
                                for (int y = 0; y < BMPH; y++)
                                {
                                    for (int i = x; i < x + pixW; i++)
                                    {
                                        // Two bytes per pixel. The first byte holds B bits 7-3 in
                                        // bits 6-2 and G bits 7-6 in bits 1-0, and bit 7 is set
                                        // when the low three bits of R, G and B add up to at least
                                        // 12. The second byte holds G bits 5-3 in bits 7-5 and R
                                        // bits 7-3 in bits 4-0. Example: white (255,255,255) gives
                                        // 0xFF 0xFF.
                                        GTImage[GTImagePos++] = (byte)((((bmp.GetPixel(i, y).B & 248) >> 1) | ((bmp.GetPixel(i, y).G & 192) >> 6)) | ((((bmp.GetPixel(i, y).R & 7) + (bmp.GetPixel(i, y).G & 7) + (bmp.GetPixel(i, y).B & 7)) >= (0 + 8 + 4)) ? 0x80 : 0x00));
                                        GTImage[GTImagePos++] = (byte)(((bmp.GetPixel(i, y).G & 56) << 2) | ((bmp.GetPixel(i, y).R & 248) >> 3));

                                    }
                                }
                                previewCom.Write(GTImage, 0, GTImagePos);
                                break;


                            case 24:
                            default:
                                // Three bytes per pixel in B, G, R order.
                                GTImage = new byte[pixW * BMPH * 3 + 1];
                                GTImage[0] = 0x98; //BGR
                                GTImagePos = 0;
                                for (int y = 0; y < BMPH; y++)
                                {
                                    for (int i = x; i < x + pixW; i++)
                                    {
                                        GTImage[GTImagePos++] = bmp.GetPixel(i, y).B;
                                        GTImage[GTImagePos++] = bmp.GetPixel(i, y).G;
                                        GTImage[GTImagePos++] = bmp.GetPixel(i, y).R;
                                    }
                                }
                                previewCom.Write(GTImage, 0, GTImagePos);
                                break;
                        }

                    }
                    // The cursor is returned to the origin after the last slice.
                    previewCom.Write(GT.cursorSet(0, 0, out int outLength1), 0, outLength1);

                }

                // Only the newest run closes and disposes the port, so a newer run still using the
                // shared previewCom keeps it open. This close is also what ends the wait in
                // OnComboBoxSelectChanged.
                if (MyTicket == previewTicketNumber)
                {
                    previewCom.Close();
                    previewCom.Dispose();
                }
                buttonAbort.Visible = false;

                await Task.Delay(1);

                // A run that was superseded or broken reports "Abort Preview" ahead of its size
                // text.
                if (MyTicket != previewTicketNumber || previewBreakRequest)
                {
                    previewText = "Abort Preview\r\n" + ret;
                    return bmp;
                }
                previewText = ret;
            }

            return bmp;


        }

    }
}
