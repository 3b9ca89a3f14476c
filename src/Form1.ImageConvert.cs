/*
 * Drives the preview pane for the tree view: selecting a node sets the format radio buttons,
 * resolution and start-address fields, and shows file text, a hex dump or a converted bitmap. An
 * image is rotated by its EXIF orientation, resized by the pixel-pitch ratio and quantised in
 * bmpConvertFast to a format capped by GT.NativeColorFormat. bmpTrimFrame then dims whatever lies
 * outside GT.X by GT.Y and pads the bitmap with black. With the on-module box checked,
 * previewPicture2_SameSl also streams the pixels over a serial port in vertical strips, and
 * closeCommandCom hides the readout and waits until previewCom is disposed. The format radio
 * handlers store the user's choice in the selected node's Folder tag.
 */
#pragma warning disable 168, 414

using System;
using System.Drawing;
using System.Drawing.Imaging;
using QuaretiaLib;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Management;
using System.Linq;
using System.Threading.Tasks;

using System.Media;


namespace GTPacker
{
    partial class Form1
    {
        /// <summary>
        /// Accepts only a buffer of exactly 1024 bytes; any other length returns false with nameRev
        /// left empty. The buffer is passed to decript by ref before any check, so the checks below
        /// see what decript leaves in bb.
        /// </summary>
        private bool isTPSetting(byte[] bb,out string nameRev){
            nameRev = "";
            if(bb.Length != 1024){
                return false;
            }
            decript(ref bb);
            // The running update_crc_16 value over all 1024 bytes must end at zero, otherwise the
            // block is rejected.
            UInt16 crc = 0;
            int i;
            for(i = 0;i < 1024;i++){
                crc = update_crc_16(crc,bb[i]);
            }
            if(crc != 0){
                return false;
            }
            // After the checksum passes, the block still needs 'T' and 'P' at offsets 0 and 1 and
            // 'A' at offset 22.
            if(( bb[0] != 'T') || (bb[1] != 'P') || (bb[22] != 'A')){
                return false;
            }
            // nameRev is 19 ASCII characters: offsets 2 to 16 (15 bytes) followed by offsets 18 to
            // 21 (4 bytes). Offset 17 is skipped.
            byte[] b_temp = new byte[15 + 4];
            Array.Copy(bb,2,b_temp,0,15);
            Array.Copy(bb,18,b_temp,15,4);
            nameRev = Encoding.ASCII.GetString(b_temp);
            return true;
        }
        
        /// <summary>
        /// Stops the readout timer and hides the readout panel and its splitter before releasing
        /// previewCom, so nothing in the readout UI stays visible without a port.
        /// </summary>
        void closeCommandCom(){
            timerReadout.Enabled = false;
            groupBoxReadOut.Visible = false;
            splitter4.Visible = false;
            if(previewCom != null && !previewCom.disposed){
                previewCom.Dispose();
            }
            // Spins until previewCom.disposed turns true, so the caller does not continue until
            // the port object reports disposal. The null check lets this method run before any
            // preview port was created.
            if(previewCom != null){
                while(previewCom.disposed == false){
                    //wait;
                }
            }
        }
        
        /// <summary>
        /// Refreshes the right-hand panels from the selected node's ImageIndex: 1 and 5 are folders
        /// with a format, 2 is an image under a folder, 3 is a file shown as text or hex, and 4 or
        /// any other index clears everything. With no selected node, nothing changes except the
        /// cursor.
        /// </summary>
        void treeViewUpdate()
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            
            // Any open preview port is closed first, so a new selection cannot overlap with a
            // transfer from the previous one.
            if(checkBoxOnModule.Checked){
                //turn off any communications
                closeCommandCom();
            }

            if (treeView1.SelectedNode != null)
            {
                switch (treeView1.SelectedNode.ImageIndex)
                {
                    case 1:
                    //Screen
                    case 5:         //selected screen
                        imageFormatEnable(true);
                        textBoxImageInfo.Text = "";
                        
                        try
                        {
                            // Checking the radio button through imageFormatDic fires its
                            // CheckedChanged handler, which writes the same format back into the
                            // Folder, so the value does not change.
                            imageFormatDic[((Folder)(treeView1.SelectedNode.Tag)).imageFormat].Checked = true;

                            // The start address is shown in hex with an "h" suffix, for example
                            // 4096 becomes "1000h". A negative address means none is set, and the
                            // box is left blank.
                            if (((Folder)(treeView1.SelectedNode.Tag)).startAddress >= 0)
                            {
                                textBoxFolderStartAdd.Text = ((Folder)(treeView1.SelectedNode.Tag)).startAddress.ToString("X") + "h";
                            }
                            else
                            {
                                textBoxFolderStartAdd.Text = "";
                            }
                        }
                        catch
                        {
                            // The fallback checks the format again and only blanks the address, so
                            // a failure while formatting the address still leaves the format
                            // selection shown.
                            imageFormatDic[((Folder)(treeView1.SelectedNode.Tag)).imageFormat].Checked = true;
                            textBoxFolderStartAdd.Text = "";
                        }



                        pictureBoxPreview.Visible = false;
                        textBoxPreview.Visible = false;

                        // A folder shows its own width and height as "W x H", for example "256 x
                        // 128". Image nodes use their parent's size through setResolution.
                        textBoxResolution.Text = ((Folder)(treeView1.SelectedNode.Tag)).width.ToString() + " x " + ((Folder)(treeView1.SelectedNode.Tag)).height.ToString();
                        break;
                    //Image 
                    case 2:
                        imageFormatEnable(false);
                        // setResolution must run before previewUpdate because it fills imageSize
                        // from the parent folder.
                        setResolution();
                        previewUpdate();
                        
                        break;

                    //Files
                    case 3:
                        textBoxImageInfo.Text = "";
                        imageFormatEnable(false);
                        // Checking and then unchecking the native button leaves the format group
                        // with no selection: checking it clears the other radio buttons in its
                        // container, and unchecking it clears it too.
                        radioButtonFormatNative.Checked = true;
                        radioButtonFormatNative.Checked = false;
                        textBoxPreview.Text = "";
                        // Matching is on the trimmed, lowercased name's ending with no dot
                        // required, so any name ending in these letters (for example "c") is read
                        // as text.
                        if ((treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("dat")) |
                            (treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("txt")) |
                            (treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("hex")) |
                            (treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("c")) |
                            (treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("cpp"))
                            )
                        {

                            string path_temp;
                            // A name beginning with a single backslash is relative to the project
                            // file. It is appended straight to the directory of saveFileName,
                            // since the name already begins with a separator, for example
                            // "C:\proj" + "\data\a.txt". UNC names beginning with "\\" and every
                            // other name are used as they are.
                            if (!treeView1.SelectedNode.Name.StartsWith(@"\\") && treeView1.SelectedNode.Name.StartsWith(@"\"))
                            {
                                path_temp = Path.GetDirectoryName(saveFileName) + treeView1.SelectedNode.Name;
                            }
                            else
                            {
                                path_temp = treeView1.SelectedNode.Name;
                            }
                            


                            if (File.Exists(path_temp))
                            {
                                // Text files are decoded as Shift_JIS. A missing text file leaves
                                // the preview empty without a message, unlike the .bin branch.
                                StreamReader sr = new StreamReader(path_temp, System.Text.Encoding.GetEncoding("Shift_JIS"));
                                textBoxPreview.Text = sr.ReadToEnd();
                                sr.Close();
                            }
                        }
                        else if (treeView1.SelectedNode.Name.Trim().ToLower().EndsWith("bin") )
                        {
                            string path_temp;
                            if (!treeView1.SelectedNode.Name.StartsWith(@"\\") && treeView1.SelectedNode.Name.StartsWith(@"\"))
                            {
                                path_temp = Path.GetDirectoryName(saveFileName) + treeView1.SelectedNode.Name;
                            }
                            else
                            {
                                path_temp = treeView1.SelectedNode.Name;
                            }


                            if (File.Exists(path_temp))
                            {
                                byte[] bb = File.ReadAllBytes(path_temp);
                                StringBuilder stb = new StringBuilder();

                                // Each byte is written as two hex digits plus "h " and a line
                                // break follows every 16th byte (index 15, 31, ...), so 17 bytes
                                // give one full line and one line holding a single byte.
                                for (int i = 0; i < bb.Length ; i++)
                                {
                                    stb.Append(bb[i].ToString("X2")).Append("h ");
                                    if ((i % 16) == (16 - 1))
                                    {
                                        stb.Append("\r\n");
                                    }
                                }

                                textBoxPreview.Text = stb.ToString();
                                // Puts the caret back at the top so the start of a long dump is
                                // what shows.
                                textBoxPreview.SelectionStart = 0;

                            }
                            else
                            {
                                MessageBox.Show(treeView1.SelectedNode.Name + " does not exist.");
                            }
                        }
                        // Every file node, whether recognised, missing or of another type, ends
                        // with the text preview visible and the picture hidden.
                        pictureBoxPreview.Visible = false;
                        textBoxPreview.Visible = true;
                        break;
                  // Index 4 gets the same clearing as the default branch: formats disabled, no
                  // format radio checked, and both preview controls hidden.
                  case 4:
                    textBoxImageInfo.Text = "";
                    imageFormatEnable(false);
                    radioButtonFormatNative.Checked = true;
                    radioButtonFormatNative.Checked = false;

                    pictureBoxPreview.Visible = false;
                    textBoxPreview.Visible = false;
                    break;
                default:
                    textBoxImageInfo.Text = "";
                    imageFormatEnable(false);
                    radioButtonFormatNative.Checked = true;
                    radioButtonFormatNative.Checked = false;

                    pictureBoxPreview.Visible = false;
                    textBoxPreview.Visible = false;
                    break;
                }
            }                
        }

        /// <summary>
        /// Requires the selected node to have a parent whose Tag is a Folder. Its width and height
        /// go both to the resolution box and to imageSize, which the image preview then uses.
        /// </summary>
        private void setResolution()
        {
            TreeNode tnParent = treeView1.SelectedNode.Parent;
            Folder myFolder = (Folder)tnParent.Tag;
            textBoxResolution.Text = myFolder.width.ToString() + " x " + myFolder.height.ToString();
            imageSize.Width = myFolder.width;
            imageSize.Height = myFolder.height;
        }

        /// <summary>
        /// Enables or disables every command button together. Disabling also shows the wait cursor,
        /// so the two states always match.
        /// </summary>
        void enableCommandButtons(bool enable){
            buttonClearScreen.Enabled = enable;
            buttonMoveCursor.Enabled = enable;
            textBoxDebug.Enabled = enable;
            
            btnCmdSend.Enabled = enable;
            buttonCheckPort.Enabled = enable;
            if (enable)
            {
                this.Cursor = Cursors.Default;
            }
            else
            {
                this.Cursor = Cursors.WaitCursor;
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread: it raises breakPreviewStandBy, spins until
        /// breakPreviewMode becomes false, then lowers breakPreviewStandBy again. Because it is
        /// async void, callers return at once and cannot await the handshake.
        /// </summary>
        async void breakPreviewAsync(){

            await Task.Run(() =>{
                
                breakPreviewStandBy = true;
                while(breakPreviewMode == true){
                    //wait
                }

                breakPreviewStandBy = false;


            });
        }

        /// <summary>
        /// Returns the converted bitmap and stores the size report in previewText. It returns null,
        /// leaving previewText unchanged, when the on-module box is checked but no port name is
        /// given. The input bitmap is rotated in place, so the caller's object is changed too.
        /// </summary>
        private Bitmap previewPicture2_SameSl(Bitmap bmp, QuaretiaLib.GTModule.imageFormat format, string portName)
        {
            string textInfo = "";
            int XX, YY;
            RotateFlipType rft = RotateFlipType.RotateNoneFlipNone;

            //first,check the EXIF orientation
            foreach (PropertyItem propertyItem in bmp.PropertyItems)
            {
                // Only the EXIF orientation property is used. Just the first byte of its value is
                // read, and any other value keeps the image unrotated.
                if (propertyItem.Id != 0x0112)
                {
                    continue;
                }

                switch (propertyItem.Value[0])
                {
                    case 3:{    //spin by 180.
                        rft = RotateFlipType.Rotate180FlipNone;
                        break;
                    }
                    case 6:{    //right
                        rft = RotateFlipType.Rotate90FlipNone;
                        break;
                    }
                    case 8:{    //left
                        rft = RotateFlipType.Rotate270FlipNone;
                        break;
                    }
                }
            }

            bmp.RotateFlip(rft);

            textInfo = textInfo +
            "Original Image Size\r\n" +
            bmp.Width.ToString() + " x " + bmp.Height.ToString() +
            "\r\n\r\n";

            // The pitch ratio is Y pitch over X pitch taken from the text boxes. float.Parse
            // throws if either box does not hold a number, and that happens before any port is
            // touched.
            bmpConvertFast(ref bmp,
                float.Parse(textBoxPitchY.Text) / float.Parse(textBoxPitchX.Text),
                comboBoxCompensate.SelectedIndex,
                format, out XX, out YY);

            if (japaneseToolStripMenuItem.Checked)
            {
                // Only the Japanese UI gets an arrow line between the two sizes in the info text.
                textInfo = textInfo + "　　↓\r\n";
            }
            textInfo = textInfo +
                "Compensated Size\r\n" +
                bmp.Width.ToString() + " x " + bmp.Height.ToString();

            // Trimming comes after the compensated size is recorded, so the reported size is the
            // resized bitmap before padding.
            bmpTrimFrame(ref bmp);

            if (checkBoxOnModule.Checked)
            {
                if (portName.Trim() == "")//do nothing if the port name was not selected.
                {
                    return null;
                }

                string portNumber = QuaretiaUSBCOM.CommunicationPort.comPortNumber(portName);

                int baudRate;
                // The baud rate falls back to 38400 when the combo box text is not an integer.
                if (!int.TryParse(comboBoxBPS.Text, out baudRate))
                {
                    baudRate = 38400;
                }
                previewCom = new QuaretiaUSBCOM.CommunicationPort(portNumber, baudRate, System.IO.Ports.Parity.None);
                previewCom.Open();

                if (previewCom.IsOpen)
                {
                    int length;
                    // Only the part of the bitmap inside GT.X by GT.Y is sent. The dimmed and
                    // padded area from bmpTrimFrame lies outside it.
                    int realSizeX = Math.Min(bmp.Width, GT.X);
                    int sizeY = Math.Min(bmp.Height, GT.Y);
                    // Columns are sent in strips GT.X/50 wide. For example, GT.X = 256 gives
                    // strips 5 wide at columns 0, 5, ..., 255, and the last strip is 1 column, 52
                    // strips in all.
                    int cluster = GT.X / 50;

                    for (int sc = 0; sc < realSizeX; sc += cluster)
                    {
                        int sizeX = Math.Min(cluster, realSizeX - sc);

                        // Each strip first sets the cursor to its column on row 0, then sends the
                        // size header, then its pixels row by row from left to right.
                        previewCom.Write(GT.cursorSet(sc, 0, out length), 0, length);
                        previewCom.Write(GT.RealtimeBitImageDsiplay(sizeX, sizeY, out length), 0, length);

                        if (GT.colorDepth == 16)
                        {
                            byte[] data16 = new byte[sizeX * sizeY * 2 + 1];
                            data16[0] = 0x91;

                            int count16 = 0;
                            for (int py = 0; py < sizeY; py++)
                            {
                                for (int px = sc; px < sc + sizeX; px++)
                                {
                                    Color pixel = bmp.GetPixel(px, py);
                                    // The first byte holds blue's top 5 bits in bits 6 to 2 and
                                    // green's top 2 bits in bits 1 to 0. Bit 7 is set when the low
                                    // 3 bits of R, G and B add up to 12 or more. White
                                    // (255,255,255) gives 0x7C | 0x03 | 0x80 = 0xFF.
                                    data16[count16++] =
                                        (byte)(((pixel.B & 0xF8) >> 1)
                                        | ((pixel.G & 0xC0) >> 6)
                                        | ((pixel.R & 0x7) + (pixel.G & 0x7) + (pixel.B & 0x7) >= 12 ? 0x80 : 0));
                                    // The second byte holds green bits 5 to 3 in bits 7 to 5 and
                                    // red's top 5 bits in bits 4 to 0, so white gives 0xE0 | 0x1F
                                    // = 0xFF.
                                    data16[count16++] =
                                        (byte)(((pixel.G & 0x38) << 2) | ((pixel.R & 0xF8) >> 3));
                                }
                            }
                            previewCom.Write(data16, 0, count16);
                        }
                        else
                        {
                            byte[] data24 = new byte[sizeX * sizeY * 3 + 1];
                            data24[0] = 0x98;

                            int count24 = 0;
                            for (int py = 0; py < sizeY; py++)
                            {
                                for (int px = sc; px < sc + sizeX; px++)
                                {
                                    Color pixel = bmp.GetPixel(px, py);
                                    // In 24-bit mode each pixel is sent as three bytes in blue,
                                    // green, red order.
                                    data24[count24++] = pixel.B;
                                    data24[count24++] = pixel.G;
                                    data24[count24++] = pixel.R;
                                }
                            }
                            previewCom.Write(data24, 0, count24);
                        }
                    }
                }

                // The port is closed and disposed after every preview, so each call opens a fresh
                // connection.
                previewCom.Close();
                previewCom.Dispose();
            }

            this.previewText = textInfo;
            return bmp;
        }

        /// <summary>
        /// Dims every pixel outside GT.X columns by GT.Y rows, then makes sure the bitmap is at
        /// least GT.X by GT.Y by padding it with black. The caller's reference is replaced by the
        /// new canvas.
        /// </summary>
        void bmpTrimFrame(ref Bitmap bmp)
        {           
            int logicX = Math.Min(bmp.Width, GT.X);

            if (bmp.Width > GT.X)
            {
                for (int x = GT.X; x < bmp.Width; x++)
                {
                    for (int y = 0; y < bmp.Height; y++)
                    {
                        // Dimming halves each channel and adds 60, so any colour maps into 60 to
                        // 187. For example, 255 gives 127 + 60 = 187.
                        bmp.SetPixel(x, y, Color.FromArgb(255, (bmp.GetPixel(x, y).R/2)+60, (bmp.GetPixel(x, y).G / 2)+60, (bmp.GetPixel(x, y).B / 2)+60));
                    }
                }
            }
            if (bmp.Height > GT.Y)
            {
                // The row pass covers only columns below logicX, so the corner below and right of
                // the limit, already dimmed by the column pass, is not dimmed twice.
                for (int x = 0; x < logicX; x++)
                {
                    for (int y = GT.Y; y < bmp.Height; y++)
                    {
                        bmp.SetPixel(x, y, Color.FromArgb(255, (bmp.GetPixel(x, y).R / 2) + 60, (bmp.GetPixel(x, y).G / 2) + 60, (bmp.GetPixel(x, y).B / 2) + 60));

                    }
                }
            }

            // The canvas is the larger of the image and GT.X by GT.Y in each direction. An image
            // smaller than that ends up in the top-left corner with black filling the rest.
            Bitmap tempBmp = new Bitmap(Math.Max(bmp.Width, GT.X), Math.Max(bmp.Height, GT.Y));
            // A bitmap made in memory under Mono has no resolution (0 dpi), which SetResolution refuses.
            if (bmp.HorizontalResolution > 0 && bmp.VerticalResolution > 0)
                tempBmp.SetResolution(bmp.HorizontalResolution, bmp.VerticalResolution);
            Graphics gp = Graphics.FromImage(tempBmp);
            gp.FillRectangle(Brushes.Black, 0, 0, tempBmp.Width, tempBmp.Height);
            // DrawImage at a point scales by resolution, which is why the canvas takes the
            // source's DPI above, keeping the copy one pixel to one pixel.
            gp.DrawImage(bmp, 0, 0);
            gp.Dispose();
            bmp = tempBmp;
        }
        
        /// <summary>
        /// Switches all format, start-address and resolution controls on or off together. Turning
        /// them off also blanks the address and resolution text, so a non-folder node never shows
        /// stale values.
        /// </summary>
        void imageFormatEnable(bool logic)
        {
            radioButtonFormatNative.Enabled = logic;
            
            radioButton1b.Enabled = logic;
            radioButton6b.Enabled = logic;
            radioButton12b.Enabled = logic;
            radioButton16b.Enabled = logic;
            radioButton16bf.Enabled = logic;
            radioButton24b.Enabled = logic;
            radioButtonBmp.Enabled = logic;
            
            radioButton1Package.Enabled = logic;
            radioButton6pk.Enabled = logic;
            radioButton12pkg.Enabled = logic;
            radioButton24pkg.Enabled = logic;

            ColorNativeFormat.Enabled = logic;
            
            textBoxFolderStartAdd.Enabled = logic; 
            labelStartAdd.Enabled = logic; 
            LabelImageResolution.Enabled = logic; 
            textBoxResolution.Enabled = logic;


            if (!logic)
            {
                textBoxFolderStartAdd.Text = ""; 
                textBoxResolution.Text = "";

            }
        }

        /// <summary>
        /// Resizes by the pitch ratio, caps the requested format by GT.NativeColorFormat, and
        /// quantises every pixel. XX and YY return the resized width and height, and bmp is
        /// replaced by the new bitmap.
        /// </summary>
        void bmpConvertFast(ref Bitmap bmp,float ratio,int compensateMode,QuaretiaLib.GTModule.imageFormat format,out int XX, out int YY)
        {
            int sizeX;
            int sizeY;
            // Mode 0 stretches the width by ratio and mode 1 divides the height by ratio, both
            // rounded up. For example, 100x80 with ratio 1.25 becomes 125x80 in mode 0 and 100x64
            // in mode 1. Any other mode keeps the size.
            switch (compensateMode){                //0:Horiz   1:Verti  2:Simple
                case 0:{                    //horizontal
                    sizeX = (int)Math.Ceiling(bmp.Width * ratio);
                    sizeY = bmp.Height;
                    break;
                }
                case 1:{                    //vert
                    sizeX = bmp.Width;
                    sizeY = (int)Math.Ceiling(bmp.Height / ratio);
                    break;
                }
                default:{                   //nothing
                    sizeX = bmp.Width;
                    sizeY = bmp.Height;
                    break;
                }
            }
            XX = sizeX;
            YY = sizeY;



            // The Bitmap(image, width, height) constructor does the scaling. All later pixel work
            // is on this copy, not on the input.
            Bitmap myBmp = new Bitmap(bmp, sizeX, sizeY);
            // NativeFormat is resolved first so that the capping below compares a concrete format.
            if (format == QuaretiaLib.GTModule.imageFormat.NativeFormat){
                format = GT.NativeColorFormat;
            }

            // A monochrome native format forces Monochrome whatever was asked for. The 6-bit,
            // 12-bit and 16-bit branches only lower requests that are deeper than the native
            // depth, and shallower requests pass through unchanged.
            if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Monochrome) |
                (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.MonochromePacked)){
                format = QuaretiaLib.GTModule.imageFormat.Monochrome;
            }
            else{
                if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color6bit) |
                    (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color6bitPacked)){
                    if ((format == QuaretiaLib.GTModule.imageFormat.Color12Bit) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color12bitPacked) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color16) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color16HS) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color24) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                        (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                    {
                        format = QuaretiaLib.GTModule.imageFormat.Color6bit;
                    }
                }
                else if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color12Bit) |
                    (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color12bitPacked))
                {
                    if ((format == QuaretiaLib.GTModule.imageFormat.Color16) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color16HS) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color24) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                        (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                    {
                        format = QuaretiaLib.GTModule.imageFormat.Color12Bit;
                    }
                }
                else
                    if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color16) |
                    (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color16HS))
                    {
                    if ((format == QuaretiaLib.GTModule.imageFormat.Color24) |
                        (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                        (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                    {
                        format = QuaretiaLib.GTModule.imageFormat.Color16;
                    }
                }

            }

            BitmapData bmpData = myBmp.LockBits(new Rectangle(0, 0, myBmp.Width, myBmp.Height),
            ImageLockMode.ReadWrite, myBmp.PixelFormat);

            myBmp.UnlockBits(bmpData);
            switch (format)
            {
                case QuaretiaLib.GTModule.imageFormat.Monochrome:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            // GetBrightness is HSL lightness, (max+min)/2. For example,
                            // (100,50,50) gives about 0.29 and becomes black, while anything above
                            // 0.3 becomes white.
                            if(myBmp.GetPixel(x, y).GetBrightness() > 0.3f){
                                myBmp.SetPixel(x, y, Color.White);
                            }else{
                                myBmp.SetPixel(x, y, Color.Black);
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.MonochromePacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            if (myBmp.GetPixel(x, y).GetBrightness() > 0.3f)
                            {
                                myBmp.SetPixel(x, y, Color.White);
                            }
                            else
                            {
                                myBmp.SetPixel(x, y, Color.Black);
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color6bit:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);

                            // Keeps each channel's top 2 bits and spreads them over 0, 85, 170 or
                            // 255. For example, 200 (0xC8) gives 3, so 255, and 100 gives 1, so
                            // 85.
                            myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                ((temp.R & 0xC0) >> 6) * 85,
                                ((temp.G & 0xC0) >> 6) * 85,
                                ((temp.B & 0xC0) >> 6) * 85));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color6bitPacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            myBmp.SetPixel(x, y,
                                    Color.FromArgb(
                                    ((temp.R & 0xC0) >> 6) * 85,
                                    ((temp.G & 0xC0) >> 6) * 85,
                                    ((temp.B & 0xC0) >> 6) * 85));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color12Bit:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            // Keeps the top 4 bits and multiplies by 17, giving 16 evenly spaced
                            // levels from 0 to 255. For example, 200 gives 12, so 204.
                            myBmp.SetPixel(x, y,
                                                Color.FromArgb(
                                                ((temp.R & 0xF0) >> 4) * 17,
                                                ((temp.G & 0xF0) >> 4) * 17,
                                                ((temp.B & 0xF0) >> 4) * 17));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color12bitPacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            myBmp.SetPixel(x, y,
                                                Color.FromArgb(
                                                ((temp.R & 0xF0) >> 4) * 17,
                                                ((temp.G & 0xF0) >> 4) * 17,
                                                ((temp.B & 0xF0) >> 4) * 17));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color16:
                case QuaretiaLib.GTModule.imageFormat.Color16HS:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);

                            // When the low 3 bits of R, G and B add up to 12 or more, one extra
                            // bit per channel is kept (mask 0xFC). This matches the extra bit that
                            // previewPicture2_SameSl sets in 16-bit data. For example, (7,7,7)
                            // gives 21, so each channel becomes 4, while (3,3,3) gives 9, so each
                            // becomes 0.
                            if((temp.R & 0x07) + (temp.G & 0x07) + (temp.B & 0x07) >= 12)
                            {
                                myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                temp.R & 0xFC,
                                temp.G & 0xFC,
                                temp.B & 0xFC));                                
                            }
                            else
                            {
                                myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                temp.R & 0xF8,
                                temp.G & 0xF8,
                                temp.B & 0xF8));
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.BMPFileFormat:
                    
                case QuaretiaLib.GTModule.imageFormat.Color24:


                    // The 24-bit formats and BMP pass through at the new size with no
                    // quantisation.
                    case QuaretiaLib.GTModule.imageFormat.Color24Packed:{
                    //not converted, only resized
                    bmp = myBmp;
                    break;
                }
            }


        }



        /// <summary>
        /// Performs the same sizing, format capping and per-pixel quantisation as bmpConvertFast,
        /// with identical results. A change to one of the two needs the same change in the other to
        /// keep them in step.
        /// </summary>
        void bmpConvert(ref Bitmap bmp,float ratio, int compensateMode,QuaretiaLib.GTModule.imageFormat format,out int XX, out int YY)
        {
             int sizeX;
            int sizeY;
            switch (compensateMode){                //0:Horiz   1:Verti  2:Simple
                case 0:{                    //horizontal
                    sizeX = (int)Math.Ceiling(bmp.Width * ratio);
                    sizeY = bmp.Height;
                    break;                    
                }
                case 1:{                    //vert
                    sizeX = bmp.Width;
                    sizeY = (int)Math.Ceiling(bmp.Height / ratio);
                    break;                    
                }
                default:{                   //nothing
                    sizeX = bmp.Width;
                    sizeY = bmp.Height;
                    break;                    
                }
            }
            XX = sizeX;
            YY = sizeY;

                    
            
            Bitmap myBmp = new Bitmap(bmp, sizeX, sizeY);

            if (format == QuaretiaLib.GTModule.imageFormat.NativeFormat)
            {
                format = GT.NativeColorFormat;
            }

            if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Monochrome) |
                (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.MonochromePacked))
            {
                format = QuaretiaLib.GTModule.imageFormat.Monochrome;
            }
            else if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color6bit) |
                (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color6bitPacked))
            {
                if ((format == QuaretiaLib.GTModule.imageFormat.Color12Bit) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color12bitPacked) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color16) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color16HS) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color24) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                    (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                {
                    format = QuaretiaLib.GTModule.imageFormat.Color6bit;
                }
            }
            else if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color12Bit) |
                (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color12bitPacked))
            {
                if ((format == QuaretiaLib.GTModule.imageFormat.Color16) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color16HS) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color24) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                    (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                {
                    format = QuaretiaLib.GTModule.imageFormat.Color12Bit;
                }
            }
            else
                if ((GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color16) |
                (GT.NativeColorFormat == QuaretiaLib.GTModule.imageFormat.Color16HS))
            {
                if ((format == QuaretiaLib.GTModule.imageFormat.Color24) |
                    (format == QuaretiaLib.GTModule.imageFormat.Color24Packed) |
                    (format == QuaretiaLib.GTModule.imageFormat.BMPFileFormat))
                {
                    format = QuaretiaLib.GTModule.imageFormat.Color16;
                }
            }

            BitmapData bmpData = myBmp.LockBits(new Rectangle(0, 0, myBmp.Width, myBmp.Height),
            ImageLockMode.ReadWrite, myBmp.PixelFormat);
            myBmp.UnlockBits(bmpData);
            switch (format)
            {
                case QuaretiaLib.GTModule.imageFormat.Monochrome:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            if(myBmp.GetPixel(x, y).GetBrightness() > 0.3f){
                                myBmp.SetPixel(x, y, Color.White);
                            }else{
                                myBmp.SetPixel(x, y, Color.Black);
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.MonochromePacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            if (myBmp.GetPixel(x, y).GetBrightness() > 0.3f)
                            {
                                myBmp.SetPixel(x, y, Color.White);
                            }
                            else
                            {
                                myBmp.SetPixel(x, y, Color.Black);
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color6bit:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);

                            myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                ((temp.R & 0xC0) >> 6) * 85,
                                ((temp.G & 0xC0) >> 6) * 85,
                                ((temp.B & 0xC0) >> 6) * 85));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color6bitPacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            myBmp.SetPixel(x, y,
                                    Color.FromArgb(
                                    ((temp.R & 0xC0) >> 6) * 85,
                                    ((temp.G & 0xC0) >> 6) * 85,
                                    ((temp.B & 0xC0) >> 6) * 85));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color12Bit:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            myBmp.SetPixel(x, y,
                                                Color.FromArgb(
                                                ((temp.R & 0xF0) >> 4) * 17,
                                                ((temp.G & 0xF0) >> 4) * 17,
                                                ((temp.B & 0xF0) >> 4) * 17));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color12bitPacked:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);
                            myBmp.SetPixel(x, y,
                                                Color.FromArgb(
                                                ((temp.R & 0xF0) >> 4) * 17,
                                                ((temp.G & 0xF0) >> 4) * 17,
                                                ((temp.B & 0xF0) >> 4) * 17));
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.Color16:
                case QuaretiaLib.GTModule.imageFormat.Color16HS:{
                    for (int y = 0; y < sizeY; y++)
                    {
                        for (int x = 0; x < sizeX; x++)
                        {
                            Color temp = myBmp.GetPixel(x, y);

                            if((temp.R & 0x07) + (temp.G & 0x07) + (temp.B & 0x07) >= 12)
                            {
                                myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                temp.R & 0xFC,
                                temp.G & 0xFC,
                                temp.B & 0xFC));                                
                            }
                            else
                            {
                                myBmp.SetPixel(x, y,
                                Color.FromArgb(
                                temp.R & 0xF8,
                                temp.G & 0xF8,
                                temp.B & 0xF8));
                            }
                        }
                    }
                    bmp = myBmp;
                    break;
                }
                case QuaretiaLib.GTModule.imageFormat.BMPFileFormat:
                    
                case QuaretiaLib.GTModule.imageFormat.Color24:
                    

                case QuaretiaLib.GTModule.imageFormat.Color24Packed:{
                    //not converted, only resized
                    bmp = myBmp;
                    break;
                }
            }
        }

        /// <summary>
        /// Stores Monochrome in the selected node's Folder only when this button becomes checked.
        /// The unchecked event that fires when another button takes over does nothing. It also
        /// fires when treeViewUpdate checks the button from the folder's own format.
        /// </summary>
        private void radioButton1b_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton1b.Checked)
            {
                if (treeView1.SelectedNode != null)
                {
                    ((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Monochrome;
                }
            }


        }

        /// <summary>
        /// Stores Color6bit in the selected node's Folder when this button becomes checked. The Tag
        /// is cast directly, so the selected node must hold a Folder.
        /// </summary>
        private void radioButton6b_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton6b.Checked)
            {
                if (treeView1.SelectedNode != null)
                {
                    ((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Color6bit;
                }
            }


        }

        /// <summary>
        /// Stores Color12Bit in the selected node's Folder when this button becomes checked. It is
        /// ignored when nothing is selected.
        /// </summary>
        private void radioButton12b_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton12b.Checked)
            {
                if (treeView1.SelectedNode != null)
                {
                    ((Folder)treeView1.SelectedNode.Tag).imageFormat = GTModule.imageFormat.Color12Bit;
                }
            }


        }

        
    }
}
