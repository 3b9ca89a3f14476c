/*
 * Builds one packed output file from the memory folders in treeView1. It first checks the pitch
 * boxes and settles the output path, then recreates that file empty. For each checked area, in the
 * fixed order Image RAM, FROM2, GPRAM, GPROM and then macro files, it appends that area's data
 * behind header bytes. The area steps share form fields. memoryImage is refilled with 0xFF to the
 * area's capacity, rootNode and memoryAddress are set before packSizeSum0827 walks the folder, and
 * usedMemList then holds the ranges to dump. Text goes into Map, which ends up in textBoxDebug
 * and, outside temp mode, in a .txt map file. statusMessage collects the summary shown at the end.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Management;
using System.Text;
using System.Windows.Forms;

namespace GTPacker
{
    /// <summary>
    /// GT packer main. 
    /// </summary>
    public partial class Form1 : Form
    {


        /// <summary>
        /// Compile given files into a single binary file. 
        /// </summary>
        /// <param name="save2tempFile">Save to a temporary file.</param>
        private bool compile(bool save2tempFile)
        {
            TreeNode fileNode;
            int fileStartAddress;
            int fileSize;
            int dataSize;
            string statusMessage = "";
            long packSize;
            float tempFloat;

            // Both pitch boxes must parse as float before any file is touched. A failure here
            // returns false before Map, the progress bar or the output file change.
            if (!float.TryParse(textBoxPitchX.Text, out tempFloat))
            {
                MessageBox.Show("Display setting, X pitch ERROR!"
                               , "GTPacker"
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Error);

                return false;
            }

            if (!float.TryParse(textBoxPitchY.Text, out tempFloat))
            {
                MessageBox.Show("Display setting, Y pitch ERROR!"
                               , "GTPacker"
                               , MessageBoxButtons.OK
                               , MessageBoxIcon.Error);

                return false;
            }


            // In temp mode the output is always temp.bin in the current working directory, and no
            // dialog is shown.
            if (save2tempFile)
            {
                saveFileName = Directory.GetCurrentDirectory() + "\\temp.bin";
            }
            else
            {
                SaveFileDialog dialogSaveFile = new SaveFileDialog();
                string extension;

                // The radio button picks the extension that the suggested name and the final
                // chosen name both get. Any extension already there is replaced, not kept.
                if (radioButtonBin.Checked)
                {
                    extension = "bin";
                }
                else
                {
                    extension = "hex";
                }

                saveFileName = dialogSaveFile.FileName;

                // Suggested names go through three cases. "pack.old" becomes "pack.bin", an empty
                // name becomes the pattern "*.bin", and "pack" becomes "pack.bin" (shown here with
                // bin chosen).
                if (saveFileName.LastIndexOf(".") >= 0)
                {
                    saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + extension;
                }
                else if (saveFileName.Length == 0)
                {
                    saveFileName = "*." + extension;
                }
                else
                {
                    saveFileName = saveFileName + "." + extension;
                }

                dialogSaveFile.FileName = saveFileName;
                dialogSaveFile.RestoreDirectory = false;
                dialogSaveFile.OverwritePrompt = true;

                // Cancelling the dialog re-enables buttonMap and returns false. Map and the
                // existing output file are left untouched.
                if (dialogSaveFile.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    buttonMap.Enabled = true;
                    return false;
                }
                saveFileName = dialogSaveFile.FileName;

                if (Path.GetFileName(saveFileName).LastIndexOf(".") >= 0)
                {
                    saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + extension;
                }
                else
                {
                    saveFileName = saveFileName + "." + extension;
                }
            }            

            // An existing output file must be deletable. If it is locked, the run stops with
            // ERR1443 and returns false before Map is cleared, so the previous map text stays in
            // place.
            if (File.Exists(saveFileName))
            {

                try
                {
                    File.Delete(saveFileName);
                }
                catch
                {
                    MessageBox.Show("Fail to access file(ERR1443):" + saveFileName
                                   , "GT Packer"
                                   , MessageBoxButtons.OK
                                   , MessageBoxIcon.Error);

                    return false;
                }
            }

            // Leaves an empty file at saveFileName. Every later section reopens it with
            // FileMode.Append, so the file's contents are the sections' bytes in the order they
            // are written below.
            FileStream fileStream = File.Create(saveFileName);
            fileStream.Dispose();



            // Map is cleared only now, once the output file exists. From here on the method
            // reaches its final return true whatever the checkboxes or address check decide.
            Map.Clear();
            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            // タスクバーで経過表示を行う。
            numberOfNodes = 1;  // treeViewのルートを基本数とする(0)。
            // The progress total is 1 plus every descendant of every top-level node. For example,
            // two roots with 3 and 5 descendants give numberOfNodes = 9. countNode restarts at 0
            // and the bar restarts at 0 before the walks begin.
            foreach (TreeNode currentNode in treeView1.Nodes)
            {
                numberOfNodes += currentNode.GetNodeCount(true);
            }
            countNode = 0; // 0からカウントアップしていく。
            toolStripProgressBar1.Value = 0;  // 初期化
            this.Refresh();


            // At least one area must be checked; otherwise only the "Please check memory to
            // export." error appears. The plain | reads every checkbox, which changes nothing here
            // because reading Checked has no side effect.
            if (checkBoxImageRam.Checked | checkBoxFROM2.Checked | checkBoxGPRAM.Checked | checkBoxGPROM.Checked | checkBoxMacroMem.Checked)
            {
                // When the start addresses fail the check, no area is packed, but the status box
                // and the END marker still follow.
                if (AddressesValid())
                {
                    if (checkBoxImageRam.Checked)
                    {
                        // rootNode, usedMemList, memoryImage and memoryAddress are reset here,
                        // ahead of packSizeSum0827. They are form fields, so they still hold the
                        // previous area's values until reassigned. memoryImage is sized exactly to
                        // this area's capacity, and any byte nothing stores into is dumped as
                        // 0xFF.
                        rootNode = QuaretiaLib.GTModule.memoryType.ImageRam;
                        usedMemList.Clear();
                        memoryImage = Enumerable.Repeat((byte)0xFF, GT.Capacity_ImageRam).ToArray();
                        fileNode = treeView1.Nodes.Find("tnImageRAM", false)[0];

                        // Size calculation
                        if (((Folder)fileNode.Tag).startAddress >= 0)
                        {
                            fileStartAddress = ((Folder)fileNode.Tag).startAddress;
                        }
                        else
                        {
                            fileStartAddress = 0;
                        }

                        memoryAddress = fileStartAddress;

                        Map.Append("//ImageRAM\r\n");
                        // The returned packSize is what gets checked against Capacity_ImageRam
                        // below. usedMemList is read in pairs of inclusive start and end addresses
                        // once the call returns.
                        packSize = packSizeSum0827(fileNode, 0, fileStartAddress);
                        statusMessage += "Data Area (Image RAM) : \r\n";

                        // An overlap reported by checkUsedMemList only adds a warning, in the
                        // language picked by japaneseToolStripMenuItem, to both the status text
                        // and Map. The area is still written if it fits. The Japanese text carries
                        // the same warning.
                        if (!checkUsedMemList(ref usedMemList))
                        {
                            if (japaneseToolStripMenuItem.Checked)
                            {
                                statusMessage += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                statusMessage += "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append("** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        // When packSize reaches the capacity, nothing of this area goes into the
                        // file, and only Map records the overflow. Unlike the other areas, Image
                        // RAM adds no overflow line to statusMessage.
                        if (packSize >= GT.Capacity_ImageRam)
                        {
                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            if (usedMemList.Count > 0)
                            {
                                // Entries are consumed two at a time, so usedMemList is expected
                                // to hold an even count. Ends are inclusive: entries 0x100 and
                                // 0x1FF print as 0x100 = 256 bytes.
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    Map.Append("//  from " + ((int)usedMemList[i]).ToString("X")
                                                + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                                + "h    " + toString((int)usedMemList[i + 1] - (int)usedMemList[i] + 1, "D10") + "bytes\r\n");

                                    statusMessage += "  from " + ((int)usedMemList[i]).ToString("X")
                                                + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                                + "h    " + ((int)usedMemList[i + 1] - (int)usedMemList[i] + 1).ToString() + "bytes\r\n";
                                }
                            }

                            if (usedMemList.Count > 0)
                            {
                                // Each range becomes one record: header bytes whose length comes
                                // back in dataSize, followed by memoryImage[start..end]. For
                                // example, range 0x100–0x1FF writes the header and then 256 bytes
                                // starting at offset 0x100 of the image.
                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    fileStartAddress = (int)usedMemList[i];
                                    fileSize = ((int)usedMemList[i + 1]) - fileStartAddress + 1;
                                    fileStream.Write(GT.RAMBitImageDefinitionHeader(fileStartAddress, fileSize, out dataSize), 0, dataSize);
                                    fileStream.Write(memoryImage, fileStartAddress, fileSize);
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    if (checkBoxFROM2.Checked)
                    {
                        // Same preparation as Image RAM, but against Capacity_FROM2 and the
                        // tnFROM2 folder.
                        usedMemList.Clear();
                        rootNode = QuaretiaLib.GTModule.memoryType.FROM2;
                        memoryImage = Enumerable.Repeat((byte)0xFF, GT.Capacity_FROM2).ToArray();

                        fileNode = treeView1.Nodes.Find("tnFROM2", false)[0];

                        // Size calculation
                        if (((Folder)fileNode.Tag).startAddress >= 0)
                        {
                            fileStartAddress = ((Folder)fileNode.Tag).startAddress;
                        }
                        else
                        {
                            fileStartAddress = 0;
                        }

                        memoryAddress = fileStartAddress;
                        Map.Append("// FROM2\r\n");

                        statusMessage += "Data Area (FROM2) : \r\n";
                        packSize = packSizeSum0827(fileNode, 0, fileStartAddress);

                        if (!checkUsedMemList(ref usedMemList))
                        {
                            if (japaneseToolStripMenuItem.Checked)
                            {
                                statusMessage += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                statusMessage += "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append("** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        if (usedMemList.Count > 0)
                        {
                            // For FROM2 the ranges are listed in statusMessage before the capacity
                            // check, so they show even when the area overflows. Map lists them
                            // only when the area fits.
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                statusMessage += "  from " + ((int)usedMemList[i]).ToString("X")
                                           + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                           + "h    " + toString((int)usedMemList[i + 1] - (int)usedMemList[i] + 1, "D10") + "bytes\r\n";
                            }
                        }

                        // On overflow, statusMessage also gives packSize in hex as the highest
                        // address used, and no FROM2 bytes are written.
                        if (packSize >= GT.Capacity_FROM2)
                        {
                            statusMessage += "Memory out of range. \r\n upto " + packSize.ToString("X") + "h is used.\r\n";

                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            if (usedMemList.Count > 0)
                            {
                                // dataSum adds up the inclusive range lengths. The percentage uses
                                // integer division and truncates: 3000 bytes of a 10000-byte
                                // capacity prints 30%, and 99.9% prints 99%.
                                int dataSum = 0;
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    dataSum += ((int)usedMemList[i + 1] - (int)usedMemList[i] + 1);
                                    Map.Append("//  from " + ((int)usedMemList[i]).ToString("X")
                                                + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                                + "h " + toString((int)usedMemList[i + 1] - (int)usedMemList[i] + 1, "D10") + "bytes\r\n");
                                }

                                Map.Append("//  subtotal                  "
                                            + toString(dataSum, "D10")
                                            + "bytes  ( "
                                            + dataSum * 100 / GT.Capacity_FROM2
                                            + "% used)\r\n");

                            }

                            if (usedMemList.Count > 0)
                            {
                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    // A FROM2 range is split at FROM2_PageSize boundaries, and
                                    // each piece gets its own header carrying its own start
                                    // address and length. With a page size of 256, range
                                    // 0x0F0–0x21F (304 bytes) covers pages 0 to 2. It is written
                                    // as 0x10 bytes at 0x0F0, then 0x100 at 0x100, then 0x20 at
                                    // 0x200.
                                    fileStartAddress = (int)usedMemList[i];
                                    fileSize = ((int)usedMemList[i + 1]) - fileStartAddress + 1;
                                    int pageStartAddress = fileStartAddress / GT.FROM2_PageSize;
                                    int pageEndAddress = (fileStartAddress + fileSize - 1) / GT.FROM2_PageSize;
                                    int startAddress = fileStartAddress;

                                    for (int page = pageStartAddress; page <= pageEndAddress; page++)
                                    {
                                        // The piece ends at whichever comes first, the next page
                                        // boundary or the range end (start + size, exclusive).
                                        // After the first piece, startAddress always sits on a
                                        // page boundary.
                                        int length = Math.Min((page + 1) * GT.FROM2_PageSize, fileStartAddress + fileSize) - startAddress;
                                        fileStream.Write(GT.GPMemStoreHeader(length, QuaretiaLib.GTModule.GPMemType.GPFrom2, startAddress, out dataSize), 0, dataSize);
                                        fileStream.Write(memoryImage, startAddress, length);
                                        startAddress = (page + 1) * GT.FROM2_PageSize;
                                    }
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    if (checkBoxGPRAM.Checked)
                    {
                        // GPRAM follows the same preparation, against Capacity_GPRAM and the
                        // tnGPRAM folder.
                        usedMemList.Clear();
                        memoryImage = Enumerable.Repeat((byte)0xFF, GT.Capacity_GPRAM).ToArray();
                        rootNode = QuaretiaLib.GTModule.memoryType.GPRAM;
                        fileNode = treeView1.Nodes.Find("tnGPRAM", false)[0];

                        if (((Folder)fileNode.Tag).startAddress >= 0)
                        {
                            fileStartAddress = ((Folder)fileNode.Tag).startAddress;
                        }
                        else
                        {
                            fileStartAddress = 0;
                        }

                        memoryAddress = fileStartAddress;
                        Map.Append("// GPRAM\r\n");

                        statusMessage += "Data Area (GPRAM) : \r\n";
                        packSize = packSizeSum0827(fileNode, 0, fileStartAddress);

                        if (!checkUsedMemList(ref usedMemList))
                        {
                            if (japaneseToolStripMenuItem.Checked)
                            {
                                statusMessage += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                statusMessage += "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append("** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        if (usedMemList.Count > 0)
                        {
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                Map.Append("//  from " + ((int)usedMemList[i]).ToString("X")
                                            + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                            + "h " + toString((int)usedMemList[i + 1] - (int)usedMemList[i] + 1, "D10") + "bytes\r\n");

                                statusMessage += "  from " + ((int)usedMemList[i]).ToString("X")
                                           + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                           + "h    " + ((int)usedMemList[i + 1] - (int)usedMemList[i] + 1).ToString() + "bytes\r\n";
                            }
                        }

                        // An overflowing GPRAM writes nothing and reports packSize in hex. When it
                        // fits, each range goes out as a single header plus its bytes, with no
                        // page splitting, unlike FROM2 and GPROM.
                        if (packSize >= GT.Capacity_GPRAM)
                        {
                            statusMessage += "GP RAM out of range. \r\n upto " + packSize.ToString("X") + " is used.\r\n";

                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else if (usedMemList.Count > 0)
                        {
                            fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                fileStartAddress = (int)usedMemList[i];
                                fileSize = ((int)usedMemList[i + 1]) - fileStartAddress + 1;
                                fileStream.Write(GT.GPMemStoreHeader(fileSize, QuaretiaLib.GTModule.GPMemType.GPRam, fileStartAddress, out dataSize), 0, dataSize);
                                fileStream.Write(memoryImage, fileStartAddress, fileSize);
                            }
                            fileStream.Close();
                            fileStream.Dispose();
                        }
                    }


                    if (checkBoxGPROM.Checked)
                    {
                        // GPROM follows the same preparation, using the tnGPFROM folder and
                        // Capacity_GPROM.
                        usedMemList.Clear();
                        memoryImage = Enumerable.Repeat((byte)0xFF, GT.Capacity_GPROM).ToArray();
                        rootNode = QuaretiaLib.GTModule.memoryType.GPROM;
                        fileNode = treeView1.Nodes.Find("tnGPFROM", false)[0];

                        // Size calculation
                        if (((Folder)fileNode.Tag).startAddress >= 0)
                        {
                            fileStartAddress = ((Folder)fileNode.Tag).startAddress;
                        }
                        else
                        {
                            fileStartAddress = 0;
                        }

                        memoryAddress = fileStartAddress;
                        Map.Append("// GP FROM\r\n");

                        statusMessage += "Data Area (GPROM) : \r\n";
                        packSize = packSizeSum0827(fileNode, 0, fileStartAddress);

                        if (!checkUsedMemList(ref usedMemList))
                        {
                            if (japaneseToolStripMenuItem.Checked)
                            {
                                statusMessage += "** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n";
                                Map.Append("** WARNING!!**  データの重複が検出されました。 画像サイズ、解像度、メモリアドレスを確認してください。\r\n");
                            }
                            else
                            {
                                statusMessage += "** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n";
                                Map.Append("** WARNING!!**  Data overlap is detected. Please check image sizes, resolutions, and memory addresses.\r\n");
                            }
                        }

                        if (usedMemList.Count > 0)
                        {
                            for (int i = 0; i < usedMemList.Count; i += 2)
                            {
                                Map.Append("//  from " + ((int)usedMemList[i]).ToString("X")
                                            + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                            + "h " + toString((int)usedMemList[i + 1] - (int)usedMemList[i] + 1, "D10") + "bytes\r\n");

                                statusMessage += "  from " + ((int)usedMemList[i]).ToString("X")
                                           + "h to " + ((int)usedMemList[i + 1]).ToString("X")
                                           + "h    " + ((int)usedMemList[i + 1] - (int)usedMemList[i] + 1).ToString() + "bytes\r\n";

                            }
                        }


                        // On overflow the status line is appended without a trailing newline, so
                        // the next status text runs on from it.
                        if (packSize >= GT.Capacity_GPROM)
                        {
                            statusMessage += "Memory out of range. \r\n upto " + packSize.ToString("X") + "h is used.";

                            Map.Append("--------    Memory out of range    --------\r\n");
                        }
                        else
                        {
                            // When GPROM fits, Map also gets a single span line from the folder
                            // start to packSize, both in hex, printed whether or not usedMemList
                            // has entries.
                            Map.Append("//  from " + fileStartAddress.ToString("X")
                                        + "h to " + packSize.ToString("X")
                                        + "h\r\n");


                            if (usedMemList.Count > 0)
                            {
                                fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                for (int i = 0; i < usedMemList.Count; i += 2)
                                {
                                    // Page splitting works as in FROM2, with GPFROM_PageSize as
                                    // the boundary and the GPROM memory type in each header.
                                    fileStartAddress = (int)usedMemList[i];
                                    fileSize = ((int)usedMemList[i + 1]) - fileStartAddress + 1;
                                    int pageStartAddress = fileStartAddress / GT.GPFROM_PageSize;
                                    int pageEndAddress = (fileStartAddress + fileSize - 1) / GT.GPFROM_PageSize;
                                    int startAddress = fileStartAddress;

                                    for (int page = pageStartAddress; page <= pageEndAddress; page++)
                                    {
                                        int length = Math.Min((page + 1) * GT.GPFROM_PageSize, fileStartAddress + fileSize) - startAddress;
                                        fileStream.Write(GT.GPMemStoreHeader(length, QuaretiaLib.GTModule.GPMemType.GPFrom, startAddress, out dataSize), 0, dataSize);
                                        fileStream.Write(memoryImage, startAddress, length);
                                        startAddress = (page + 1) * GT.GPFROM_PageSize;
                                    }
                                }
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                    }

                    if (checkBoxMacroMem.Checked)
                    {
                        // dataCount totals every byte the macro files add to the output, including
                        // touch-package headers and the 2048-byte padding, and is reported at the
                        // end. Each child of tnMACRO is handled in tree order. Its Name is the
                        // path, and the extension alone picks the parser.
                        int dataCount = 0;
                        List<byte> data;
                        string fileName;
                        string fileData;

                        Map.Append("// Macro & Binary code\r\n");
                        statusMessage += "Data Area (MACRO) : \r\n";

                        fileNode = treeView1.Nodes.Find("tnMACRO", false)[0];
                        foreach (TreeNode subNode in fileNode.Nodes)
                        {
                            // data is fresh for each file. It collects the parsed bytes of dat,
                            // hex and c/cpp files; bin files never fill it.
                            data = new List<byte>();
                            fileName = subNode.Name;
                            // A name beginning with a single backslash is relative to the output
                            // file's folder. A name beginning with two backslashes is kept as a
                            // network path. For example, output "C:\out\pack.bin" with name
                            // "\macro\a.dat" gives "C:\out\macro\a.dat", because GetDirectoryName
                            // returns "C:\out" with no trailing separator.
                            if (!fileName.StartsWith("\\\\"))
                            {
                                if (fileName.StartsWith("\\"))
                                {
                                    fileName = Path.GetDirectoryName(saveFileName) + fileName;
                                }
                            }


                            // A missing file only shows the macroDataFileNotFound message. No Map
                            // entry is written for it and the loop goes on to the next node.
                            if (!File.Exists(fileName))
                            {
                                MessageBox.Show(macroDataFileNotFound);

                            }
                            else
                            {
                                #region dat

                                List<string> delimitterList = new List<string>();
                                delimitterList.Add(" ");
                                delimitterList.Add(",");
                                delimitterList.Add("\t");
                                delimitterList.Add(":");

                                // The extension is whatever follows the last dot in the whole
                                // path, compared in lower case, so "A.DAT" is parsed as dat. A
                                // path with no dot is compared whole and falls through to "not
                                // supported".
                                if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "dat")
                                {
                                    Map.Append("// MACRO Data    ").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1));
                                    StreamReader dataFile = new StreamReader(fileName, System.Text.Encoding.ASCII);
                                    while (!dataFile.EndOfStream)
                                    {
                                        // Only trimmed lines longer than three characters that
                                        // begin with "prt" (any case) carry data. Everything after
                                        // "prt" is split into tokens, and all other lines are
                                        // ignored.
                                        string fline = dataFile.ReadLine().Trim().ToLower();
                                        if (fline.Length > 3)
                                        {
                                            if (fline.Substring(0, 3) == "prt")
                                            {
                                                fline = fline.Substring(3);

                                                foreach (string fword in getWords(fline, delimitterList).ToArray())
                                                {
                                                    // Token forms: a trailing "h" means hex, a "0x" or
                                                    // "&h" prefix means hex, anything else is tried as
                                                    // decimal, and unparseable tokens become 0. The cast
                                                    // keeps only the low 8 bits, so decimal 300 becomes
                                                    // 44. Adjacent separators (", ") give empty words,
                                                    // which add nothing.
                                                    if (fword.Length == 0)
                                                    {
                                                        continue;
                                                    }
                                                    try
                                                    {
                                                        if (fword.Substring(fword.Length - 1) == "h")
                                                        {
                                                            data.Add((byte)Convert.ToInt16(fword.Substring(0, fword.Length - 1), 16));

                                                        }
                                                        else if (fword.Length >= 2 && (fword.Substring(0, 2) == "0x" || fword.Substring(0, 2) == "&h"))
                                                        {
                                                            data.Add((byte)Convert.ToInt16(fword.Substring(2), 16));
                                                        }
                                                        else if (int.TryParse(fword, out fileSize))
                                                        {
                                                            data.Add((byte)fileSize);
                                                        }
                                                        else
                                                        {
                                                            data.Add(0);
                                                        }
                                                    }
                                                    catch
                                                    {
                                                        data.Add(0);
                                                    }
                                                }
                                            }
                                        }
                                    }


                                    dataFile.Close();
                                    dataFile.Dispose();
                                    Map.Append("\r\n//   ").Append(data.Count).Append("bytes loaded.\r\n");
                                    // Dat bytes are appended raw, with no header. Their count goes
                                    // both to Map and to dataCount.
                                    fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                    fileStream.Write(data.ToArray(), 0, data.Count);
                                    dataCount += data.Count;
                                }
                                #endregion

                                #region bin
                                else if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "bin")
                                {
                                    byte[] binData = File.ReadAllBytes(fileName);
                                    byte[] bindata2 = File.ReadAllBytes(fileName);

                                    // Touch panel setting
                                    if (binData.Length == 1024 && isTPSetting(bindata2, out fileData))
                                    {
                                        int fileNumber = 5;
                                        // The package number is the first character of the node's
                                        // Text. int.TryParse sets fileNumber to 0 when that
                                        // character is not a digit, so the initial 5 is lost and a
                                        // letter ends in the invalid branch, just as 5 to 9 do. An
                                        // invalid number writes nothing.
                                        int.TryParse(subNode.Text.Substring(0, 1), out fileNumber);
                                        if (fileNumber <= 4 && fileNumber >= 1)
                                        {
                                            fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                            // Only a valid touch package gets a header. Its header
                                            // length and the 1024 data bytes both count toward
                                            // dataCount.
                                            fileStream.Write(GT.TouchSettingPackageDataStoreHeader(fileNumber, out dataSize), 0, dataSize);
                                            dataCount += dataSize;
                                            fileStream.Write(binData, 0, binData.Length);
                                            dataCount += binData.Length;

                                            Map.Append("// Touch Package ").Append(fileNumber.ToString()).Append(":").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1)).Append("[").Append(fileData).Append("]");
                                        }
                                        else
                                        {
                                            Map.Append("// Touch Package ").Append(" Invalid number").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1)).Append("[").Append(fileData).Append("]");
                                        }

                                    }
                                    else
                                    {
                                        // Any other bin file is copied byte for byte with no
                                        // header.
                                        fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                        fileStream.Write(binData, 0, binData.Length);
                                        dataCount += binData.Length;

                                        Map.Append("// Binary Data   ").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1));
                                    }
                                }
                                #endregion

                                #region hex
                                else if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "hex")
                                {
                                    Map.Append("// Hex Data      ").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1));
                                    bool invalidhex = false;
                                    StreamReader dataFile = new StreamReader(fileName, System.Text.Encoding.ASCII);
                                    try
                                    {
                                        while (!dataFile.EndOfStream)
                                        {
                                            // Lines are read as Intel HEX records: ":" then a
                                            // 2-digit byte count, a 4-digit address, a 2-digit
                                            // type, the data and a checksum. Only type 00 data
                                            // records add bytes. Their address is ignored and
                                            // bytes are appended in file order; other record types
                                            // are skipped.
                                            string fline = dataFile.ReadLine().Trim().ToLower();
                                            if (fline.Length > 3)
                                            {
                                                if (fline.StartsWith(":"))
                                                {
                                                    dataSize = int.Parse(fline.Substring(1, 2), System.Globalization.NumberStyles.HexNumber);
                                                    int sum = dataSize;
                                                    if (int.Parse(fline.Substring(7, 2), System.Globalization.NumberStyles.HexNumber) == 0)
                                                    {
                                                        int i;
                                                        for (i = 0; i < dataSize; i++)
                                                        {
                                                            byte tempdata = (byte)int.Parse(fline.Substring(i * 2 + 9, 2), System.Globalization.NumberStyles.HexNumber);
                                                            sum += tempdata;
                                                            data.Add(tempdata);
                                                        }
                                                        // The checksum test adds the count, both address
                                                        // bytes, every data byte and the checksum byte; the
                                                        // low 8 bits must be 0. For example,
                                                        // ":0300300002337A1E" sums
                                                        // 0x03+0x00+0x30+0x02+0x33+0x7A+0x1E = 0x100, so it
                                                        // passes. The type byte is 00 here, so leaving it
                                                        // out does not change the sum.
                                                        sum += int.Parse(fline.Substring(3, 2), System.Globalization.NumberStyles.HexNumber) +
                                                                int.Parse(fline.Substring(5, 2), System.Globalization.NumberStyles.HexNumber) +
                                                                int.Parse(fline.Substring(i * 2 + 9, 2), System.Globalization.NumberStyles.HexNumber);

                                                        if ((sum & 0xFF) != 0)
                                                        {
                                                            invalidhex = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        // A record cut short or holding a non-hex digit makes
                                        // the file invalid too.
                                        invalidhex = true;
                                    }

                                    dataFile.Close();
                                    dataFile.Dispose();
                                    // One bad record rejects the whole hex file. Bytes already
                                    // parsed from it are dropped and only "File load error." goes
                                    // to Map.
                                    if (invalidhex)
                                    {
                                        Map.Append("//  File load error.");
                                    }
                                    else
                                    {
                                        Map.Append("\r\n//   ").Append(data.Count).Append("bytes loaded.\r\n");
                                        fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                        fileStream.Write(data.ToArray(), 0, data.Count);
                                        dataCount += data.Count;
                                    }
                                }
                                #endregion

                                #region bytelist
                                else if (fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "c" || fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() == "cpp")
                                {
                                    Map.Append("// 0x00 Data     ").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1));
                                    bool errFlg = false;
                                    StreamReader dataFile = new StreamReader(fileName, System.Text.Encoding.ASCII);
                                    try
                                    {
                                        while (!dataFile.EndOfStream)
                                        {
                                            string fline = dataFile.ReadLine().Trim().ToLower();

                                            // Every "0x" in a line starts one value, read up to
                                            // the next comma. With no comma left, the rest of the
                                            // line is read. In "0x1F, 0x2A" both values parse. In
                                            // "0x2A};" the text after the last 0x is "2a};", which
                                            // does not parse, so the whole file becomes a load
                                            // error. The byte cast keeps the low 8 bits, so 0x1FF
                                            // gives 0xFF.
                                            while ((fileSize = fline.IndexOf("0x")) >= 0)
                                            {
                                                fline = fline.Substring(fileSize + 2);
                                                if ((fileSize = fline.IndexOf(",")) >= 0)
                                                {
                                                    data.Add((byte)int.Parse(fline.Substring(0, fileSize).Trim(), System.Globalization.NumberStyles.HexNumber));
                                                }
                                                else
                                                {
                                                    data.Add((byte)int.Parse(fline.Trim(), System.Globalization.NumberStyles.HexNumber));
                                                }
                                            }
                                        }
                                    }
                                    catch
                                    {
                                        errFlg = true;
                                    }
                                    dataFile.Close();
                                    dataFile.Dispose();
                                    if (errFlg)
                                    {
                                        Map.Append("//  File load error.");
                                    }
                                    else
                                    {
                                        Map.Append("\r\n//   ").Append(data.Count).Append("bytes loaded.\r\n");
                                        fileStream = System.IO.File.Open(saveFileName, System.IO.FileMode.Append);
                                        fileStream.Write(data.ToArray(), 0, data.Count);
                                        dataCount += data.Count;
                                    }
                                }
                                #endregion
                                else
                                {
                                    // An unknown extension shows a message box and adds a "No
                                    // support" entry to Map. Nothing goes into the output.
                                    MessageBox.Show("\"" + fileName.Substring(fileName.LastIndexOf(".") + 1).ToLower() + "\" format is not supported.");

                                    Map.Append("// Data          ").Append(fileName.Substring(fileName.LastIndexOf("\\") + 1));

                                    Map.Append("//    No support");
                                }

                                // The per-file Map entries above, including the touch and binary
                                // ones, end without a newline; this closes the line.
                                Map.Append("\r\n");

                                // If a loaded file ends with this exact 7-byte sequence, 2048 zero
                                // bytes are appended after it and counted in dataCount. The check
                                // reads data, so it only applies to dat, hex and c/cpp content
                                // that was written; a rejected file left the stream closed. For
                                // bin files data stays empty.
                                if (data.Count >= 7 && fileStream.CanWrite)
                                {
                                    byte[] temo = data.ToArray();
                                    fileSize = data.Count;
                                    if (
                                        (data[fileSize - 7] == 31) &&
                                        (data[fileSize - 6] == 40) &&
                                        (data[fileSize - 5] == 101) &&
                                        (data[fileSize - 4] == 2) &&
                                        (data[fileSize - 3] == 79) &&
                                        (data[fileSize - 2] == 85) &&
                                        (data[fileSize - 1] == 84)
                                        )
                                    {
                                        temo = new byte[2048];
                                        Map.Append("//   User mode out patch is added.\r\n");
                                        fileStream.Write(temo, 0, temo.Length);
                                        dataCount += temo.Length;

                                    }
                                }
                            }
                            fileStream.Close();
                            fileStream.Dispose();
                        }


                        statusMessage += "  " + dataCount.ToString() + "bytes (including control codes.)";
                    }
                    fileStream.Close();
                    fileStream.Dispose();

                    // 拡張子 .txtでマップファイルとして保存する
                    // Save Map File as extention .txt 
                    if (!save2tempFile)
                    {
                        try
                        {
                            // Outside temp mode the map is saved next to the output with the
                            // extension replaced by "txt". OpenWrite does not truncate, so the old
                            // file is deleted first to keep a longer previous map's tail from
                            // surviving.
                            saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "txt";

                            if (File.Exists(saveFileName))
                            {
                                File.Delete(saveFileName);
                            }

                            fileStream = System.IO.File.OpenWrite(saveFileName);

                            // The map is written as UTF-8 with no byte order mark, so the Japanese
                            // warnings keep their characters. A failure here is swallowed, and the
                            // packed output is kept.
                            fileStream.Write(Encoding.UTF8.GetBytes(Map.ToString()), 0, Encoding.UTF8.GetByteCount(Map.ToString()));
                            fileStream.Close();
                            fileStream.Dispose();
                        }
                        catch
                        {
                            if (fileStream.CanWrite)
                            {
                                fileStream.Close();
                                fileStream.Dispose();
                            }
                        }
                        // Whichever format was chosen, saveFileName ends in ".bin" after this
                        // step.
                        saveFileName = saveFileName.Substring(0, saveFileName.LastIndexOf(".") + 1) + "bin";
                    }
                }
                else
                {
                    MessageBox.Show("Invalid start address.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                // The bar jumps to Maximum before the summary box. The summary holds every
                // statusMessage line gathered above, or is empty when the address check failed.
                toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                this.Refresh();

                MessageBox.Show(statusMessage
                               , "GT Packer"
                               , MessageBoxButtons.OK);
            }
            else
            {
                MessageBox.Show("Please check memory to export.", "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // END is appended in every path after the file was created, so textBoxDebug always
            // shows the map text, even when no area was exported.
            Map.Append("// END\r\n");

            textBoxDebug.Text = Map.ToString();
            Cursor.Current = Cursors.Default;

            // タスクバーで経過表示を行う。
            toolStripProgressBar1.Value = 0;  // 初期化
            this.Refresh();

            // Reaching here returns true even when the addresses were invalid or no area was
            // checked. Only pitch errors, a cancelled dialog and an undeletable output file return
            // false.
            return true;
        }
    }
}
