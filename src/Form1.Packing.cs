/*
 * Lays out a tree of folders, images, documents and fonts into the shared memoryImage buffer, and
 * writes a text map into Map with each item's address and the display command bytes for it.
 * packSizeSum and packSizeSum0827 each walk one folder's children, recurse into subfolders and act
 * on each child's ImageIndex. Both share the memoryAddress cursor, the countNode progress counter
 * and rootNode. packSizeSum0827 also fills usedMemList with inclusive start/end pairs, the form of
 * list that checkUsedMemList joins and tests for overlap. toString and getWords are text helpers
 * for grouped numbers and separator-split words.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using System.Drawing;
using System.Windows.Forms;

namespace GTPacker
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Lays out the children of one folder node and returns the bytes they take, adding in
		/// nested folders through the recursive call. Images are handled as if getSizeOfImage has
		/// already moved memoryAddress past them, since their printed start is memoryAddress -
		/// size_tmp. nest sets the map indentation at four spaces per level, and startAddress is
		/// only passed on to the recursion.
		/// </summary>
		private int packSizeSum(TreeNode treenode, int nest, int startAddress)
		{
			int size = 0;
			nest = nest + 1;
			
			string indentSpace = new String(' ', nest*4);

			// The folder's format, width and height apply to every image directly inside it; a Tag
			// that is not a Folder makes this cast throw.
			QuaretiaLib.GTModule.imageFormat format = ((Folder)treenode.Tag).imageFormat;

			if(format == QuaretiaLib.GTModule.imageFormat.NativeFormat)
			{
				format = GT.NativeColorFormat;
			}

			int X = ((Folder)treenode.Tag).width;
			int Y = ((Folder)treenode.Tag).height;
			// A non-positive width or height sets both to 0, and that pair goes to getSizeOfImage
			// for every image in this folder.
			if(X <= 0 || Y <= 0)
			{
				X = Y = 0;
			}

			bool isPackaged = false;
			int idx = -1;

			// For the four packed formats the folder's images sit behind a table of 16-byte
			// entries, one per direct child with ImageIndex 2. With 3 such images the table is 48
			// zero bytes and size starts at 48, so image offsets below count from the table start.
			if((format == QuaretiaLib.GTModule.imageFormat.MonochromePacked) |
			   (format == QuaretiaLib.GTModule.imageFormat.Color6bitPacked) |
			   (format == QuaretiaLib.GTModule.imageFormat.Color12bitPacked)|
			   (format == QuaretiaLib.GTModule.imageFormat.Color24Packed))
			{	// Packaged Image Table
				isPackaged = true;
				idx = 0;
				Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace + "Pakaged image index table");
				foreach(TreeNode node in treenode.Nodes)
				{
					if(node.ImageIndex == 2)
					{
						idx ++;
					}
				}
				size = idx * 16;
				Map.Append("  " + idx.ToString() + " images.\r\n");
				for(int i = 0; i < (idx * 16); i ++)
				{	// fill 0s.
					memoryImage[memoryAddress ++] = 0;
				}
				// From here idx is the index of the next table entry to fill.
				idx = 0;
			}

			foreach(TreeNode node in treenode.Nodes)
			{
				// countNode is shared by every recursion level, so the bar shows progress through
				// the whole tree: node 25 of 200 gives 2500/200 = 12. A numberOfNodes of 0 would
				// throw DivideByZeroException.
				int prog = (100 * (++countNode))/numberOfNodes;
				if(prog < toolStripProgressBar1.Minimum)
				{
					prog = toolStripProgressBar1.Minimum;
				}
				if(prog > toolStripProgressBar1.Maximum)
				{
					prog = toolStripProgressBar1.Maximum;
				}
				toolStripProgressBar1.Value = prog;
				// Refresh repaints now so the bar moves during this long synchronous walk.
				this.Refresh();

				switch(node.ImageIndex)
				{
					case 0:
						// no operation
						break;
					case 1:		// Folder
					{
						Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace + node.Text + "\r\n");
						// The subfolder uses its own Tag's format and size for its contents, and
						// its returned byte count adds to this folder's total.
						size += packSizeSum(node, nest, startAddress);
					}	break;
					case 2:		// LGDIMAGE
					{
						int size_tmp;
						int widithOfImage;
						int highOfImage;
						
						size_tmp = 
						getSizeOfImage(node.Name, format, out widithOfImage, out highOfImage, X, Y);
						if(isPackaged)
						{
							// Trace: with a 48-byte table at T and images of s0 and s1 bytes, the
							// second image sees size = 48 + s0 and memoryAddress = T + 48 + s0 +
							// s1, so l = T + 16, its entry. An entry holds the image's offset from
							// T as four big-endian bytes, two skipped bytes, big-endian width and
							// height, then the format byte; the last five bytes keep the zero
							// fill.
							long l = memoryAddress - size - size_tmp + idx * 16;
							memoryImage[l++]	= (byte)((size >> 24) & 0xff);
							memoryImage[l++]	= (byte)((size >> 16) & 0xff);
							memoryImage[l++]	= (byte)((size >>  8) & 0xff);
							memoryImage[l++]	= (byte)((size      ) & 0xff);
							l += 2;
							memoryImage[l++]	= (byte)((widithOfImage >>  8) & 0xff);
							memoryImage[l++]    = (byte) (widithOfImage        & 0xff);
							memoryImage[l++]	= (byte)((highOfImage >>  8) & 0xff);
							memoryImage[l++]    = (byte) (highOfImage        & 0xff);
							memoryImage[l++]	= (byte) format;
							if(idx >= 0)
							{
								Map.Append("        " + indentSpace + node.Text + " index="+ idx.ToString() + " offset = " + size.ToString("X8") + "h X = " + widithOfImage.ToString() + " Y = " + highOfImage.ToString() + " fmt = " + format.ToString() + "(" + ((byte)format).ToString("X2")+"h)\r\n");
								// The command names the table start and the entry index. rootNode
								// picks RAM or FROM2, and any other rootNode value writes no
								// command bytes.
								switch(rootNode)
								{
									case QuaretiaLib.GTModule.memoryType.ImageRam:
									{
										byte[] sendData;
										int	sendSize;
										sendData = 
										GT.packagedDownloadedBitImageDisplay(
										QuaretiaLib.GTModule.memory.RAM,
										memoryAddress - size - size_tmp, idx,
										QuaretiaLib.GTModule.imageFormat.UseDefalt,	// format if not Packaged
										out sendSize);
										Map.Append("        " + indentSpace + "[");
										for(int i = 0; i < sendSize; i ++)
										{
											Map.Append(sendData[i].ToString("X2") + "h ");
										}
										Map.Append("]\r\n");
									}	break;
									case QuaretiaLib.GTModule.memoryType.FROM2:
									{
										byte[] sendData;
										int	sendSize;
										sendData = 
										GT.packagedDownloadedBitImageDisplay(
										QuaretiaLib.GTModule.memory.FROM2,
										memoryAddress - size - size_tmp, idx,  // offset
										QuaretiaLib.GTModule.imageFormat.UseDefalt,	// format if not Packaged
										out sendSize);
										Map.Append("        " + indentSpace + "[");
										for(int i = 0; i < sendSize; i ++)
										{
											Map.Append(sendData[i].ToString("X2") + "h ");
										}
										Map.Append("]\r\n");
									}	break;
								}
							}
							// idx counts only images, so table entries follow the order images
							// appear among the children.
							idx ++;
						}
						else
						{
							Map.Append((memoryAddress - size_tmp).ToString("X8") + "h" + indentSpace
							+ "Image:    " + node.Text + " X=" + widithOfImage.ToString()
							+ " Y=" + highOfImage.ToString()
							+ " format=" + format.ToString() + "("  + ((byte)format).ToString("X2")
							+ "h)\r\n");
							// For monochrome formats the width passed as the stride is rounded up
							// to a multiple of 8 (13 becomes 16, 16 stays 16), while the shown
							// width and height are clipped to GT.X and GT.Y.
							int width_t = widithOfImage;
							if((format == QuaretiaLib.GTModule.imageFormat.Monochrome) |
							   (format == QuaretiaLib.GTModule.imageFormat.MonochromePacked))
							{
								width_t = (width_t + 7) & 0x7ffffff8;
							}
							switch(rootNode)
							{
								case QuaretiaLib.GTModule.memoryType.ImageRam:
								{
									byte[] sendData;
									int	sendSize;
									sendData =
									GT.downloadedBitImageDisplay(
									QuaretiaLib.GTModule.memory.RAM,
									memoryAddress - size_tmp,
									width_t,
									Math.Min(widithOfImage, GT.X) , Math.Min(highOfImage, GT.Y),
									format,
									out sendSize);
									Map.Append("         " + indentSpace + "[");
									for(int i = 0; i < sendSize; i ++)
									{
										Map.Append(sendData[i].ToString("X2") + "h ");
									}
									Map.Append("]\r\n");
								}	break;
								case QuaretiaLib.GTModule.memoryType.FROM2:
								{
									byte[] sendData;
									int	sendSize;
									sendData =
									GT.downloadedBitImageDisplay(
									QuaretiaLib.GTModule.memory.FROM2,
									memoryAddress -size_tmp,
									width_t,
									Math.Min(widithOfImage, GT.X), Math.Min(highOfImage, GT.Y),
									format,
									out sendSize);
									Map.Append("         " + indentSpace + "[");
									for(int i = 0; i < sendSize; i ++)
									{
										Map.Append(sendData[i].ToString("X2") + "h ");
									}
									Map.Append("]\r\n");
								}	break;
							}
						}
						size += size_tmp;
					}
					break;
					case 3:		// LGDIDOCUMENT
					{
						int size_tmp;

						size_tmp =
						getSizeOfDocument(node.Name, format);
						// The document's printed address is memoryAddress itself, not
						// memoryAddress minus its size as for images and fonts.
						Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace
						+ "Document: " + node.Text + " size =" + size_tmp.ToString("X8") + "h\r\n");
						size += size_tmp;
					}	break;
					case 4:		// LGDIFONT
					{
						if(rootNode == QuaretiaLib.GTModule.memoryType.FROM2)
						{	// Outline Font can be stored in FROM2 only.
							int				size_tmp;
							byte[]			sendData;
							int				sendSize;

							size_tmp =
							getSizeOfFont(node.Name, format);
							Map.Append((memoryAddress - size_tmp).ToString("X8")
							+ "h" + indentSpace + "Font:     " + node.Text + " size =" + size_tmp.ToString("X8") + "h\r\n");

							// The font gets five command lines in this order: UTF-8 character
							// table, the font's address and size, user-supplied outline type,
							// outline font size selection, then an outline size of all zeros.
							sendData = GT.characterTableType(
							       QuaretiaLib.GTModule.characterTable.UTF8, out sendSize);
							Map.Append("        Character table type\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.UserFontAddAndSize(memoryAddress - size_tmp,
							size_tmp, out sendSize);
							Map.Append("//      User Font Address and Size Set\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.outlineFontTypeSelect(
								QuaretiaLib.GTModule.outlineFontType.UserSuppliedFont, out sendSize);
							Map.Append("//      Outline Font Type Select\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.fontSizeSelect(
							QuaretiaLib.GTModule.fontSize.OutlineFont, out sendSize);
							Map.Append("//      Font Size Selction\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.outlineFontSize(0, 0, 0, 0, out sendSize);
							Map.Append("//      Outline Font Size\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							size += size_tmp;
						}
						else
						{
							// Outside FROM2 the font adds nothing to size and only this note is
							// written.
							Map.Append("        " + node.Text + ": Outline font can be stored in FROM2 only\r\n");
						}
					}	break;
				}
			}
			return size;			// return total size of dodes
		}
		
		/// <summary>
		/// Walks the same way as packSizeSum but advances memoryAddress itself for documents and
		/// fonts, records each placed range as an inclusive start/end pair in usedMemList, and
		/// returns the highest address used (inclusive) instead of a size. A child folder with a
		/// positive startAddress is placed at that address, and the cursor is put back afterwards.
		/// </summary>
		private int packSizeSum0827(TreeNode treenode, int nest, int startAddress)
		{
			// baseAddress only grows; it ends as the highest inclusive address used by this folder
			// or anything below it, or startAddress if nothing was placed.
			int baseAddress = startAddress;
			int size = 0;
			nest = nest + 1;
			
			string indentSpace = new String(' ', nest*4);

			QuaretiaLib.GTModule.imageFormat format = ((Folder)treenode.Tag).imageFormat;

			if(format == QuaretiaLib.GTModule.imageFormat.NativeFormat)
			{
				format = GT.NativeColorFormat;
			}

			int X = ((Folder)treenode.Tag).width;
			int Y = ((Folder)treenode.Tag).height;
			if(X <= 0 || Y <= 0)
			{
				X = Y = 0;
			}
			
			bool isPackaged = false;
			int idx = -1;

			if((format == QuaretiaLib.GTModule.imageFormat.MonochromePacked) |
			   (format == QuaretiaLib.GTModule.imageFormat.Color6bitPacked) |
			   (format == QuaretiaLib.GTModule.imageFormat.Color12bitPacked)|
			   (format == QuaretiaLib.GTModule.imageFormat.Color24Packed))
			{	// Packaged Image Table
				isPackaged = true;
				idx = 0;
				Map.Append("//" + memoryAddress.ToString("X8") + "h" + indentSpace + "Pakaged image index table");
				foreach(TreeNode node in treenode.Nodes)
				{
					if(node.ImageIndex == 2)
					{
						idx ++;
					}
				}
				// With no images the pair is (start, start - 1), which checkUsedMemList drops as
				// zero-sized.
				size = idx * 16;
				// for checking memory ranges
				usedMemList.Add(memoryAddress); // stert position
				usedMemList.Add(memoryAddress + size - 1);  // end position
				Map.Append("  " + idx.ToString() + " images.\r\n");
				for(int i = 0; i < (idx * 16); i ++)
				{	// fill 0s.
					memoryImage[memoryAddress ++] = 0;
				}
				idx = 0;
			}

			foreach(TreeNode node in treenode.Nodes)
			{
				int prog = (100 * (++countNode))/numberOfNodes;
				if(prog < toolStripProgressBar1.Minimum)
				{
					prog = toolStripProgressBar1.Minimum;
				}
				if(prog > toolStripProgressBar1.Maximum)
				{
					prog = toolStripProgressBar1.Maximum;
				}
				toolStripProgressBar1.Value = prog;
				this.Refresh();

				switch(node.ImageIndex)
				{
					case 0:
						// no operation
						break;
					case 1:		// Folder
					{
						int	addrorg = memoryAddress;
						bool	startAddresChange = false;
						// Only a positive startAddress relocates the subfolder; 0 or less keeps it
						// at the current cursor.
						if(((Folder)node.Tag).startAddress > 0)
						{
							startAddress =memoryAddress = ((Folder)node.Tag).startAddress;
							startAddresChange = true;
						}

						Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace + node.Text + "\r\n");
						
						int	childStart = memoryAddress;
						int	tmp = packSizeSum0827(node, nest, startAddress);

						// The recursive call returns the last address it used, inclusive, not a
						// size, so the child's size is how far memoryAddress moved from where the
						// child began. Example: child starts at 0x2000 and leaves memoryAddress at
						// 0x2100, so it adds 0x100 bytes; an empty folder adds nothing.
						size += memoryAddress - childStart;
                       
						// tmp is the subfolder's highest used address, which for a relocated
						// folder can lie far from this folder's cursor.
						baseAddress = Math.Max(baseAddress, tmp);
						
						// Putting the cursor back means a relocated folder takes no room in the
						// sequential layout, though its bytes were already added to size and
						// baseAddress.
						if(startAddresChange)
						{
							memoryAddress = addrorg;
						}
					}	break;
					case 2:		// LGDIMAGE
					{
						// for checking memory ranges
						usedMemList.Add(memoryAddress); // stert position
						int			size_tmp;
						int			widithOfImage;
						int			highOfImage;
						
						size_tmp = 
						getSizeOfImage(node.Name, format, out widithOfImage, out highOfImage, X, Y);
						// The size getSizeOfImage returns is replaced by how far memoryAddress
						// actually moved, since the last list entry is the start added above.
						// Example: start 0x1000 and cursor now 0x1400 give size_tmp 0x400 and a
						// recorded range of 0x1000 to 0x13FF.
						size_tmp = memoryAddress - (int)usedMemList[usedMemList.Count - 1]; // end position
						usedMemList.Add(memoryAddress - 1);
						baseAddress = Math.Max(baseAddress, memoryAddress - 1);
						
						if(isPackaged)
						{
							// Same entry layout and trace as in packSizeSum, but using the
							// measured size_tmp.
							long m = memoryAddress - size - size_tmp + idx * 16;
							memoryImage[m++]	= (byte)((size >> 24) & 0xff);
							memoryImage[m++]	= (byte)((size >> 16) & 0xff);
							memoryImage[m++]	= (byte)((size >>  8) & 0xff);
							memoryImage[m++]	= (byte)((size      ) & 0xff);
							m += 2;
							memoryImage[m++]	= (byte)((widithOfImage >>  8) & 0xff);
							memoryImage[m++]    = (byte) (widithOfImage        & 0xff);
							memoryImage[m++]	= (byte)((highOfImage >>  8) & 0xff);
							memoryImage[m++]    = (byte) (highOfImage        & 0xff);
							memoryImage[m++]	= (byte) format;
							if(idx >= 0)
							{
								Map.Append("        " + indentSpace + node.Text + " index="+ idx.ToString() + " offset = " + size.ToString("X8") + "h X = " + widithOfImage.ToString() + " Y = " + highOfImage.ToString() + " fmt = " + format.ToString() + "(" + ((byte)format).ToString("X2")+"h)\r\n");
								switch(rootNode)
								{
									case QuaretiaLib.GTModule.memoryType.ImageRam:
									{
										byte[] sendData;
										int	sendSize;
										sendData = 
										GT.packagedDownloadedBitImageDisplay(
										QuaretiaLib.GTModule.memory.RAM,
										memoryAddress - size - size_tmp, idx,
										QuaretiaLib.GTModule.imageFormat.UseDefalt,	// format if not Packaged
										out sendSize);
										Map.Append("        " + indentSpace + "[");
										for(int i = 0; i < sendSize; i ++)
										{
											Map.Append(sendData[i].ToString("X2") + "h ");
										}
										Map.Append("]\r\n");
									}	break;
									case QuaretiaLib.GTModule.memoryType.FROM2:
									{
										byte[] sendData;
										int	sendSize;
										sendData = 
										GT.packagedDownloadedBitImageDisplay(
										QuaretiaLib.GTModule.memory.FROM2,
										memoryAddress - size - size_tmp, idx,  // offset
										QuaretiaLib.GTModule.imageFormat.UseDefalt,	// format if not Packaged
										out sendSize);
										Map.Append("        " + indentSpace + "[");
										for(int i = 0; i < sendSize; i ++)
										{
											Map.Append(sendData[i].ToString("X2") + "h ");
										}
										Map.Append("]\r\n");
									}	break;
								}
							}
							idx ++;
						}
						else
						{
							Map.Append((memoryAddress - size_tmp).ToString("X8") + "h" + indentSpace
							+ "Image:    " + node.Text + " X=" + widithOfImage.ToString()
							+ " Y=" + highOfImage.ToString()
							+ " format=" + format.ToString() + "("  + ((byte)format).ToString("X2")
							+ "h)\r\n");
							int width_t = widithOfImage;
							if((format == QuaretiaLib.GTModule.imageFormat.Monochrome) |
							   (format == QuaretiaLib.GTModule.imageFormat.MonochromePacked))
							{
								width_t = (width_t + 7) & 0x7ffffff8;
							}
							switch(rootNode)
							{
								case QuaretiaLib.GTModule.memoryType.ImageRam:
								{
									byte[] sendData;
									int	sendSize;
									sendData =
									GT.downloadedBitImageDisplay(
									QuaretiaLib.GTModule.memory.RAM,
									memoryAddress - size_tmp,
									width_t,
									Math.Min(widithOfImage, GT.X) , Math.Min(highOfImage, GT.Y),
									format,
									out sendSize);
									Map.Append("         " + indentSpace + "[");
									for(int i = 0; i < sendSize; i ++)
									{
										Map.Append(sendData[i].ToString("X2") + "h ");
									}
									Map.Append("]\r\n");
								}	break;
								case QuaretiaLib.GTModule.memoryType.FROM2:
								{
									byte[] sendData;
									int	sendSize;
									sendData =
									GT.downloadedBitImageDisplay(
									QuaretiaLib.GTModule.memory.FROM2,
									memoryAddress -size_tmp,
									width_t,
									Math.Min(widithOfImage, GT.X), Math.Min(highOfImage, GT.Y),
									format,
									out sendSize);
									Map.Append("         " + indentSpace + "[");
									for(int i = 0; i < sendSize; i ++)
									{
										Map.Append(sendData[i].ToString("X2") + "h ");
									}
									Map.Append("]\r\n");
								}	break;
							}
						}
						size += size_tmp;
					}
					break;
					case 3:		// LGDIDOCUMENT
					{
						int size_tmp;

						size_tmp =
						getSizeOfDocument(node.Name, format);
						Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace
						+ "Document: " + node.Text + " size =" + size_tmp.ToString("X8") + "h\r\n");
						size += size_tmp;
						
						// for checking memory ranges
						usedMemList.Add(memoryAddress); // stert position
						// A zero-sized document records (start, start - 1), an empty block that
						// checkUsedMemList discards.
						usedMemList.Add(memoryAddress + size_tmp - 1); // end position
						memoryAddress += size_tmp;

						if((memoryAddress - 1) > baseAddress)
						{
							baseAddress = memoryAddress - 1;
						}
					}	break;
					case 4:		// LGDIFONT
					{
						if(rootNode == QuaretiaLib.GTModule.memoryType.FROM2)
						{	// Outline Font can be stored in FROM2 only.
							int				size_tmp;
							byte[]		sendData;
							int				sendSize;

							// for checking memory ranges
							usedMemList.Add(memoryAddress); // stert position
							size_tmp =
							getSizeOfFont(node.Name, format);
							usedMemList.Add(memoryAddress + size_tmp - 1); // end position
							Map.Append(memoryAddress.ToString("X8") + "h" + indentSpace + "Font:     " + node.Text + " size =" + size_tmp.ToString("X8") + "h\r\n");

							sendData = GT.characterTableType(
							       QuaretiaLib.GTModule.characterTable.UTF8, out sendSize);
							Map.Append("//      Character table type\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							// The address is read before memoryAddress moves past the font below,
							// so it is the font's first byte.
							sendData = GT.UserFontAddAndSize(memoryAddress,
							size_tmp, out sendSize);
							Map.Append("//      User Font Address and Size Set\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.outlineFontTypeSelect(
								QuaretiaLib.GTModule.outlineFontType.UserSuppliedFont, out sendSize);
							Map.Append("//      Outline Font Type Select\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.fontSizeSelect(
							QuaretiaLib.GTModule.fontSize.OutlineFont, out sendSize);
							Map.Append("//      Font Size Selction\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n");

							sendData = GT.outlineFontSize(0, 0, 0, 0, out sendSize);
							Map.Append("//      Outline Font Size\r\n        " + indentSpace + "{");
							for(int i = 0; i < sendSize; i ++)
							{
								Map.Append(sendData[i].ToString("X2") + "h ");
							}
							Map.Append("}\r\n\r\n");

							size += size_tmp;
							memoryAddress += size_tmp;
							baseAddress = Math.Max(baseAddress, memoryAddress - 1);
						}
						else
						{
							Map.Append("        " + node.Text + ": Outline font can be stored in FROM2 only\r\n");
						}
					}	break;
				}
				// Runs for every child, ImageIndex 0 included, so baseAddress covers any cursor
				// movement made while handling it.
				baseAddress = Math.Max(baseAddress, memoryAddress - 1);
			}
			return baseAddress;
		}

		/// <summary>
		/// Formats i with the format string digits, blanks leading zeros and puts a space before
		/// each group of three counted from the right. Example: 1234 with "D6" gives "001234", then
		/// "  1234", then "   1 234"; a string whose length is a multiple of three always gains a
		/// leading space.
		/// </summary>
		string toString(int i, string digits)
		{
			String	resultStr;
			resultStr = i.ToString(digits);
		
			char[] buf = resultStr.ToCharArray();
			int mmm;
			// The last character is never blanked, so 0 still shows one digit; a leading minus
			// sign stops the blanking at once.
			for(mmm = 0; mmm < resultStr.Length - 1; mmm ++)
			{
				if(buf[mmm] != '0')
				{
					break;
				}
				buf[mmm] = ' ';
			}
		
			string bufst = "";
			for(int k = 0; k < resultStr.Length; k ++)
			{
				if((resultStr.Length - k) % 3 == 0)
				{
					bufst = bufst + " ";
				}
				bufst = bufst + new string(buf[k], 1);
			}
			return bufst;
		}

		private void buttonMap_Click(object sender, System.EventArgs e)
		{
			buttons(false);

			compile(false);

			buttons(true);
		}

		/// <summary>
		/// Splits st at any of the given separator strings, after trimming it and collapsing runs
		/// of spaces. Each separator becomes ';' in list order, so a ';' already in st also splits.
		/// Example: " a,  b " with "," and " " becomes "a, b", then "a; b", then "a;;b", giving
		/// "a", "", "b"; a trailing separator adds no empty word.
		/// </summary>
		System.Collections.Generic.List<string> getWords(string st, System.Collections.Generic.List<string> sepalaters)
		{
			System.Collections.Generic.List<string> words = new System.Collections.Generic.List<string>();

			st = st.Trim();
			// Repeated because one Replace pass turns three spaces into two.
			while(st.IndexOf("  ") >= 0)
			{
				st = st.Replace("  ", " ");
			}

			foreach(string st2 in sepalaters)
			{
				st = st.Replace(st2, ";");
			}

			while(st.Length > 0)
			{
				if(st.IndexOf(";") == -1)
				{
					words.Add(st);
					st = "";
				}
				else
				{
					words.Add(st.Substring(0, st.IndexOf(";")));
					try
					{
						st = st.Substring(st.IndexOf(";") + 1);
					}
					catch
					{
						st = "";
					}
				}
			}
			return words;
		}
		
		/// <summary>
		/// Takes a flat list of boxed int pairs, start then inclusive end, like usedMemList, joins
		/// blocks that touch end to start and drops empty ones. It returns false when any two
		/// remaining blocks overlap or share a start. Example: 0x100-0x1FF and 0x200-0x2FF become
		/// one block 0x100-0x2FF and give true; 0x100-0x1FF with 0x180-0x27F gives false. An odd
		/// count makes the last end index go out of range.
		/// </summary>
		bool checkUsedMemList(ref System.Collections.ArrayList usedMemL)
		{
			System.Collections.ArrayList artmp = new System.Collections.ArrayList();
			
			int i, j;
			int stc, edc;
			bool loop = true;
			// Passes repeat until stable, so chains join whatever their order: 0-9, 20-29, 10-19
			// first gives 0-19 and an emptied 10-9, and the next pass absorbs 20-29 into 0-29.
			while(loop)
			{
				loop = false;
				for(i = 0; i < usedMemL.Count; i += 2)
				{
					stc = (int)usedMemL[i]; // start of check
					// edc is the first address after block i, where another block must start to be
					// joined to it.
					edc = (int)usedMemL[i + 1] + 1; // end of check
					for(j = 0; j < usedMemL.Count; j += 2)
					{
						// A block that begins right after block i ends is absorbed: i takes over
						// its end and the absorbed block collapses to end == start - 1, the form
						// of a zero-sized block, which neither absorbs nor is absorbed. The outer
						// loop repeats until no more joins happen.
						if((int)usedMemL[j] == edc && edc > stc && (int)usedMemL[j + 1] >= (int)usedMemL[j])
						{
							usedMemL[i + 1] = usedMemL[j + 1];
							usedMemL[j + 1] = (int)usedMemL[j] - 1;
							loop = true;
						}
					}
				}
			}
			// remove 0 sized block
			for(i = 0; i < usedMemL.Count; i += 2)
			{
				// Keeps blocks with end >= start; a single-byte block has end equal to start and
				// stays.
				if((int)usedMemL[i] <= (int)usedMemL[i + 1])
				{	// add to new list
					artmp.Add(usedMemL[i]);
					artmp.Add(usedMemL[i + 1]);
				}
			}
			// Through ref, the caller's variable now holds the filtered list.
			usedMemL = artmp;
			
			// check overlap
			for(i = 0; i < usedMemL.Count - 2; i += 2)
			{
				// Each pair is checked both ways: the lower-starting block must end before the
				// other begins, and equal starts always count as overlap. An empty list or a
				// single block returns true.
				for(j = i + 2; j < usedMemL.Count; j += 2)
				{
					if((int)usedMemL[i] < (int)usedMemL[j])
					{
						if((int)usedMemL[i + 1] >= (int)usedMemL[j])
						{
							return false;
						}
					}
					else if((int)usedMemL[i] == (int)usedMemL[j])
					{
						return false;
					}
					else
					{
						if((int)usedMemL[i] > (int)usedMemL[j] && (int)usedMemL[j + 1] >= (int)usedMemL[i])
						{
							return false;
						}
					}
				}
			}
			return true;	
		}
		
	}
}
