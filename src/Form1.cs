/*
 * Main window of a packing tool that arranges files in a tree under memory-area folders for a
 * display module, previews images and talks to the module over a communication port. The
 * constructor wires the controls in a fixed order. It builds the slideshow window and a lookup
 * from each image format to its radio button. It then creates the target GTModule, rebuilds the
 * tree with its five root folders, and fills the model list. Tree drag and drop moves or copies
 * nodes between folders, recognising folders by icon index. Files dropped from the shell are
 * sorted and added under the folder chosen from the current selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;

using QuaretiaLib;
using System.IO;
using QuaretiaUSBCOM;
using GTPacker.Properties;
using System.Resources;
using System.Threading;
using System.Linq;

namespace GTPacker
{
    public partial class Form1 : Form
    {
        #region Constrant variables.

        /// <summary>
        /// Quaretia display ID
        /// </summary>
        public const string QuaretiaDisplayID = "Quaretia Display";

        /// <summary>
        /// CRC-16 polynomial (reversed 0x8005).
        /// </summary>
        private const ushort CRC_POLY_16 = 0xA001;
        #endregion

        #region Working variables
        /// <summary>
        /// Firmware Version
        /// </summary>
        private uint firmVersion;

        /// <summary>
        /// Preview state: the ticket number starts at 0 and the preview text starts empty, both set
        /// in the constructor.
        /// </summary>
        private int previewTicketNumber;
        private string previewText;
        /// <summary>
        /// Static, so one port reference is shared by every Form1 instance; the constructor sets it
        /// to null, so opening another form clears it for all of them.
        /// </summary>
        private static CommunicationPort previewCom;
        /// <summary>
        /// Created empty in the constructor, so it is never null once the form exists.
        /// </summary>
        private StringBuilder Map;
        private byte[] memoryImage;
        private int memoryAddress;
        private int numberOfNodes;
        private int countNode;
        private GTModule.memoryType rootNode;
        public GTModule GT;
        /// <summary>
        /// Captured from the picture box right after InitializeComponent; later resizing of the box
        /// does not update these two values.
        /// </summary>
        private int previewW;
        private int previewH;
        /// <summary>
        /// Created once in the constructor, with its FormClosed event routed to
        /// formshow_FormClosed.
        /// </summary>
        private Slidshow formshow;
        private int slideshowPointer;
        /// <summary>
        /// Non-generic list, so elements come back as object and need a cast when read.
        /// </summary>
        private System.Collections.ArrayList usedMemList;
        private bool previewBreakRequest;
        private int touchMenuNumber;
        /// <summary>
        /// Defaults to false and crc_tab16 defaults to null, so the table holds nothing until some
        /// code fills it.
        /// </summary>
        private bool crc_tab16_init;
        private ushort[] crc_tab16;
        private int readoutDigit;
        private string readoutString;
        private memSw memorySwitchDialog;

        /// <summary>
        /// Maps each GTModule.imageFormat to its radio button and is filled in the constructor;
        /// Dictionary.Add throws on a repeated key, so each format can be registered only once.
        /// </summary>
        private Dictionary<GTModule.imageFormat, RadioButton> imageFormatDic = new Dictionary<GTModule.imageFormat, RadioButton>();
        /// <summary>
        /// default(Size) is 0 by 0.
        /// </summary>
        private Size imageSize = default(Size);
        /// <summary>
        /// Private lock object for use in lock statements.
        /// </summary>
        private object thisLock = new object();

        // Placeholder: supply the real touch parameter key.
        private byte[] touch_params_key = new byte[] { 0x00 };
        #endregion

        #region Controls
        /// <summary>
        /// Designer-managed container for components; the fields below are assigned by
        /// InitializeComponent.
        /// </summary>
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem deleteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator1;
        private StatusStrip statusStrip1;
        private TreeView treeView1;
        private Panel panel1;
        private ImageList imageList1;
        private ComboBox comboBoxModel;
        private ComboBox comboBoxPort;
        private Button buttonMap;
        private GroupBox groupBoxMemory;
        private CheckBox checkBoxGPROM;
        private CheckBox checkBoxGPRAM;
        private CheckBox checkBoxFROM2;
        private CheckBox checkBoxImageRam;
        private GroupBox groupBoxColorDepth;
        private RadioButton radioButton24b;
        private RadioButton radioButton16bf;
        private RadioButton radioButton16b;
        private RadioButton radioButton12b;
        private RadioButton radioButton6b;
        private RadioButton radioButton24pkg;
        private RadioButton radioButton12pkg;
        private RadioButton radioButton6pk;
        private RadioButton radioButton1b;
        private RadioButton radioButtonBmp;
        private PictureBox pictureBoxPreview;
        private TextBox textBoxPreview;
        private TextBox textBoxAddressGPROM;
        private TextBox textBoxAddressGPRAM;
        private TextBox textBoxAddressFROM2;
        private TextBox textBoxAddressImageRam;
        private Label label1;
        private RadioButton radioButton1Package;
        private GroupBox groupBoxAspectRatio;
        private Button buttonAspectAdj;
        private GroupBox groupBox1;
        private Label label3;
        private Label label2;
        private TextBox textBoxPitchY;
        private TextBox textBoxPitchX;
        private Label ColorNativeFormat;
        private RadioButton radioButtonFormatNative;
        private TextBox textBoxImageInfo;
        private Label label4;
        private GroupBox groupBoxExpFile;
        private RadioButton radioButtonHex;
        private RadioButton radioButtonBin;
        private CheckBox checkBoxOnModule;
        private Button buttonWriteDisplay;
        private Label label5;
        private Label label7;
        private Label label6;
        private Button buttonFile2Disp;
        private ToolStripProgressBar toolStripProgressBar1;
        private Panel panel3;
        private Splitter splitter1;
        private Splitter splitter2;
        private ToolStripMenuItem ToolToolStripMenuItem;
        private ToolStripMenuItem createTestPatternToolStripMenuItem;
        private ToolStripMenuItem slidshowByMapToolStripMenuItem;
        private System.Windows.Forms.Timer timerSlidshow;
        private ToolStripSeparator toolStripMenuItem3;
        private ToolStripMenuItem englishToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem4;
        private ToolStripMenuItem romEraseToolStripMenuItem;
        private Label labelStartAddress;
        private ToolStripMenuItem vCOMMapClearToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem5;
        private CheckBox checkBoxMacroMem;
        private ComboBox comboBoxCompensate;
        private Label labelStartAdd;
        private TextBox textBoxFolderStartAdd;
        private ToolStripSeparator toolStripMenuItem6;
        private ToolStripMenuItem copyFilesToWorkFolderToolStripMenuItem;
        private ToolStripMenuItem saveTreeToolStripMenuItem;
        private ContextMenuStrip contextMenuStrip1;
        private ToolStripMenuItem addFolderToolStripMenuItem;
        private ToolStripMenuItem addFilesToolStripMenuItem;
        private ToolStripSeparator toolStripMenuItem1;
        private ToolStripMenuItem deleteToolStripMenuItem1;
        private ToolStripSeparator toolStripMenuItem7;
        private ToolStripMenuItem addFilesToolStripMenuItem1;
        private Label label9;
        private ComboBox comboBoxBPS;
        private GroupBox groupBox2;
        private TextBox textBoxDebug;
        private Panel panel2;
        private TextBox textBoxCursorY;
        private Button buttonClearScreen;
        private TextBox textBoxCursorX;
        private Label label8;
        private Button buttonMoveCursor;
        private Button buttonOpenMapFile;
        private GroupBox groupBox3;
        private Panel panel6;
        private Button btnCmdSend;
        private Button btnCmdClear;
        private TextBoxEx txtCmd;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripStatusLabel toolStripStatusLabelDisplayStatus;
        private ToolStripSeparator toolStripMenuItem8;
        private ToolStripMenuItem touchSettingPackageDataToolStripMenuItem;
        private ToolStripMenuItem storeToolStripMenuItem;
        private ToolStripMenuItem changeMemoeySwitchToolStripMenuItem;
        private ToolStripMenuItem touchSettingPackageSelectionToolStripMenuItem;
        private ToolStripMenuItem toolStripMenuItem10;
        private ToolStripMenuItem no2ToolStripMenuItem;
        private ToolStripMenuItem no3ToolStripMenuItem;
        private ToolStripMenuItem no4ToolStripMenuItem;
        private ToolStripMenuItem no1ToolStripMenuItem;
        private ToolStripMenuItem no2ToolStripMenuItem1;
        private ToolStripMenuItem no3ToolStripMenuItem1;
        private ToolStripMenuItem no4ToolStripMenuItem1;
        private ToolStripMenuItem toolStripMenuItem9;
        private GroupBox groupBoxReadOut;
        private TextBox textBoxReadOut;
        private Button buttonReadClear;
        private System.Windows.Forms.Timer timerReadout;
        private Button buttonCheckPort;
        private Panel panel7;
        private Panel panel4;
        private Panel panel5;
        private Splitter splitter3;
        private Panel panel8;
        private Splitter splitter4;
        private Panel panel9;
        private Panel panel10;
        private ToolStripMenuItem packageToolStripMenuItem;
        private ToolStripMenuItem package1ToolStripMenuItem;
        private ToolStripMenuItem package2ToolStripMenuItem;
        private ToolStripMenuItem package3ToolStripMenuItem;
        private ToolStripMenuItem setPackage4ToolStripMenuItem;
        private Button buttonAbort;
        private TextBox textBoxResolution;
        private Label LabelImageResolution;
        private ToolStripMenuItem japaneseToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripMenuItem memorySwitchesToolStripMenuItem;
        #endregion

        /// <summary>
        /// The order matters: controls first, then the fields that read them, then GT, then the
        /// tree and the model list.
        /// </summary>
        public Form1()
        {
            // Must run first, because every control field below is null until it has run.
            InitializeComponent();

            // The slideshow starts at the first entry.
            this.slideshowPointer = 0;

            // One slideshow window is made here and reused; the handler is attached once, so it
            // fires once per close.
            this.formshow = new Slidshow();
            this.formshow.FormClosed += new FormClosedEventHandler(this.formshow_FormClosed);

            // Reads the designer size of the picture box, which exists only after
            // InitializeComponent.
            this.previewW = this.pictureBoxPreview.Width;
            this.previewH = this.pictureBoxPreview.Height;

            // To Easily find the suitable ration button for an image format.
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Monochrome, radioButton1b);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.MonochromePacked, radioButton1Package);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color6bit, radioButton6b);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color6bitPacked, radioButton6pk);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color12Bit, radioButton12b);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color12bitPacked, radioButton12pkg);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color16, radioButton16b);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color16HS, radioButton16bf);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color24, radioButton24b);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.Color24Packed, radioButton24pkg);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.BMPFileFormat, radioButtonBmp);
            imageFormatDic.Add(QuaretiaLib.GTModule.imageFormat.NativeFormat, radioButtonFormatNative);

            // GT must exist before anything reads its pitch or colour format, for example
            // showPitchAndNativeFormat.
            GT = new GTModule("GT800X480A-C903PA");  //<<<<< Create the first target module.
            // Map starts empty each time the form is constructed.
            this.Map = new StringBuilder();

            // Set up the tree control for file navigation.
            treeView1.ImageList = imageList1;
            // The ImageList must be attached before newTree so that the folder icon indexes 5 and
            // 6 resolve to images.
            newTree();   // <<<<<<<<< create the new tree.

            // Clearing first means the list holds exactly these four model names, whatever the
            // designer put there.
            comboBoxModel.Items.Clear();
            comboBoxModel.Items.Add("GT480X272C-C900");
            comboBoxModel.Items.Add("GT480X272A-C903PA");
            comboBoxModel.Items.Add("GT800X480A-C903P");
            comboBoxModel.Items.Add("GT800X480A-C903PA");
            // Index 2 selects the third entry, "GT800X480A-C903P".
            comboBoxModel.SelectedIndex = 2; // set the default 

            // The preview ticket counter starts at 0.
            this.previewTicketNumber = 0;

            previewCom = null;
            this.previewText = "";

            this.usedMemList = new System.Collections.ArrayList();
            this.usedMemList.Clear();

            // No preview break is pending when the form opens.
            this.previewBreakRequest = false;
        }

        /// <summary>
        /// Record the last used path name.
        /// </summary>
        private string saveFileName = "";

        #region String shown for state diagnostics, language translation enabled.
        /// <summary>
        /// English defaults kept in ordinary fields rather than constants, so they can be
        /// reassigned at run time.
        /// </summary>
        private string ToolCannotBeFound = "Tool not found.";
        private string macroDataFileNotFound = "Macro Data File Not Found.";
        #endregion
        /// <summary>
        /// Copies GT's horizontal and vertical pixel pitch into the two text boxes and shows its
        /// native colour format wrapped in parentheses; GT must already be set, or this throws.
        /// </summary>
        private void showPitchAndNativeFormat()
        {
            this.textBoxPitchX.Text = this.GT.pixPitchX.ToString();
            this.textBoxPitchY.Text = this.GT.pixPitchY.ToString();
            this.ColorNativeFormat.Text = "(" + this.GT.NativeColorFormat.ToString() + ")";
        }

        #region XXXXXXXXXXXXX Tree Control Functions. XXXXXXXXXXXXXX

        /// <summary>
        /// Clears the tree and creates the root folders for each memory area.
        /// </summary>
        private void newTree()
        {
            // Removes every node, including all files added so far, so calling newTree discards
            // the whole current tree.
            treeView1.Nodes.Clear();

            // Five root nodes, one per memory area plus one for macros; all of them sit at Level
            // 0, which the drop handler uses to refuse dragging them.
            TreeNode imageRamNode = new TreeNode("tnImageRAM");
            TreeNode from2Node = new TreeNode("tnFROM2");
            TreeNode gpramNode = new TreeNode("tnGPRAM");
            TreeNode gpfromNode = new TreeNode("tnGPFROM");
            TreeNode macroNode = new TreeNode("tnMACRO");

            // Name is the key used by TreeNodeCollection string lookups such as Nodes["tnGPRAM"]
            // and Find, so these keys must stay as they are.
            imageRamNode.Name = "tnImageRAM";
            from2Node.Name = "tnFROM2";
            gpramNode.Name = "tnGPRAM";
            gpfromNode.Name = "tnGPFROM";
            macroNode.Name = "tnMACRO";

            // Text is only the label shown to the user; the Name keys above stay fixed.
            imageRamNode.Text = "Image RAM";
            from2Node.Text = "FROM2";
            gpramNode.Text = "GPRAM";
            gpfromNode.Text = "GPFROM";
            macroNode.Text = "MACRO";

            // Each root gets its own Folder object built with 0, so the roots share no tag
            // instance.
            imageRamNode.Tag = new Folder(0);
            from2Node.Tag = new Folder(0);
            gpramNode.Tag = new Folder(0);
            gpfromNode.Tag = new Folder(0);
            macroNode.Tag = new Folder(0);

            // Adding in this order fixes the displayed order: Image RAM, FROM2, GPRAM, GPFROM,
            // MACRO.
            treeView1.Nodes.Add(imageRamNode);
            treeView1.Nodes.Add(from2Node);
            treeView1.Nodes.Add(gpramNode);
            treeView1.Nodes.Add(gpfromNode);
            treeView1.Nodes.Add(macroNode);

            // Memory folders use icon 5, the macro folder icon 6.
            imageRamNode.ImageIndex = 5;
            from2Node.ImageIndex = 5;
            gpramNode.ImageIndex = 5;
            gpfromNode.ImageIndex = 5;
            macroNode.ImageIndex = 6;
        }

        #region Function to move nodes.
        // Determine whether one node is a parent
        // or ancestor of a second node.
        private static bool IsChildNode(TreeNode parentNode,
             TreeNode childNode)
        {
            // Walks up from childNode one parent at a time. Example: for A > B > C, IsChildNode(A,
            // C) sees C.Parent = B, which is not A, and recurses with B; B.Parent = A gives true.
            // Reaching a root (Parent null) gives false. A node is not its own ancestor, so
            // IsChildNode(X, X) is false and the caller checks equality separately.
            if (childNode.Parent == parentNode) return true;

            // If the parent node is not null or equal to the first node,
            // call the IsChildNode method recursively using the parent of
            // the second node.
            return (childNode.Parent == null) ?
                false : IsChildNode(parentNode, childNode.Parent);
        }
        #endregion

        /// <summary>
        /// Handles two kinds of drop: a tree node dragged within the tree, and files dragged in
        /// from the shell. Every path ends by setting the effect to None.
        /// </summary>
        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            // Tree-node branch. Level 0 nodes, the root folders, are refused. The target is the
            // node under the pointer; nothing happens over empty space, over the dragged node
            // itself, or over one of its descendants. Dropping into a descendant would place a
            // node inside its own subtree. The dragged node is cloned with its subtree.
            if (e.Data.GetDataPresent(typeof(TreeNode)))
            {
                // Get the tree view:
                TreeView tree = (TreeView)sender;

                // Get the node to drop: (has been dragged)
                TreeNode nodeToDrop = (TreeNode)e.Data.GetData(typeof(TreeNode));

                // Avoid folder objects being dragged.
                if (nodeToDrop.Level > 0)
                {
                    // Obtain file object (location, nomenclature): (has been dropped)
                    TreeNode dropNode = tree.GetNodeAt(tree.PointToClient(new
                    Point(e.X, e.Y)));

                    // Icon indexes 1, 5 and 6 mark folders. Dropping on a folder appends the clone
                    // as its last child. Dropping on any other node inserts the clone into that
                    // node's parent at the node's index, placing it just above. The original is
                    // removed only when the effect includes Move; otherwise both copies stay.
                    if (dropNode != null)
                    {
                        // Avoid cloning into the very same location:
                        if (dropNode != nodeToDrop)
                        {
                            // Avoid cloning into child nodes as not allowed:
                            if (!IsChildNode(nodeToDrop, dropNode))
                            {                                
                                // Cloning process:
                                TreeNode newNode = (TreeNode)nodeToDrop.Clone();
                                // Option allowed: drop on a folder node:
                                if (dropNode.ImageIndex == 1 || dropNode.ImageIndex == 5 || dropNode.ImageIndex == 6)
                                {
                                    // Create a new node and snap into it: (keep location as it is)
                                    dropNode.Nodes.Add(newNode);
                                }
                                // Option allowed: drop anywhere but folder node: 
                                else
                                {
                                    // Force the new node to be saved on top of the old node:
                                    dropNode.Parent.Nodes.Insert(dropNode.Index, newNode);
                                }
                            
                                // Dropping the receiving node to expand and get ready 
                                // for receiving roll-in of the new node:
                                dropNode.Expand();

                                // Select the new node.
                                tree.SelectedNode = newNode;

                                // Option allowed: removing nodes:
                                if ((e.Effect & DragDropEffects.Move) == DragDropEffects.Move)
                                    nodeToDrop.Remove();
                            }
                        }
                    }
                }
                else
                {
                    // To avoid dragging folder node:
                    e.Effect = DragDropEffects.None;
                }

            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // Shows a wait cursor while the dropped files are turned into nodes.
                Cursor.Current = Cursors.WaitCursor;
                // FileDrop data is an array of full paths of the dropped items.
                string[] document = (string[])e.Data.GetData(DataFormats.FileDrop);
                // Sorting with the default string comparer adds the files in alphabetical path
                // order rather than the order the shell supplied.
                Array.Sort(document);
                TreeView tree = (TreeView)sender;
                // The target folder comes from the current selection through dropFolder, not from
                // the point where the files were released.
                TreeNode node = dropFolder(tree.SelectedNode);
                addNode(node, document);
                
                // Restores the normal cursor once addNode returns.
                Cursor.Current = Cursors.Default;
            }

            // Stop implicit obfuscated drag-n-drop (ctrl-n-drag):
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Accepts only shell file drops, offering Move; any other data, tree nodes included, gets
        /// None on entry.
        /// </summary>
        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                {
                    // Don't - forget to say what you want from drag-n-drop.
                    e.Effect = DragDropEffects.Move;
                    // Returns early so the None assignment below is skipped for file drops.
                    return;
                }
            }

            // Stop implicit obfuscated drag-n-drop (ctrl-n-drag):
            e.Effect = DragDropEffects.None;
        }
        #endregion
    }
}
