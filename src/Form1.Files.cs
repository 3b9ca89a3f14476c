/*
 * Builds the pack tree from dropped files and folders, lists candidate serial devices, checks
 * address text, and encodes images and raw files into the shared memoryImage buffer. addNode turns
 * paths into TreeNodes whose Name holds the full path and whose image index marks the kind of
 * entry, recursing into folders, while the drag handlers start a TreeNode drag and choose a Copy
 * or Move effect. expANode flattens a subtree's paths into CRLF-separated text. getSizeOfImage,
 * getSizeOfDocument and getSizeOfFont all write into memoryImage starting at memoryAddress; of the
 * three only getSizeOfImage advances memoryAddress. Paths starting with a single backslash are
 * resolved against the folder of saveFileName.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using QuaretiaLib;
using System.Management;
using System.Text.RegularExpressions;
using System.Globalization;

namespace GTPacker
{
    public partial class Form1
    {

        #region addNode
        /// <summary>
        /// Adds one node per dropped path under tree. Whether a file is accepted depends on its
        /// extension and on the target node's text, image index or top-level ancestor. Each node
        /// keeps the full path in Name, the file or folder name in Text (macro nodes also get a
        /// slot number), and a new Folder in Tag. Most rejected files show a message, some are
        /// skipped silently, and the remaining paths are still processed either way.
        /// </summary>
        private void addNode(TreeNode tree, string[] drags)
        {
            foreach (string drag in drags)
            {
                if (File.Exists(drag))
                {
                    string filepath = drag;
                    String ext="";
                    try
                    {
                        // With no dot, LastIndexOf returns -1, so ext becomes the whole lowercased
                        // path and matches no extension branch below; such a file can only become
                        // a node through the image branch at the end.
                        ext = drag.Substring(drag.LastIndexOf(".") + 1).ToLower();
                    }
                    catch
                    {

                        string filename = drag.Substring(drag.LastIndexOf("\\") + 1);
                        MessageBox.Show("Error to fine file extention:" + filename);
                    }
                    bool fileAdded=false;
                    if (ext == "bin")
                    {
                        // Only the direct target's text is tested, so a .bin goes through the slot
                        // logic only when dropped straight onto the node named MACRO.
                        if (tree.Text == "MACRO")
                        {
                            FileInfo fi = new FileInfo(filepath);
                            if (fi.Length == 1024) // macro setting file must be 1024 bytes
                            {
                                byte[] buf = File.ReadAllBytes(filepath);
                                string msg;
                                // isTPSetting also fills msg, which is shown in brackets in the
                                // node text.
                                if (isTPSetting(buf, out msg))
                                {
                                    bool[] but= { false, false, false, false };
                                    foreach (TreeNode n in tree.Nodes)
                                    {
                                        int num;
                                        // Only nodes with image index 7 count as taken slots, and
                                        // only their first character is read, so a "1:..." entry
                                        // marks slot 1 while a "5:" entry, which has image index
                                        // 8, is never counted.
                                        if (n.ImageIndex == 7 && n.Text.Length > 0 && int.TryParse(n.Text.Substring(0, 1), out num))
                                        {
                                            if (1 <= num && num <= 4)
                                            {
                                                but[num - 1] = true;
                                            }
                                        }
                                    }
                                    // Picks the lowest free slot: each test stops advancing at the
                                    // first false entry and then keeps testing that same index.
                                    // With slots 1 and 3 taken, but is {T,F,T,F}, num2 goes 0 to 1
                                    // and stays 1, and the final increment gives 2. With all four
                                    // taken it reaches 4 and ends at 5; the last test reads at
                                    // most but[3], so the index stays in range.
                                    int num2=0;
                                    if (but[num2])
                                        num2++;
                                    if (but[num2])
                                        num2++;
                                    if (but[num2])
                                        num2++;
                                    if (but[num2])
                                        num2++;
                                    num2++;
                                    TreeNode t1 = new TreeNode(drag);
                                    t1.Name = filepath;
                                    // For slot 2, a file named m.bin and msg "X" the text is
                                    // "2:m.bin[X]".
                                    t1.Text = (num2).ToString() + ":" + Path.GetFileName(drag) + "[" + msg + "]";
                                    t1.Tag = new Folder();
                                    // Slots 1 to 4 get image index 7 and so count as taken on the
                                    // next drop; a fifth macro gets index 8 and is ignored by the
                                    // scan above.
                                    if (1 <= num2 && num2 <= 4)
                                    {
                                        t1.ImageIndex = 7;
                                    }
                                    else
                                    {
                                        t1.ImageIndex = 8;
                                    }
                                    tree.Nodes.Add(t1);
                                    fileAdded = true;
                                }
                            }
                        }
                        // Any .bin not dropped on MACRO, not exactly 1024 bytes long, or rejected
                        // by isTPSetting becomes an ordinary file node with image index 3.
                        if(!fileAdded)
                        {
                            TreeNode t1 = new TreeNode(drag);
                            t1.Name = filepath;
                            t1.Text = Path.GetFileName(drag);
                            t1.Tag = new Folder();
                            t1.ImageIndex = 3;
                            tree.Nodes.Add(t1);
                        }
                    }
                    else if (ext == "hex" | ext == "mot")
                    {
                        // Intel hex and Motorola files are accepted under any target.
                        TreeNode t1 = new TreeNode(drag);
                        t1.Name = filepath;
                        t1.Text = Path.GetFileName(drag);
                        t1.Tag = new Folder();
                        t1.ImageIndex = 3;
                        tree.Nodes.Add(t1);
                    }
                    else if (ext == "txt")
                    {
                        // Text files are accepted only when the drop target has image index 5,
                        // which the message below calls Memory.
                        if (tree.ImageIndex == 5)
                        {
                            TreeNode t1 = new TreeNode(drag);
                            t1.Name = filepath;
                            t1.Text = Path.GetFileName(drag);
                            t1.Tag = new Folder();
                            t1.ImageIndex = 3;
                            tree.Nodes.Add(t1);
                        }
                        else
                        {
                            string filename = drag.Substring(drag.LastIndexOf("\\") + 1);
                            MessageBox.Show("\".txt\" file can be added to Memory only:" + filename);
                        }
                    }
                    else if (ext == "dat" || ext == "c" || ext == "cpp")
                    {
                        // .dat, .c and .cpp files are accepted only when the target has image
                        // index 6, which the message calls Macro memory.
                        if (tree.ImageIndex == 6)
                        {
                            TreeNode t1 = new TreeNode(drag);
                            t1.Name = filepath;
                            t1.Text = Path.GetFileName(drag);
                            t1.Tag = new Folder();
                            t1.ImageIndex = 3;
                            tree.Nodes.Add(t1);
                        }
                        else
                        {
                            string filename = drag.Substring(drag.LastIndexOf("\\") + 1);
                            MessageBox.Show("\".dat\" file can be added to Macro memory only:" + filename);
                        }
                    }
                    else if (ext == "otf" | ext == "fon" |ext == "ttf")
                    {
                        // Fonts are checked against the top-level ancestor, not the direct target,
                        // so a font dropped at any depth under FROM2 is taken. During addNode's
                        // own recursion the new folder node is not yet in the tree, so its Level
                        // is 0 and it is its own root; fonts inside a dropped folder are then
                        // accepted only if that folder itself is named FROM2.
                        TreeNode root = tree;
                        while (root.Level > 0)
                        {
                            root = root.Parent;
                        }
                        if (root.Text == "FROM2")
                        {
                            TreeNode t1 = new TreeNode(drag);
                            t1.Name = filepath;
                            t1.Text = Path.GetFileName(drag);
                            t1.Tag = new Folder();
                            t1.ImageIndex = 4;
                            tree.Nodes.Add(t1);
                        }
                        else
                        {
                            string filename = drag.Substring(drag.LastIndexOf("\\") + 1);
                            MessageBox.Show("Font file can be added to FROM2 only:" + filename);
                        }
                    }
                    else if (tree.ImageIndex == 5 || tree.ImageIndex == 1)
                    {
                        // Every other extension is treated as a possible image, but only when the
                        // target has image index 5 or is a folder node (index 1); under any other
                        // target such files are skipped with no message. Loading with
                        // Image.FromFile is the test: a file it cannot decode throws and lands in
                        // the catch.
                        try
                        {
                            Image im = Image.FromFile(drag);
                            Image.GetPixelFormatSize(im.PixelFormat);
                            // Only whether decoding succeeds matters; the image is disposed at
                            // once so Image.FromFile does not keep the file locked while it sits
                            // in the tree.
                            im.Dispose();
                            TreeNode t = new TreeNode(drag);
                            t.Name = filepath;
                            t.Text = Path.GetFileName(drag);
                            t.Tag = new Folder();
                            t.ImageIndex = 2;
                            tree.Nodes.Add(t);
                        }
                        catch
                        {
                            string filename = drag.Substring(drag.LastIndexOf("\\") + 1);
                            MessageBox.Show("Not an Image File:" + filename);
                        }
                    }
                }
                else if (Directory.Exists(drag)) //drag is a directory
                {
                    TreeNode t = new TreeNode(drag);
                    t.Name = drag;
                    t.Text = Path.GetFileName(drag);
                    // A folder node gets image index 1, inherits the parent's imageFormat and gets
                    // startAddress -1, the same value addressValidate returns for a blank address.
                    // The parent's Tag must already be a Folder or the cast throws.
                    t.Tag = new Folder();
                    ((Folder)t.Tag).imageFormat = ((Folder)tree.Tag).imageFormat;
                    ((Folder)t.Tag).startAddress = -1;
                    t.ImageIndex = 1;
                    // Subfolders are added before files, each group sorted, so a folder lists its
                    // subfolders first. The recursion uses t as the target, so rules that test the
                    // target see image index 1 and the folder's own name: images and hex/mot/bin
                    // files pass, while .txt and .dat files are refused with a message.
                    string[] folders = Directory.GetDirectories(drag);
                    Array.Sort(folders);// sort
                    addNode(t, folders);
                    string[] files = Directory.GetFiles(drag);
                    Array.Sort(files);// sort
                    addNode(t, files);
                    // t joins the tree only after its whole subtree is built.
                    tree.Nodes.Add(t); // insert it into tree!!
                }
                else
                {
                    // A path that is neither an existing file nor a folder shows a message and the
                    // loop goes on to the next path.
                    MessageBox.Show("File/Folder not found:" + drag);
                }
            }
        }

        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            // Only a TreeNode payload, as started by treeView1_ItemDrag, gets an effect here; for
            // other data e.Effect keeps the value it came in with.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Bit 8 of KeyState is the Ctrl key, so a Ctrl-drag copies when the source allows
                // copying; otherwise the drag moves when moving is allowed.
                if ((e.KeyState & 8) == 8 && (e.AllowedEffect & DragDropEffects.Copy) == DragDropEffects.Copy)
                {
                    e.Effect = DragDropEffects.Copy;
                }
                else if ((e.AllowedEffect & DragDropEffects.Move) == DragDropEffects.Move)
                {
                    e.Effect = DragDropEffects.Move;
                }
                else
                    e.Effect = DragDropEffects.None;
            }
            if (e.Effect != DragDropEffects.None)
            {
                TreeView tree = (TreeView)sender;
                // e.X and e.Y are screen coordinates, hence PointToClient. Selecting the node
                // under the cursor shows where the dragged node would land; empty space under the
                // cursor leaves the selection as it was.
                TreeNode node = tree.GetNodeAt(tree.PointToClient(new Point(e.X, e.Y)));
                if (node != null && !node.IsSelected)
                {
                    tree.SelectedNode = node;
                }
            }
        }

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            TreeView tree = (TreeView)sender;

            // The dragged node is selected and the tree focused before the drag starts, so the
            // source stays highlighted until DragOver moves the selection to a target.
            tree.SelectedNode = (TreeNode)e.Item;
            tree.Focus();

            // The payload is the TreeNode itself, which is the type treeView1_DragOver checks for;
            // allowing All lets that handler pick Copy or Move.
            tree.DoDragDrop(e.Item, DragDropEffects.All);
        }
        #endregion

        #region Ports
        private void comboBoxPort_DropDown(object sender, EventArgs e)
        {
            // The list is rebuilt each time the drop-down opens, so devices attached since the
            // last look appear; existing items are replaced only when a list comes back.
            comPorts = this.GetDeviceNames();
            if (comPorts != null)
            {
                comboBoxPort.Items.Clear();
                foreach (string port in comPorts)
                {
                    comboBoxPort.Items.Add(port);
                }
            }
            buttonCheckPort.Enabled = true;
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }
        /// <summary>
        /// Returns QuaretiaDisplayID as its first entry, then the Name of each Plug and Play device
        /// that contains COMn, n being one to three digits not starting with 0, or that starts with
        /// GT800 or GT480. COM entries are added as the whole device name, such as "USB Serial Port
        /// (COM8)".
        /// </summary>
        public string[] GetDeviceNames()
        {
            ArrayList alDeviceName = new ArrayList();
            //レジストリからドライバ情報とポートを取ると起動直後だとポートを開ける状態でないことがあるので
            //プラグアンドプレイ情報から取る。
            //しかも「USBシリアルポート(COM8)」というように書かれているのでその中からCOM番号を取り出す
            Regex regex1 = new Regex("(COM[1-9][0-9]?[0-9]?)");
            // For GT800/GT480 names, the DeviceID from character 21 on is appended to the name; a
            // DeviceID shorter than 21 characters makes Substring throw out of this method.
            Regex regex2 = new Regex("^GT800|^GT480");
            ManagementClass mcPnPEntity = new ManagementClass("Win32_PnPEntity");
            ManagementObjectCollection manageObjCol = mcPnPEntity.GetInstances();
            alDeviceName.Add(QuaretiaDisplayID);
            //全てのプラグアンドプレイデバイスを取得し「Name」をチェック
            foreach (ManagementObject manageObj in manageObjCol)
            {
                object name = manageObj.GetPropertyValue("Name");
                if (name != null)
                {
                    string strName = name.ToString();
                    // A name that matches both patterns is taken by the COM test and gets no
                    // DeviceID suffix.
                    if (regex1.IsMatch(strName))
                    {
                        alDeviceName.Add(strName);
                    }
                    else if (regex2.IsMatch(strName))
                    {
                        string id=manageObj.GetPropertyValue("DeviceID").ToString();
                        alDeviceName.Add(strName+id.Substring(21));
                    }
                }
            }
            manageObjCol.Dispose();
            mcPnPEntity.Dispose();
            if (alDeviceName.Count > 0)
            {
                return (string[])alDeviceName.ToArray(typeof(string));
            }
            return null;
        }

        #endregion

        #region allNodes
        /// <summary>
        /// Appends the node's Name and CRLF, then recurses into the children in order, so the
        /// subtree comes out depth first with each parent before its children. For node A with
        /// child B holding C the result is "A\r\nB\r\nC\r\n". Names set by addNode are full paths,
        /// giving one path per line.
        /// </summary>
        private string expANode(TreeNode treeNode, string nodes)
        {
            nodes = nodes + treeNode.Name + "\r\n";
            foreach (TreeNode node in treeNode.Nodes)
            {
                nodes = expANode(node, nodes);
            }
            return nodes;
        }
        #endregion

        #region addressValid

        /// <summary>
        /// Parses an address in decimal, 0x- or &amp;h-prefixed hex, or h-suffixed hex, returning
        /// false for text it cannot read. Blank or whitespace-only input counts as valid and yields
        /// -1.
        /// </summary>
        private bool addressValidate(string adrs, out int address)
        {
            if (adrs.Trim() == "")
            {
                address = -1;
                return true;
            }
            // Lowercasing after the trim lets "0X", "&H" and a trailing "H" match the tests below.
            address = 0;
            CultureInfo ci = new CultureInfo("en-US");
            adrs = adrs.Trim().ToLower();
            if (adrs.Length == 0)
            {
                return false; // nothing to do( do nothing )
            }
            else if (
                (adrs.Length >= 3 && adrs.Substring(0, 2) == "0x" |
                adrs.Substring(0, 2) == "&h"))
            {
                // Because | binds tighter than &&, the length test guards both prefixes, so "0x"
                // or "&h" alone skips this branch and later fails the decimal parse. "0x1F00" and
                // "&h1f00" both give 7936. Hex text is read as the int's bit pattern, so values
                // above 0x7FFFFFFF come back negative.
                if (int.TryParse(adrs.Substring(2), NumberStyles.AllowHexSpecifier, ci, out address))
                {
                    return true;
                }
                return false;
            }
            else if (
                adrs.Substring(adrs.Length - 1) == "h")
            {
                // "1F00h" gives 7936; a lone "h" leaves empty text, which fails to parse.
                if (int.TryParse(adrs.Substring(0, adrs.Length - 1), NumberStyles.AllowHexSpecifier, ci, out address))
                {
                    return true;
                }
                return false;
            }
            else
            {
                // NumberStyles.None allows digits only: no sign, spaces, thousands separator or
                // decimal point, so "-5" and "1,000" fail, as do values above int.MaxValue.
                if (int.TryParse(adrs, NumberStyles.None, ci, out address))
                {
                    return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Checks the four address boxes in order and stops at the first failure. The parsed values
        /// are discarded, so this only checks that the text is readable; blank boxes pass.
        /// </summary>
        private bool AddressesValid()
        {

            int address;
            if (!addressValidate(textBoxAddressImageRam.Text, out address))
            {
                return false;
            }
            if (!addressValidate(textBoxAddressFROM2.Text, out address))
            {
                return false;
            }
            if (!addressValidate(textBoxAddressGPRAM.Text, out address))
            {
                return false;
            }
            if (!addressValidate(textBoxAddressGPROM.Text, out address))
            {
                return false;
            }
            return true;
        }

        #endregion

        /// <summary>
        /// Keeps the top two bits of each channel and packs blue into bits 5-4, green into 3-2 and
        /// red into 1-0. For 0xFF8040 (red FF, green 80, blue 40) that is red 3, green 0x08, blue
        /// 0x10, so 0x1B. Alpha and the lower bits are dropped.
        /// </summary>
        private int get6bitColor(int argb)
        {
            return ((argb & 0xC00000) >> 22) | ((argb & 0xC000) >> 12) | ((argb & 0xC0) >> 2); // 6bit data
        }

        /// <summary>
        /// Keeps the top four bits of each channel as a 12-bit value with blue in bits 11-8, green
        /// in 7-4 and red in 3-0; 0xFF8040 gives 0x48F.
        /// </summary>
        private int get12bitColor(int argb)
        {
            return ((argb & 0xf00000) >> 20) | ((argb & 0xf000) >> 8) | ((argb & 0xf0) << 4); // 12Bit data
        }

        /// <summary>
        /// Swaps red and blue and drops alpha: 0xFF8040 becomes 0x4080FF.
        /// </summary>
        private int get24bitColor(int argb)
        {
            return ((argb & 0xff0000) >> 16) | (argb & 0xff00) | ((argb & 0xff) << 16); // 24bit data
        }

        /// <summary>
        /// This writes the converted image at memoryAddress, moves memoryAddress forward, and
        /// returns the size in bytes. On any error it returns 0 and sets XX and YY to 0. The caught
        /// IndexOutOfRange (ArgumentException for packed rows and BMP files) leaves the image cut
        /// short once memoryImage is full, with memoryAddress still moved past its end.
        /// </summary>
        private int getSizeOfImage(string path, GTModule.imageFormat format, out int XX, out int YY, int width, int height)
        {
            int total_bytes = 0;
            // A path starting with one backslash, but not a UNC "\\" path, is taken as relative to
            // saveFileName's folder: with saveFileName in C:\work, "\img\a.png" becomes
            // C:\work\img\a.png.
            if (path.StartsWith("\\\\") == false && path.StartsWith("\\") == true)
            {
                path = Path.GetDirectoryName(saveFileName) + path;
            }
            try
            {
                Bitmap bmp = new Bitmap(path);
                // fileBmp keeps the bitmap loaded from disk so it can be disposed at the end after
                // bmp points to a resized copy; without a resize both names refer to one object.
                Bitmap fileBmp = bmp;
                System.Drawing.RotateFlipType rft = System.Drawing.RotateFlipType.RotateNoneFlipNone;
                foreach (System.Drawing.Imaging.PropertyItem p in bmp.PropertyItems)
                {
                    // Tag 0x0112 is the EXIF orientation. Values 3, 6 and 8 are undone by turning
                    // 180, 90 clockwise or 270 clockwise; the normal value 1 and the mirrored
                    // values 2, 4, 5 and 7 leave the image as it is. Only the first byte of the
                    // value is read.
                    if (p.Id == 0x0112) //PropertyTagOrientation
                    {
                        switch (p.Value[0])
                        {
                            case 1:
                                break;
                            case 2:
                                break;
                            case 3:
                                rft = System.Drawing.RotateFlipType.Rotate180FlipNone;
                                break;
                            case 4:
                                break;
                            case 5:
                                break;
                            case 6:
                                rft = System.Drawing.RotateFlipType.Rotate90FlipNone;
                                break;
                            case 7:
                                break;
                            case 8:
                                rft = System.Drawing.RotateFlipType.Rotate270FlipNone; // 90 deg CCW
                                break;
                        }

                    }
                }
                // Rotation is done in place and before scaling, so width and height apply to the
                // upright image.
                bmp.RotateFlip(rft);
                // Scaling happens only when both sizes are positive; otherwise the image keeps its
                // own size.
                if (width > 0 && height > 0)
                {
                    bmp = new Bitmap(bmp, width, height);
                }
                // bmpConvert gets the Y/X pitch ratio (Y 0.3 over X 0.2 gives 1.5) and the
                // compensation choice, may replace bmp, and sets XX and YY, which bound the pixel
                // loops below. The pitch boxes are parsed in the current culture; text that is not
                // a number throws here and ends in the outer catch.
                bmpConvert(ref bmp, float.Parse(textBoxPitchY.Text) / float.Parse(textBoxPitchX.Text), comboBoxCompensate.SelectedIndex, format, out XX, out YY);
                // NativeFormat is swapped for the format held in GT.NativeColorFormat, so it is
                // encoded by one of the cases below.
                if (format == GTModule.imageFormat.NativeFormat)
                {
                    format = GT.NativeColorFormat;
                }
                switch (format)
                {
                    case GTModule.imageFormat.MonochromePacked:
                    case GTModule.imageFormat.Monochrome:
                        {
                            // Rows are padded to whole bytes: a 10 by 4 bitmap counts (10+7)/8 = 2
                            // bytes per row, 8 in all. This size comes from the bitmap's
                            // dimensions, while the loops write XX by YY pixels.
                            total_bytes = (bmp.Width + 7) / 8 * bmp.Height;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    // One bit per pixel, leftmost pixel in the most significant
                                    // bit; buf and bits restart on each row, so every row starts
                                    // on a fresh byte.
                                    int bits = 8, buf = 0;
                                    for (int X = 0; X < XX; X++)
                                    {

                                        buf = buf << 1;
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        // A pixel whose HSL brightness is above 0.3 gives a 1 bit,
                                        // darker ones 0.
                                        if (bmp.GetPixel(X, y).GetBrightness() > 0.3f)
                                        {
                                            buf++;
                                        }
                                        // buf is never cleared inside the row; the byte cast keeps
                                        // only its low eight bits, which are exactly the eight
                                        // pixels just shifted in.
                                        if (--bits == 0)
                                        {
                                            memoryImage[memoryAddress++] = (byte)buf;
                                            bits = 8;
                                        }
                                    }
                                    // Left-aligns a partial last byte: with XX = 10 two pixels
                                    // remain, bits is 6, and shifting by 6 puts them in bits 7-6
                                    // with zeros below.
                                    if (bits != 8)
                                    {
                                        memoryImage[memoryAddress++] = (byte)(buf << bits);
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color6bit:
                        {
                            // One byte per pixel in the same layout as get6bitColor.
                            total_bytes = bmp.Width * bmp.Height;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    for (int X = 0; X < XX; X++)
                                    {
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        dotColor = ((dotColor & 0xC00000) >> 22) | ((dotColor & 0xC000) >> 12) | ((dotColor & 0xC0) >> 2); // 6bit
                                        memoryImage[memoryAddress++] = (byte)dotColor;
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color12Bit:
                        {
                            // Two bytes per pixel, high byte first: the blue nibble in the first
                            // byte, green and red nibbles in the second, so 0xFF8040 is stored as
                            // 0x04, 0x8F.
                            total_bytes = bmp.Width * bmp.Height * 2;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    for (int X = 0; X < XX; X++)
                                    {
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        dotColor = ((dotColor & 0xf00000) >> 20) | ((dotColor & 0xf000) >> 8) | ((dotColor & 0xf0) << 4); // 12Bit data
                                        memoryImage[memoryAddress++] = (byte)(dotColor >> 8);
                                        memoryImage[memoryAddress++] = (byte)dotColor;
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color16:
                        {
                            total_bytes = bmp.Width * bmp.Height * 2;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    for (int X = 0; X < XX; X++)
                                    {
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        // The three terms are the same value, so this tests
                                        // whether the low three bits of blue are 4 or more; if so
                                        // bit 15 is set on top of the 15-bit color.
                                        if (((dotColor & 0x07) + (dotColor & 0x07) + (dotColor & 0x07)) >= 12)
                                        {
                                            // Five bits each: blue into bits 14-10, green into
                                            // 9-5, red into 4-0. 0xFF8040 gives 0x221F with bit 15
                                            // clear, since blue's low three bits are 0.
                                            dotColor = ((dotColor & 0xf80000) >> 19) | ((dotColor & 0xf800) >> 6) | ((dotColor & 0xf8) << 7) | 0x8000; // 16bit data
                                        }
                                        else
                                        {
                                            dotColor = ((dotColor & 0xf80000) >> 19) | ((dotColor & 0xf800) >> 6) | ((dotColor & 0xf8) << 7); // 16bit data
                                        }
                                        // Color16 stores the high byte first, so 0x221F becomes
                                        // 0x22, 0x1F.
                                        memoryImage[memoryAddress++] = (byte)(dotColor >> 8);
                                        memoryImage[memoryAddress++] = (byte)dotColor;
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color16HS:
                        {
                            total_bytes = bmp.Width * bmp.Height * 2;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    for (int X = 0; X < XX; X++)
                                    {
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        if (((dotColor & 0x07) + (dotColor & 0x07) + (dotColor & 0x07)) >= 12)
                                        {
                                            dotColor = ((dotColor & 0xf80000) >> 19) | ((dotColor & 0xf800) >> 6) | ((dotColor & 0xf8) << 7) | 0x8000; // 16bit data
                                        }
                                        else
                                        {
                                            dotColor = ((dotColor & 0xf80000) >> 19) | ((dotColor & 0xf800) >> 6) | ((dotColor & 0xf8) << 7); // 16bit data
                                        }
                                        // Color16HS builds the same value as Color16 but stores
                                        // the low byte first: 0x1F, 0x22.
                                        memoryImage[memoryAddress++] = (byte)dotColor;
                                        memoryImage[memoryAddress++] = (byte)(dotColor >> 8);
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color24:
                        {
                            total_bytes = bmp.Width * bmp.Height * 3;
                            try
                            {
                                for (int y = 0; y < YY; y++)
                                {
                                    for (int X = 0; X < XX; X++)
                                    {
                                        int dotColor;
                                        dotColor = bmp.GetPixel(X, y).ToArgb();
                                        // Three bytes per pixel in blue, green, red order with
                                        // alpha dropped; 0xFF8040 is stored as 0x40, 0x80, 0xFF.
                                        memoryImage[memoryAddress++] = (byte)dotColor;
                                        memoryImage[memoryAddress++] = (byte)(dotColor >> 8);
                                        memoryImage[memoryAddress++] = (byte)(dotColor >> 16);
                                    }
                                }
                            }
                            catch (IndexOutOfRangeException)
                            {
                            }
                            break;
                        }
                    case GTModule.imageFormat.BMPFileFormat:
                        {
                            // This format copies the .bmp file byte for byte, header included, and
                            // does not use the converted bitmap; XX and YY still come from
                            // bmpConvert. Only a .bmp extension is accepted.
                            string ext = path.Substring(path.LastIndexOf(".") + 1).ToLower();
                            if (ext == "bmp")
                            {
                                try
                                {
                                    FileStream sr = new FileStream(path, FileMode.Open, FileAccess.Read);
                                    // The returned size is the whole file length, and
                                    // memoryAddress moves by that length.
                                    total_bytes = (int)(sr.Length);
                                    try
                                    {
                                        sr.Read(memoryImage, memoryAddress, total_bytes);
                                        memoryAddress += total_bytes;
                                    }
                                    catch (ArgumentException)
                                    {
                                        memoryAddress += total_bytes;
                                    }
                                    sr.Close();
                                }
                                catch (System.IO.FileNotFoundException)
                                {
                                    MessageBox.Show("Fail to open:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    total_bytes = 0;
                                }
                            }
                            else
                            {
                                // Any other extension reports an error, returns 0 and leaves
                                // memoryAddress unchanged.
                                MessageBox.Show("File is not BMP:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                total_bytes = 0;
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color6bitPacked:
                        {
                            // Run-length encodes each row into bytes holding two length bits over
                            // a 6-bit get6bitColor value. The row is scanned right to left and p
                            // is filled from its end, so the copied bytes read left to right. A
                            // row needs at most Width bytes, since each byte covers at least one
                            // pixel.
                            total_bytes = 0;
                            byte[] p = new byte[bmp.Width];
                            int ret2 = 0, ret;
                            for (int y = 0; y < bmp.Height; y++)
                            {
                                // Starts from the rightmost pixel; l is the next free slot in p,
                                // counting down.
                                int lastValue = get6bitColor(bmp.GetPixel(bmp.Width - 1, y).ToArgb());
                                int l = (bmp.Width - 1), len = 0;
                                ret2 = bmp.Width - 2;
                                // Finds where the rightmost run ends; that run is written as one
                                // byte with length bits 0, however many pixels it spans. If the
                                // whole row is one color nothing is found, len stays 0, and the
                                // row becomes a single byte with length bits 0.
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue != (ret = get6bitColor(bmp.GetPixel(ret2, y).ToArgb())))
                                    {
                                        p[l--] = (byte)lastValue;
                                        total_bytes++;
                                        lastValue = ret;
                                        len = 1;
                                        break;
                                    }
                                }
                                // break leaves ret2 on the first pixel of the new run, already
                                // counted by len = 1, so it is stepped past. If the loop above ran
                                // out, ret2 goes from -1 to -2 and the next loop does nothing.
                                ret2--;
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue == (ret = get6bitColor(bmp.GetPixel(ret2, y).ToArgb())))
                                    {
                                        // Runs are cut at three pixels: once len has reached 3, a
                                        // byte with length 3 (0xC0) is written and the current
                                        // pixel starts a new run of 1.
                                        if (len++ >= 3)
                                        {
                                            p[l--] = (byte)(0xc0 | lastValue);
                                            total_bytes++;
                                            len = 1;
                                        }
                                    }
                                    else
                                    {
                                        // A color change closes the current run with its length, 1
                                        // to 3, in the top two bits.
                                        p[l--] = (byte)((len << 6) | lastValue);
                                        total_bytes++;
                                        len = 1;
                                        lastValue = ret;
                                    }
                                }
                                // Writes the leftmost run and leaves l on it, so the row's bytes
                                // are p[l] to p[Width-1]. For colors A A B B B C this gives
                                // 0x80|A, 0xC0|B and C with length bits 0: three bytes.
                                p[l] = (byte)((len << 6) | lastValue);
                                total_bytes++;
                                try
                                {
                                    // Each row's bytes go straight into memoryImage, so rows sit
                                    // back to back with no padding.
                                    Array.Copy(p, l, this.memoryImage, memoryAddress, bmp.Width - l);
                                    memoryAddress += bmp.Width - l;
                                }
                                catch (ArgumentException)
                                {
                                    memoryAddress += bmp.Width - l;
                                }
                            }
                            break;
                        }
                    // Same scheme with two-byte entries: the first byte holds a 4-bit run length
                    // over the blue nibble, the second the green and red nibbles. Runs are cut at
                    // 15 pixels and the rightmost run again has length 0. Filling p from the end
                    // puts the low byte at the higher index, so each entry lands high byte first.
                    case GTModule.imageFormat.Color12bitPacked:
                        {
                            total_bytes = 0;
                            // Width*2 bytes covers the worst case of one entry per pixel.
                            byte[] p = new byte[bmp.Width * 2];
                            int ret2 = 0, ret;
                            for (int y = 0; y < bmp.Height; y++)
                            {
                                int lastValue = get12bitColor(bmp.GetPixel(bmp.Width - 1, y).ToArgb());
                                int l = bmp.Width * 2 - 1, len = 0;
                                ret2 = bmp.Width - 2;
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue != (ret = get12bitColor(bmp.GetPixel(ret2, y).ToArgb())))
                                    {
                                        p[l--] = (byte)lastValue;
                                        p[l--] = (byte)(lastValue >> 8);
                                        total_bytes += 2;
                                        lastValue = ret;
                                        len = 1;
                                        break;
                                    }
                                }
                                ret2--;
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue == (ret = get12bitColor(bmp.GetPixel(ret2, y).ToArgb())))
                                    {
                                        // Once len has reached 15 the full run is written with
                                        // length bits 0xF and the current pixel starts a new run.
                                        if (len++ >= 0xf)
                                        {
                                            p[l--] = (byte)lastValue;
                                            p[l--] = (byte)(0xf0 | (lastValue >> 8));
                                            total_bytes += 2;
                                            len = 1;
                                        }
                                    }
                                    else
                                    {
                                        p[l--] = (byte)lastValue;
                                        p[l--] = (byte)((len << 4) | (lastValue >> 8));
                                        total_bytes += 2;
                                        len = 1;
                                        lastValue = ret;
                                    }
                                }
                                // l ends on the first byte of the leftmost entry, so Width*2 - l
                                // bytes are copied.
                                p[l--] = (byte)lastValue;
                                p[l] = (byte)((len << 4) | (lastValue >> 8));
                                total_bytes += 2;
                                try
                                {
                                    Array.Copy(p, l, this.memoryImage, memoryAddress, bmp.Width * 2 - l);
                                    memoryAddress += bmp.Width * 2 - l;
                                }
                                catch (ArgumentException)
                                {
                                    memoryAddress += bmp.Width * 2 - l;
                                }
                            }
                            break;
                        }
                    case GTModule.imageFormat.Color24Packed:
                        {
                            total_bytes = 0;
                            // Four bytes per entry, reading count, blue, green, red in memory.
                            // Counts go up to 255 and the rightmost run has count 0. Pixels are
                            // compared by full ARGB value, so pixels differing only in alpha start
                            // a new run.
                            byte[] p = new byte[bmp.Width * 4];
                            int ret2 = 0, ret;
                            for (int y = 0; y < bmp.Height; y++)
                            {
                                int lastValue = bmp.GetPixel(bmp.Width - 1, y).ToArgb();
                                int l = bmp.Width * 4 - 1, len = 0;
                                ret2 = bmp.Width - 2;
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue != (ret = bmp.GetPixel(ret2, y).ToArgb()))
                                    {
                                        p[l--] = (byte)(lastValue >> 16);
                                        p[l--] = (byte)(lastValue >> 8);
                                        p[l--] = (byte)lastValue;
                                        p[l--] = 0;
                                        total_bytes += 4;
                                        lastValue = ret;
                                        len = 1;
                                        break;
                                    }
                                }
                                ret2--;
                                for (; ret2 >= 0; ret2--)
                                {
                                    if (lastValue == (ret = bmp.GetPixel(ret2, y).ToArgb()))
                                    {
                                        // Once len has reached 255 a full entry with count 255 is
                                        // written and the current pixel starts a new run.
                                        if (len++ >= 0xff)
                                        {
                                            p[l--] = (byte)(lastValue >> 16);
                                            p[l--] = (byte)(lastValue >> 8);
                                            p[l--] = (byte)(lastValue);
                                            p[l--] = 255;
                                            total_bytes += 4;
                                            len = 1;
                                        }
                                    }
                                    else
                                    {
                                        p[l--] = (byte)(lastValue >> 16);
                                        p[l--] = (byte)(lastValue >> 8);
                                        p[l--] = (byte)(lastValue);
                                        p[l--] = (byte)len;
                                        total_bytes += 4;
                                        len = 1;
                                        lastValue = ret;
                                    }
                                }
                                p[l--] = (byte)(lastValue >> 16);
                                p[l--] = (byte)(lastValue >> 8);
                                p[l--] = (byte)(lastValue);
                                p[l] = (byte)len;
                                total_bytes += 4;
                                try
                                {
                                    Array.Copy(p, l, this.memoryImage, memoryAddress, bmp.Width * 4 - l);
                                    memoryAddress += bmp.Width * 4 - l;
                                }
                                catch (ArgumentException)
                                {
                                    memoryAddress += bmp.Width * 4 - l;
                                }
                            }
                            break;
                        }
                }
                // Disposing fileBmp releases the file that new Bitmap(path) keeps open.
                fileBmp.Dispose();
                bmp.Dispose();
            }
            catch
            {
                MessageBox.Show("File open error :" + path, "GTPacker", MessageBoxButtons.OK, MessageBoxIcon.Error);
                total_bytes = 0;
                XX = 0; YY = 0;
            }
            return total_bytes;
        }

        /// <summary>
        /// Copies a .bin or .txt file unchanged into memoryImage at memoryAddress and returns its
        /// length; memoryAddress itself is not moved here. .hex and .mot give a message and 0,
        /// other extensions 0 with no message.
        /// </summary>
        private int getSizeOfDocument(string path, GTModule.imageFormat format)
        {
            if ((path.StartsWith("\\\\") == false) && (path.StartsWith("\\") == true))
            {
                path = Path.GetDirectoryName(saveFileName) + path;
            }
            try
            {
                FileStream sr;
                int total_bytes;
                switch (path.Substring(path.LastIndexOf(".") + 1).ToLower())
                {
                    case "bin":
                    case "txt":
                        try
                        {
                            // If the read fails, for example because the file runs past the end of
                            // memoryImage, the message is shown but the file length is still
                            // returned.
                            sr = new FileStream(path, FileMode.Open, FileAccess.Read);
                            total_bytes = (int)(sr.Length);
                            try
                            {
                                sr.Read(memoryImage, memoryAddress, total_bytes);
                            }
                            catch
                            {
                                MessageBox.Show("Fail to read file. File maybe too large.\r\n" + path.Substring(path.LastIndexOf("\\") + 1));
                            }
                            sr.Close();
                        }
                        catch (System.IO.FileNotFoundException)
                        {
                            // A missing file gives 0; other open errors, such as a missing folder,
                            // fall to the outer catch, which also returns 0.
                            MessageBox.Show("Fail to open:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            total_bytes = 0;
                        }
                        break;
                    case "hex":
                        MessageBox.Show("Under construction: " + path);
                        return 0;
                    case "mot":
                        MessageBox.Show("Under construction: " + path);
                        return 0;
                    default:
                        return 0;
                }
                return total_bytes;
            }
            catch
            {
                MessageBox.Show("ERROR to open file:" + path);
            }

            return 0;
        }
        /// <summary>
        /// Copies any file, whatever its extension, into memoryImage at memoryAddress and returns
        /// its length. Like getSizeOfDocument it does not move memoryAddress, and a failed read
        /// still returns the full length.
        /// </summary>
        private int getSizeOfFont(string path, GTModule.imageFormat format)
        {
            if ((path.StartsWith("\\\\") == false) && (path.StartsWith("\\") == true))
            {
                path = Path.GetDirectoryName(saveFileName) + path;
            }
            try
            {
                FileStream sr = new FileStream(path, FileMode.Open, FileAccess.Read);
                int total_bytes = (int)(sr.Length);
                try
                {
                    sr.Read(memoryImage, memoryAddress, total_bytes);
                }
                catch
                {
                    MessageBox.Show("Fail to read file. File maybe too large.\r\n" + path.Substring(path.LastIndexOf("\\") + 1));
                }
                sr.Close();
                return total_bytes;
            }
            catch
            {
                // Any open error, not only a missing file, gives this message and 0.
                MessageBox.Show("Fail to open:" + path, "GT Packer", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return 0;
        }
    }
}
