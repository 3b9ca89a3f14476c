namespace GTPacker
{
    partial class Form1
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveTreeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.copyFilesToWorkFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFilesToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createTestPatternToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.slidshowByMapToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.memorySwitchesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.touchSettingPackageDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.storeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem10 = new System.Windows.Forms.ToolStripMenuItem();
            this.no2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.no3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.no4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.changeMemoeySwitchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.packageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.package1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.package2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.package3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.setPackage4ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.touchSettingPackageSelectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripMenuItem();
            this.no1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.no2ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.no3ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.no4ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.romEraseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.vCOMMapClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.englishToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.japaneseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabelDisplayStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.panel1 = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.addFolderToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.addFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.deleteToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.panel4 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.label6 = new System.Windows.Forms.Label();
            this.comboBoxModel = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.comboBoxPort = new System.Windows.Forms.ComboBox();
            this.buttonCheckPort = new System.Windows.Forms.Button();
            this.comboBoxBPS = new System.Windows.Forms.ComboBox();
            this.label9 = new System.Windows.Forms.Label();
            this.groupBoxMemory = new System.Windows.Forms.GroupBox();
            this.labelStartAddress = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.checkBoxImageRam = new System.Windows.Forms.CheckBox();
            this.textBoxAddressImageRam = new System.Windows.Forms.TextBox();
            this.checkBoxFROM2 = new System.Windows.Forms.CheckBox();
            this.textBoxAddressFROM2 = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.checkBoxGPRAM = new System.Windows.Forms.CheckBox();
            this.textBoxAddressGPRAM = new System.Windows.Forms.TextBox();
            this.checkBoxGPROM = new System.Windows.Forms.CheckBox();
            this.textBoxAddressGPROM = new System.Windows.Forms.TextBox();
            this.checkBoxMacroMem = new System.Windows.Forms.CheckBox();
            this.groupBoxExpFile = new System.Windows.Forms.GroupBox();
            this.radioButtonBin = new System.Windows.Forms.RadioButton();
            this.radioButtonHex = new System.Windows.Forms.RadioButton();
            this.buttonMap = new System.Windows.Forms.Button();
            this.buttonWriteDisplay = new System.Windows.Forms.Button();
            this.buttonFile2Disp = new System.Windows.Forms.Button();
            this.panel8 = new System.Windows.Forms.Panel();
            this.groupBoxColorDepth = new System.Windows.Forms.GroupBox();
            this.radioButton1b = new System.Windows.Forms.RadioButton();
            this.radioButton6b = new System.Windows.Forms.RadioButton();
            this.radioButton12b = new System.Windows.Forms.RadioButton();
            this.radioButton16b = new System.Windows.Forms.RadioButton();
            this.radioButton16bf = new System.Windows.Forms.RadioButton();
            this.radioButton24b = new System.Windows.Forms.RadioButton();
            this.radioButtonBmp = new System.Windows.Forms.RadioButton();
            this.radioButton1Package = new System.Windows.Forms.RadioButton();
            this.radioButton6pk = new System.Windows.Forms.RadioButton();
            this.radioButton12pkg = new System.Windows.Forms.RadioButton();
            this.radioButton24pkg = new System.Windows.Forms.RadioButton();
            this.radioButtonFormatNative = new System.Windows.Forms.RadioButton();
            this.labelStartAdd = new System.Windows.Forms.Label();
            this.textBoxFolderStartAdd = new System.Windows.Forms.TextBox();
            this.LabelImageResolution = new System.Windows.Forms.Label();
            this.textBoxResolution = new System.Windows.Forms.TextBox();
            this.groupBoxAspectRatio = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxPitchX = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxPitchY = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.comboBoxCompensate = new System.Windows.Forms.ComboBox();
            this.buttonAspectAdj = new System.Windows.Forms.Button();
            this.ColorNativeFormat = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.textBoxPreview = new System.Windows.Forms.TextBox();
            this.pictureBoxPreview = new System.Windows.Forms.PictureBox();
            this.textBoxImageInfo = new System.Windows.Forms.TextBox();
            this.checkBoxOnModule = new System.Windows.Forms.CheckBox();
            this.buttonAbort = new System.Windows.Forms.Button();
            this.splitter2 = new System.Windows.Forms.Splitter();
            this.panel5 = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxDebug = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.buttonMoveCursor = new System.Windows.Forms.Button();
            this.label8 = new System.Windows.Forms.Label();
            this.textBoxCursorX = new System.Windows.Forms.TextBox();
            this.textBoxCursorY = new System.Windows.Forms.TextBox();
            this.buttonClearScreen = new System.Windows.Forms.Button();
            this.buttonOpenMapFile = new System.Windows.Forms.Button();
            this.splitter3 = new System.Windows.Forms.Splitter();
            this.panel9 = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.txtCmd = new GTPacker.TextBoxEx();
            this.panel6 = new System.Windows.Forms.Panel();
            this.btnCmdSend = new System.Windows.Forms.Button();
            this.btnCmdClear = new System.Windows.Forms.Button();
            this.splitter4 = new System.Windows.Forms.Splitter();
            this.groupBoxReadOut = new System.Windows.Forms.GroupBox();
            this.textBoxReadOut = new System.Windows.Forms.TextBox();
            this.panel10 = new System.Windows.Forms.Panel();
            this.buttonReadClear = new System.Windows.Forms.Button();
            this.timerReadout = new System.Windows.Forms.Timer(this.components);
            this.timerSlidshow = new System.Windows.Forms.Timer(this.components);
            this.menuStrip1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel7.SuspendLayout();
            this.groupBoxMemory.SuspendLayout();
            this.groupBoxExpFile.SuspendLayout();
            this.panel8.SuspendLayout();
            this.groupBoxColorDepth.SuspendLayout();
            this.groupBoxAspectRatio.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).BeginInit();
            this.panel5.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel9.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.panel6.SuspendLayout();
            this.groupBoxReadOut.SuspendLayout();
            this.panel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.ToolToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1248, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.saveTreeToolStripMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripMenuItem6,
            this.copyFilesToWorkFolderToolStripMenuItem,
            this.closeToolStripMenuItem,
            this.toolStripSeparator1,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.newToolStripMenuItem.Text = "New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.openToolStripMenuItem.Text = "Open Tree";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // saveTreeToolStripMenuItem
            // 
            this.saveTreeToolStripMenuItem.Name = "saveTreeToolStripMenuItem";
            this.saveTreeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveTreeToolStripMenuItem.Text = "&Save Tree";
            this.saveTreeToolStripMenuItem.Click += new System.EventHandler(this.saveTreeToolStripMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.saveToolStripMenuItem.Text = "Save Tree &as";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(177, 6);
            // 
            // copyFilesToWorkFolderToolStripMenuItem
            // 
            this.copyFilesToWorkFolderToolStripMenuItem.Name = "copyFilesToWorkFolderToolStripMenuItem";
            this.copyFilesToWorkFolderToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.copyFilesToWorkFolderToolStripMenuItem.Text = "Collect files";
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.closeToolStripMenuItem.Text = "Close";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(177, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.exitToolStripMenuItem.Text = "E&xit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFilesToolStripMenuItem1,
            this.toolStripMenuItem7,
            this.deleteToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "&Edit";
            // 
            // addFilesToolStripMenuItem1
            // 
            this.addFilesToolStripMenuItem1.Name = "addFilesToolStripMenuItem1";
            this.addFilesToolStripMenuItem1.Size = new System.Drawing.Size(150, 22);
            this.addFilesToolStripMenuItem1.Text = "Add File(s)";
            this.addFilesToolStripMenuItem1.Click += new System.EventHandler(this.addFilesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(147, 6);
            // 
            // deleteToolStripMenuItem
            // 
            this.deleteToolStripMenuItem.Name = "deleteToolStripMenuItem";
            this.deleteToolStripMenuItem.Size = new System.Drawing.Size(150, 22);
            this.deleteToolStripMenuItem.Text = "Delete";
            this.deleteToolStripMenuItem.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // ToolToolStripMenuItem
            // 
            this.ToolToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.createTestPatternToolStripMenuItem,
            this.slidshowByMapToolStripMenuItem,
            this.memorySwitchesToolStripMenuItem,
            this.toolStripMenuItem8,
            this.touchSettingPackageDataToolStripMenuItem,
            this.touchSettingPackageSelectionToolStripMenuItem,
            this.toolStripMenuItem4,
            this.romEraseToolStripMenuItem,
            this.vCOMMapClearToolStripMenuItem,
            this.toolStripMenuItem5,
            this.toolStripMenuItem3,
            this.englishToolStripMenuItem,
            this.toolStripSeparator2,
            this.japaneseToolStripMenuItem});
            this.ToolToolStripMenuItem.Name = "ToolToolStripMenuItem";
            this.ToolToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
            this.ToolToolStripMenuItem.Text = "Tool";
            // 
            // createTestPatternToolStripMenuItem
            // 
            this.createTestPatternToolStripMenuItem.Name = "createTestPatternToolStripMenuItem";
            this.createTestPatternToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.createTestPatternToolStripMenuItem.Text = "Create Test Images";
            // 
            // slidshowByMapToolStripMenuItem
            // 
            this.slidshowByMapToolStripMenuItem.Name = "slidshowByMapToolStripMenuItem";
            this.slidshowByMapToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.slidshowByMapToolStripMenuItem.Text = "Slideshow by Map File";
            this.slidshowByMapToolStripMenuItem.Click += new System.EventHandler(this.slidshowByMapToolStripMenuItem_Click);
            // 
            // memorySwitchesToolStripMenuItem
            // 
            this.memorySwitchesToolStripMenuItem.Name = "memorySwitchesToolStripMenuItem";
            this.memorySwitchesToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.memorySwitchesToolStripMenuItem.Text = "Memory Switches";
            this.memorySwitchesToolStripMenuItem.Click += new System.EventHandler(this.memorySwitchesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(237, 6);
            // 
            // touchSettingPackageDataToolStripMenuItem
            // 
            this.touchSettingPackageDataToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.storeToolStripMenuItem,
            this.changeMemoeySwitchToolStripMenuItem});
            this.touchSettingPackageDataToolStripMenuItem.Name = "touchSettingPackageDataToolStripMenuItem";
            this.touchSettingPackageDataToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.touchSettingPackageDataToolStripMenuItem.Text = "Touch Setting Package Data";
            // 
            // storeToolStripMenuItem
            // 
            this.storeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem10,
            this.no2ToolStripMenuItem,
            this.no3ToolStripMenuItem,
            this.no4ToolStripMenuItem});
            this.storeToolStripMenuItem.Name = "storeToolStripMenuItem";
            this.storeToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.storeToolStripMenuItem.Text = "Store";
            // 
            // toolStripMenuItem10
            // 
            this.toolStripMenuItem10.Name = "toolStripMenuItem10";
            this.toolStripMenuItem10.Size = new System.Drawing.Size(80, 22);
            this.toolStripMenuItem10.Text = "1";
            // 
            // no2ToolStripMenuItem
            // 
            this.no2ToolStripMenuItem.Name = "no2ToolStripMenuItem";
            this.no2ToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
            this.no2ToolStripMenuItem.Text = "2";
            // 
            // no3ToolStripMenuItem
            // 
            this.no3ToolStripMenuItem.Name = "no3ToolStripMenuItem";
            this.no3ToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
            this.no3ToolStripMenuItem.Text = "3";
            // 
            // no4ToolStripMenuItem
            // 
            this.no4ToolStripMenuItem.Name = "no4ToolStripMenuItem";
            this.no4ToolStripMenuItem.Size = new System.Drawing.Size(80, 22);
            this.no4ToolStripMenuItem.Text = "4";
            // 
            // changeMemoeySwitchToolStripMenuItem
            // 
            this.changeMemoeySwitchToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.packageToolStripMenuItem,
            this.package1ToolStripMenuItem,
            this.package2ToolStripMenuItem,
            this.package3ToolStripMenuItem,
            this.setPackage4ToolStripMenuItem});
            this.changeMemoeySwitchToolStripMenuItem.Name = "changeMemoeySwitchToolStripMenuItem";
            this.changeMemoeySwitchToolStripMenuItem.Size = new System.Drawing.Size(200, 22);
            this.changeMemoeySwitchToolStripMenuItem.Text = "Change Memory Switch";
            // 
            // packageToolStripMenuItem
            // 
            this.packageToolStripMenuItem.Name = "packageToolStripMenuItem";
            this.packageToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.packageToolStripMenuItem.Text = "Set Factory Default";
            this.packageToolStripMenuItem.Click += new System.EventHandler(this.packageToolStripMenuItem_Click);
            // 
            // package1ToolStripMenuItem
            // 
            this.package1ToolStripMenuItem.Name = "package1ToolStripMenuItem";
            this.package1ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.package1ToolStripMenuItem.Text = "Set Package1";
            this.package1ToolStripMenuItem.Click += new System.EventHandler(this.package1ToolStripMenuItem_Click);
            // 
            // package2ToolStripMenuItem
            // 
            this.package2ToolStripMenuItem.Name = "package2ToolStripMenuItem";
            this.package2ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.package2ToolStripMenuItem.Text = "Set Package2";
            this.package2ToolStripMenuItem.Click += new System.EventHandler(this.package2ToolStripMenuItem_Click);
            // 
            // package3ToolStripMenuItem
            // 
            this.package3ToolStripMenuItem.Name = "package3ToolStripMenuItem";
            this.package3ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.package3ToolStripMenuItem.Text = "Set Package3";
            this.package3ToolStripMenuItem.Click += new System.EventHandler(this.package3ToolStripMenuItem_Click);
            // 
            // setPackage4ToolStripMenuItem
            // 
            this.setPackage4ToolStripMenuItem.Name = "setPackage4ToolStripMenuItem";
            this.setPackage4ToolStripMenuItem.Size = new System.Drawing.Size(180, 22);
            this.setPackage4ToolStripMenuItem.Text = "Set Package4";
            this.setPackage4ToolStripMenuItem.Click += new System.EventHandler(this.setPackage4ToolStripMenuItem_Click);
            // 
            // touchSettingPackageSelectionToolStripMenuItem
            // 
            this.touchSettingPackageSelectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItem9,
            this.no1ToolStripMenuItem,
            this.no2ToolStripMenuItem1,
            this.no3ToolStripMenuItem1,
            this.no4ToolStripMenuItem1});
            this.touchSettingPackageSelectionToolStripMenuItem.Name = "touchSettingPackageSelectionToolStripMenuItem";
            this.touchSettingPackageSelectionToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.touchSettingPackageSelectionToolStripMenuItem.Text = "Select A Package";
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(160, 22);
            this.toolStripMenuItem9.Text = "Factory Default";
            this.toolStripMenuItem9.Click += new System.EventHandler(this.TouchPackage_0);
            // 
            // no1ToolStripMenuItem
            // 
            this.no1ToolStripMenuItem.Name = "no1ToolStripMenuItem";
            this.no1ToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.no1ToolStripMenuItem.Text = "Package 1";
            this.no1ToolStripMenuItem.Click += new System.EventHandler(this.TouchPackage_1);
            // 
            // no2ToolStripMenuItem1
            // 
            this.no2ToolStripMenuItem1.Name = "no2ToolStripMenuItem1";
            this.no2ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.no2ToolStripMenuItem1.Text = "Package 2";
            this.no2ToolStripMenuItem1.Click += new System.EventHandler(this.TouchPackage_2);
            // 
            // no3ToolStripMenuItem1
            // 
            this.no3ToolStripMenuItem1.Name = "no3ToolStripMenuItem1";
            this.no3ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.no3ToolStripMenuItem1.Text = "Package 3";
            this.no3ToolStripMenuItem1.Click += new System.EventHandler(this.TouchPackage_3);
            // 
            // no4ToolStripMenuItem1
            // 
            this.no4ToolStripMenuItem1.Name = "no4ToolStripMenuItem1";
            this.no4ToolStripMenuItem1.Size = new System.Drawing.Size(160, 22);
            this.no4ToolStripMenuItem1.Text = "Package 4";
            this.no4ToolStripMenuItem1.Click += new System.EventHandler(this.TouchPackage_4);
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(237, 6);
            // 
            // romEraseToolStripMenuItem
            // 
            this.romEraseToolStripMenuItem.Name = "romEraseToolStripMenuItem";
            this.romEraseToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.romEraseToolStripMenuItem.Text = "Rom Erase";
            // 
            // vCOMMapClearToolStripMenuItem
            // 
            this.vCOMMapClearToolStripMenuItem.Name = "vCOMMapClearToolStripMenuItem";
            this.vCOMMapClearToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.vCOMMapClearToolStripMenuItem.Text = "Reset VCOM USB Mapping";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(240, 22);
            this.toolStripMenuItem5.Text = "Change Touch Threshold";
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(237, 6);
            // 
            // englishToolStripMenuItem
            // 
            this.englishToolStripMenuItem.CheckOnClick = true;
            this.englishToolStripMenuItem.Name = "englishToolStripMenuItem";
            this.englishToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.englishToolStripMenuItem.Text = "English";
            this.englishToolStripMenuItem.CheckedChanged += new System.EventHandler(this.englishToolStripMenuItem_CheckedChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(237, 6);
            // 
            // japaneseToolStripMenuItem
            // 
            this.japaneseToolStripMenuItem.CheckOnClick = true;
            this.japaneseToolStripMenuItem.Name = "japaneseToolStripMenuItem";
            this.japaneseToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
            this.japaneseToolStripMenuItem.Text = "Japanese 日本語";
            this.japaneseToolStripMenuItem.CheckedChanged += new System.EventHandler(this.japaneseToolStripMenuItem_CheckedChanged);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "&Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.aboutToolStripMenuItem.Text = "About GT Packer";
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabelDisplayStatus,
            this.toolStripProgressBar1});
            this.statusStrip1.Location = new System.Drawing.Point(0, 718);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(1248, 22);
            this.statusStrip1.TabIndex = 4;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel1.Text = "Ready";
            // 
            // toolStripStatusLabelDisplayStatus
            // 
            this.toolStripStatusLabelDisplayStatus.Name = "toolStripStatusLabelDisplayStatus";
            this.toolStripStatusLabelDisplayStatus.Size = new System.Drawing.Size(992, 17);
            this.toolStripStatusLabelDisplayStatus.Spring = true;
            this.toolStripStatusLabelDisplayStatus.Text = "";
            this.toolStripStatusLabelDisplayStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(200, 16);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.treeView1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel1.Location = new System.Drawing.Point(0, 24);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(3);
            this.panel1.Size = new System.Drawing.Size(200, 694);
            this.panel1.TabIndex = 1;
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.ContextMenuStrip = this.contextMenuStrip1;
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.HideSelection = false;
            this.treeView1.ImageIndex = 0;
            this.treeView1.ImageList = this.imageList1;
            this.treeView1.Location = new System.Drawing.Point(3, 3);
            this.treeView1.Name = "treeView1";
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.Size = new System.Drawing.Size(194, 688);
            this.treeView1.TabIndex = 0;
            this.treeView1.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeView1_ItemDrag);
            // Mono raises Click before the clicked node is selected; on MouseUp it is.
            this.treeView1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.treeView1_Click_1);
            this.treeView1.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.DragEnter += new System.Windows.Forms.DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.DragOver += new System.Windows.Forms.DragEventHandler(this.treeView1_DragOver);
            this.treeView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseMove);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.addFolderToolStripMenuItem,
            this.addFilesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.deleteToolStripMenuItem1});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(140, 76);
            // 
            // addFolderToolStripMenuItem
            // 
            this.addFolderToolStripMenuItem.Name = "addFolderToolStripMenuItem";
            this.addFolderToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.addFolderToolStripMenuItem.Text = "Add Folder";
            this.addFolderToolStripMenuItem.Click += new System.EventHandler(this.addFolderToolStripMenuItem_Click);
            // 
            // addFilesToolStripMenuItem
            // 
            this.addFilesToolStripMenuItem.Name = "addFilesToolStripMenuItem";
            this.addFilesToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
            this.addFilesToolStripMenuItem.Text = "Add File(s)";
            this.addFilesToolStripMenuItem.Click += new System.EventHandler(this.addFilesToolStripMenuItem_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(136, 6);
            // 
            // deleteToolStripMenuItem1
            // 
            this.deleteToolStripMenuItem1.Name = "deleteToolStripMenuItem1";
            this.deleteToolStripMenuItem1.Size = new System.Drawing.Size(139, 22);
            this.deleteToolStripMenuItem1.Text = "Delete";
            this.deleteToolStripMenuItem1.Click += new System.EventHandler(this.deleteToolStripMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // Placeholder images: ImageIndex 0-8 mark the node kinds.
            for (int i = 0; i < 9; i++)
            {
                this.imageList1.Images.Add(new System.Drawing.Bitmap(16, 16));
            }
            // 
            // splitter1
            // 
            this.splitter1.Location = new System.Drawing.Point(200, 24);
            this.splitter1.Name = "splitter1";
            this.splitter1.Size = new System.Drawing.Size(3, 694);
            this.splitter1.TabIndex = 2;
            this.splitter1.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.panel3);
            this.panel4.Controls.Add(this.splitter2);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel4.Location = new System.Drawing.Point(203, 24);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(1045, 694);
            this.panel4.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.groupBox1);
            this.panel3.Controls.Add(this.panel8);
            this.panel3.Controls.Add(this.panel7);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(0, 0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1045, 381);
            this.panel3.TabIndex = 0;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.label6);
            this.panel7.Controls.Add(this.comboBoxModel);
            this.panel7.Controls.Add(this.label7);
            this.panel7.Controls.Add(this.comboBoxPort);
            this.panel7.Controls.Add(this.buttonCheckPort);
            this.panel7.Controls.Add(this.comboBoxBPS);
            this.panel7.Controls.Add(this.label9);
            this.panel7.Controls.Add(this.groupBoxMemory);
            this.panel7.Controls.Add(this.groupBoxExpFile);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel7.Location = new System.Drawing.Point(0, 0);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(335, 381);
            this.panel7.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(6, 10);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(36, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Model";
            // 
            // comboBoxModel
            // 
            this.comboBoxModel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxModel.FormattingEnabled = true;
            this.comboBoxModel.Location = new System.Drawing.Point(56, 6);
            this.comboBoxModel.Name = "comboBoxModel";
            this.comboBoxModel.Size = new System.Drawing.Size(190, 21);
            this.comboBoxModel.TabIndex = 1;
            this.comboBoxModel.SelectedIndexChanged += new System.EventHandler(this.comboBoxModel_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(6, 38);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(26, 13);
            this.label7.TabIndex = 2;
            this.label7.Text = "Port";
            // 
            // comboBoxPort
            // 
            this.comboBoxPort.FormattingEnabled = true;
            this.comboBoxPort.Location = new System.Drawing.Point(56, 34);
            this.comboBoxPort.Name = "comboBoxPort";
            this.comboBoxPort.Size = new System.Drawing.Size(96, 21);
            this.comboBoxPort.TabIndex = 3;
            this.comboBoxPort.DropDown += new System.EventHandler(this.comboBoxPort_DropDown);
            this.comboBoxPort.SelectedIndexChanged += new System.EventHandler(this.OnComboBoxSelectChanged);
            // 
            // buttonCheckPort
            // 
            this.buttonCheckPort.Enabled = false;
            this.buttonCheckPort.Location = new System.Drawing.Point(156, 31);
            this.buttonCheckPort.Name = "buttonCheckPort";
            this.buttonCheckPort.Size = new System.Drawing.Size(28, 26);
            this.buttonCheckPort.TabIndex = 4;
            this.buttonCheckPort.Text = "?";
            this.buttonCheckPort.UseVisualStyleBackColor = true;
            this.buttonCheckPort.Click += new System.EventHandler(this.buttonCheckPort_Click);
            // 
            // comboBoxBPS
            // 
            this.comboBoxBPS.FormattingEnabled = true;
            this.comboBoxBPS.Items.AddRange(new object[] {
            "9600",
            "19200",
            "38400",
            "57600",
            "115200"});
            this.comboBoxBPS.Location = new System.Drawing.Point(192, 34);
            this.comboBoxBPS.Name = "comboBoxBPS";
            this.comboBoxBPS.Size = new System.Drawing.Size(80, 21);
            this.comboBoxBPS.TabIndex = 5;
            this.comboBoxBPS.Text = "38400";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(276, 38);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 13);
            this.label9.TabIndex = 6;
            this.label9.Text = "bps";
            // 
            // groupBoxMemory
            // 
            this.groupBoxMemory.Controls.Add(this.labelStartAddress);
            this.groupBoxMemory.Controls.Add(this.label1);
            this.groupBoxMemory.Controls.Add(this.checkBoxImageRam);
            this.groupBoxMemory.Controls.Add(this.textBoxAddressImageRam);
            this.groupBoxMemory.Controls.Add(this.checkBoxFROM2);
            this.groupBoxMemory.Controls.Add(this.textBoxAddressFROM2);
            this.groupBoxMemory.Controls.Add(this.label5);
            this.groupBoxMemory.Controls.Add(this.checkBoxGPRAM);
            this.groupBoxMemory.Controls.Add(this.textBoxAddressGPRAM);
            this.groupBoxMemory.Controls.Add(this.checkBoxGPROM);
            this.groupBoxMemory.Controls.Add(this.textBoxAddressGPROM);
            this.groupBoxMemory.Controls.Add(this.checkBoxMacroMem);
            this.groupBoxMemory.Location = new System.Drawing.Point(3, 64);
            this.groupBoxMemory.Name = "groupBoxMemory";
            this.groupBoxMemory.Size = new System.Drawing.Size(329, 176);
            this.groupBoxMemory.TabIndex = 7;
            this.groupBoxMemory.TabStop = false;
            this.groupBoxMemory.Text = "Memory Selection";
            // 
            // labelStartAddress
            // 
            this.labelStartAddress.AutoSize = true;
            this.labelStartAddress.Location = new System.Drawing.Point(108, 20);
            this.labelStartAddress.Name = "labelStartAddress";
            this.labelStartAddress.Size = new System.Drawing.Size(70, 13);
            this.labelStartAddress.TabIndex = 0;
            this.labelStartAddress.Text = "Start Address";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(214, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(90, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "(1000h / 0x1000)";
            // 
            // checkBoxImageRam
            // 
            this.checkBoxImageRam.AutoSize = true;
            this.checkBoxImageRam.Location = new System.Drawing.Point(10, 42);
            this.checkBoxImageRam.Name = "checkBoxImageRam";
            this.checkBoxImageRam.Size = new System.Drawing.Size(78, 17);
            this.checkBoxImageRam.TabIndex = 2;
            this.checkBoxImageRam.Text = "ImageRAM";
            this.checkBoxImageRam.UseVisualStyleBackColor = true;
            // 
            // textBoxAddressImageRam
            // 
            this.textBoxAddressImageRam.Location = new System.Drawing.Point(108, 40);
            this.textBoxAddressImageRam.Name = "textBoxAddressImageRam";
            this.textBoxAddressImageRam.Size = new System.Drawing.Size(82, 20);
            this.textBoxAddressImageRam.TabIndex = 3;
            // 
            // checkBoxFROM2
            // 
            this.checkBoxFROM2.AutoSize = true;
            this.checkBoxFROM2.Location = new System.Drawing.Point(10, 68);
            this.checkBoxFROM2.Name = "checkBoxFROM2";
            this.checkBoxFROM2.Size = new System.Drawing.Size(62, 17);
            this.checkBoxFROM2.TabIndex = 4;
            this.checkBoxFROM2.Text = "FROM2";
            this.checkBoxFROM2.UseVisualStyleBackColor = true;
            // 
            // textBoxAddressFROM2
            // 
            this.textBoxAddressFROM2.Location = new System.Drawing.Point(108, 66);
            this.textBoxAddressFROM2.Name = "textBoxAddressFROM2";
            this.textBoxAddressFROM2.Size = new System.Drawing.Size(82, 20);
            this.textBoxAddressFROM2.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(196, 69);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(104, 13);
            this.label5.TabIndex = 6;
            this.label5.Text = "Top2Mega of FROM2";
            // 
            // checkBoxGPRAM
            // 
            this.checkBoxGPRAM.AutoSize = true;
            this.checkBoxGPRAM.Location = new System.Drawing.Point(10, 94);
            this.checkBoxGPRAM.Name = "checkBoxGPRAM";
            this.checkBoxGPRAM.Size = new System.Drawing.Size(64, 17);
            this.checkBoxGPRAM.TabIndex = 7;
            this.checkBoxGPRAM.Text = "GPRAM";
            this.checkBoxGPRAM.UseVisualStyleBackColor = true;
            // 
            // textBoxAddressGPRAM
            // 
            this.textBoxAddressGPRAM.Location = new System.Drawing.Point(108, 92);
            this.textBoxAddressGPRAM.Name = "textBoxAddressGPRAM";
            this.textBoxAddressGPRAM.Size = new System.Drawing.Size(82, 20);
            this.textBoxAddressGPRAM.TabIndex = 8;
            // 
            // checkBoxGPROM
            // 
            this.checkBoxGPROM.AutoSize = true;
            this.checkBoxGPROM.Location = new System.Drawing.Point(10, 120);
            this.checkBoxGPROM.Name = "checkBoxGPROM";
            this.checkBoxGPROM.Size = new System.Drawing.Size(65, 17);
            this.checkBoxGPROM.TabIndex = 9;
            this.checkBoxGPROM.Text = "GPROM";
            this.checkBoxGPROM.UseVisualStyleBackColor = true;
            // 
            // textBoxAddressGPROM
            // 
            this.textBoxAddressGPROM.Location = new System.Drawing.Point(108, 118);
            this.textBoxAddressGPROM.Name = "textBoxAddressGPROM";
            this.textBoxAddressGPROM.Size = new System.Drawing.Size(82, 20);
            this.textBoxAddressGPROM.TabIndex = 10;
            // 
            // checkBoxMacroMem
            // 
            this.checkBoxMacroMem.AutoSize = true;
            this.checkBoxMacroMem.Location = new System.Drawing.Point(10, 146);
            this.checkBoxMacroMem.Name = "checkBoxMacroMem";
            this.checkBoxMacroMem.Size = new System.Drawing.Size(62, 17);
            this.checkBoxMacroMem.TabIndex = 11;
            this.checkBoxMacroMem.Text = "MACRO";
            this.checkBoxMacroMem.UseVisualStyleBackColor = true;
            // 
            // groupBoxExpFile
            // 
            this.groupBoxExpFile.Controls.Add(this.radioButtonBin);
            this.groupBoxExpFile.Controls.Add(this.radioButtonHex);
            this.groupBoxExpFile.Controls.Add(this.buttonMap);
            this.groupBoxExpFile.Controls.Add(this.buttonWriteDisplay);
            this.groupBoxExpFile.Controls.Add(this.buttonFile2Disp);
            this.groupBoxExpFile.Location = new System.Drawing.Point(3, 246);
            this.groupBoxExpFile.Name = "groupBoxExpFile";
            this.groupBoxExpFile.Size = new System.Drawing.Size(329, 86);
            this.groupBoxExpFile.TabIndex = 8;
            this.groupBoxExpFile.TabStop = false;
            this.groupBoxExpFile.Text = "Convert";
            // 
            // radioButtonBin
            // 
            this.radioButtonBin.AutoSize = true;
            this.radioButtonBin.Checked = true;
            this.radioButtonBin.Location = new System.Drawing.Point(8, 20);
            this.radioButtonBin.Name = "radioButtonBin";
            this.radioButtonBin.Size = new System.Drawing.Size(54, 17);
            this.radioButtonBin.TabIndex = 0;
            this.radioButtonBin.TabStop = true;
            this.radioButtonBin.Text = "Binary";
            this.radioButtonBin.UseVisualStyleBackColor = true;
            // 
            // radioButtonHex
            // 
            this.radioButtonHex.AutoSize = true;
            this.radioButtonHex.Location = new System.Drawing.Point(108, 20);
            this.radioButtonHex.Name = "radioButtonHex";
            this.radioButtonHex.Size = new System.Drawing.Size(44, 17);
            this.radioButtonHex.TabIndex = 1;
            this.radioButtonHex.Text = "Hex";
            this.radioButtonHex.UseVisualStyleBackColor = true;
            // 
            // buttonMap
            // 
            this.buttonMap.Location = new System.Drawing.Point(8, 46);
            this.buttonMap.Name = "buttonMap";
            this.buttonMap.Size = new System.Drawing.Size(100, 28);
            this.buttonMap.TabIndex = 2;
            this.buttonMap.Text = "Export File";
            this.buttonMap.UseVisualStyleBackColor = true;
            this.buttonMap.Click += new System.EventHandler(this.buttonMap_Click);
            // 
            // buttonWriteDisplay
            // 
            this.buttonWriteDisplay.Location = new System.Drawing.Point(114, 46);
            this.buttonWriteDisplay.Name = "buttonWriteDisplay";
            this.buttonWriteDisplay.Size = new System.Drawing.Size(100, 28);
            this.buttonWriteDisplay.TabIndex = 3;
            this.buttonWriteDisplay.Text = "Write Display";
            this.buttonWriteDisplay.UseVisualStyleBackColor = true;
            this.buttonWriteDisplay.Click += new System.EventHandler(this.buttonWriteDisplay_Click);
            // 
            // buttonFile2Disp
            // 
            this.buttonFile2Disp.Location = new System.Drawing.Point(220, 46);
            this.buttonFile2Disp.Name = "buttonFile2Disp";
            this.buttonFile2Disp.Size = new System.Drawing.Size(100, 28);
            this.buttonFile2Disp.TabIndex = 4;
            this.buttonFile2Disp.Text = "File >> Disp";
            this.buttonFile2Disp.UseVisualStyleBackColor = true;
            this.buttonFile2Disp.Click += new System.EventHandler(this.buttonFile2Disp_Click);
            // 
            // panel8
            // 
            this.panel8.Controls.Add(this.groupBoxColorDepth);
            this.panel8.Controls.Add(this.groupBoxAspectRatio);
            this.panel8.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel8.Location = new System.Drawing.Point(335, 0);
            this.panel8.Name = "panel8";
            this.panel8.Size = new System.Drawing.Size(292, 381);
            this.panel8.TabIndex = 1;
            // 
            // groupBoxColorDepth
            // 
            this.groupBoxColorDepth.Controls.Add(this.radioButton1b);
            this.groupBoxColorDepth.Controls.Add(this.radioButton6b);
            this.groupBoxColorDepth.Controls.Add(this.radioButton12b);
            this.groupBoxColorDepth.Controls.Add(this.radioButton16b);
            this.groupBoxColorDepth.Controls.Add(this.radioButton16bf);
            this.groupBoxColorDepth.Controls.Add(this.radioButton24b);
            this.groupBoxColorDepth.Controls.Add(this.radioButtonBmp);
            this.groupBoxColorDepth.Controls.Add(this.radioButton1Package);
            this.groupBoxColorDepth.Controls.Add(this.radioButton6pk);
            this.groupBoxColorDepth.Controls.Add(this.radioButton12pkg);
            this.groupBoxColorDepth.Controls.Add(this.radioButton24pkg);
            this.groupBoxColorDepth.Controls.Add(this.radioButtonFormatNative);
            this.groupBoxColorDepth.Controls.Add(this.labelStartAdd);
            this.groupBoxColorDepth.Controls.Add(this.textBoxFolderStartAdd);
            this.groupBoxColorDepth.Controls.Add(this.LabelImageResolution);
            this.groupBoxColorDepth.Controls.Add(this.textBoxResolution);
            this.groupBoxColorDepth.Location = new System.Drawing.Point(3, 3);
            this.groupBoxColorDepth.Name = "groupBoxColorDepth";
            this.groupBoxColorDepth.Size = new System.Drawing.Size(286, 212);
            this.groupBoxColorDepth.TabIndex = 0;
            this.groupBoxColorDepth.TabStop = false;
            this.groupBoxColorDepth.Text = "Folder Setting: Color Depth/Image Format";
            // 
            // radioButton1b
            // 
            this.radioButton1b.Location = new System.Drawing.Point(8, 18);
            this.radioButton1b.Name = "radioButton1b";
            this.radioButton1b.Size = new System.Drawing.Size(122, 21);
            this.radioButton1b.TabIndex = 0;
            this.radioButton1b.Text = "1bit mono";
            this.radioButton1b.UseVisualStyleBackColor = true;
            this.radioButton1b.CheckedChanged += new System.EventHandler(this.radioButton1b_CheckedChanged);
            // 
            // radioButton6b
            // 
            this.radioButton6b.Location = new System.Drawing.Point(8, 39);
            this.radioButton6b.Name = "radioButton6b";
            this.radioButton6b.Size = new System.Drawing.Size(122, 21);
            this.radioButton6b.TabIndex = 1;
            this.radioButton6b.Text = "6bit color";
            this.radioButton6b.UseVisualStyleBackColor = true;
            this.radioButton6b.CheckedChanged += new System.EventHandler(this.radioButton6b_CheckedChanged);
            // 
            // radioButton12b
            // 
            this.radioButton12b.Location = new System.Drawing.Point(8, 60);
            this.radioButton12b.Name = "radioButton12b";
            this.radioButton12b.Size = new System.Drawing.Size(122, 21);
            this.radioButton12b.TabIndex = 2;
            this.radioButton12b.Text = "12bit color";
            this.radioButton12b.UseVisualStyleBackColor = true;
            this.radioButton12b.CheckedChanged += new System.EventHandler(this.radioButton12b_CheckedChanged);
            // 
            // radioButton16b
            // 
            this.radioButton16b.Location = new System.Drawing.Point(8, 81);
            this.radioButton16b.Name = "radioButton16b";
            this.radioButton16b.Size = new System.Drawing.Size(122, 21);
            this.radioButton16b.TabIndex = 3;
            this.radioButton16b.Text = "16bit color";
            this.radioButton16b.UseVisualStyleBackColor = true;
            this.radioButton16b.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton16bf
            // 
            this.radioButton16bf.Location = new System.Drawing.Point(8, 102);
            this.radioButton16bf.Name = "radioButton16bf";
            this.radioButton16bf.Size = new System.Drawing.Size(122, 21);
            this.radioButton16bf.TabIndex = 4;
            this.radioButton16bf.Text = "16bit color HS";
            this.radioButton16bf.UseVisualStyleBackColor = true;
            this.radioButton16bf.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton24b
            // 
            this.radioButton24b.Location = new System.Drawing.Point(8, 123);
            this.radioButton24b.Name = "radioButton24b";
            this.radioButton24b.Size = new System.Drawing.Size(122, 21);
            this.radioButton24b.TabIndex = 5;
            this.radioButton24b.Text = "24bit color";
            this.radioButton24b.UseVisualStyleBackColor = true;
            this.radioButton24b.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButtonBmp
            // 
            this.radioButtonBmp.Location = new System.Drawing.Point(132, 18);
            this.radioButtonBmp.Name = "radioButtonBmp";
            this.radioButtonBmp.Size = new System.Drawing.Size(150, 21);
            this.radioButtonBmp.TabIndex = 6;
            this.radioButtonBmp.Text = "BMP";
            this.radioButtonBmp.UseVisualStyleBackColor = true;
            this.radioButtonBmp.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton1Package
            // 
            this.radioButton1Package.Location = new System.Drawing.Point(132, 39);
            this.radioButton1Package.Name = "radioButton1Package";
            this.radioButton1Package.Size = new System.Drawing.Size(150, 21);
            this.radioButton1Package.TabIndex = 7;
            this.radioButton1Package.Text = "1bit package";
            this.radioButton1Package.UseVisualStyleBackColor = true;
            this.radioButton1Package.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton6pk
            // 
            this.radioButton6pk.Location = new System.Drawing.Point(132, 60);
            this.radioButton6pk.Name = "radioButton6pk";
            this.radioButton6pk.Size = new System.Drawing.Size(150, 21);
            this.radioButton6pk.TabIndex = 8;
            this.radioButton6pk.Text = "6bit package";
            this.radioButton6pk.UseVisualStyleBackColor = true;
            this.radioButton6pk.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton12pkg
            // 
            this.radioButton12pkg.Location = new System.Drawing.Point(132, 81);
            this.radioButton12pkg.Name = "radioButton12pkg";
            this.radioButton12pkg.Size = new System.Drawing.Size(150, 21);
            this.radioButton12pkg.TabIndex = 9;
            this.radioButton12pkg.Text = "12bit package";
            this.radioButton12pkg.UseVisualStyleBackColor = true;
            this.radioButton12pkg.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButton24pkg
            // 
            this.radioButton24pkg.Location = new System.Drawing.Point(132, 102);
            this.radioButton24pkg.Name = "radioButton24pkg";
            this.radioButton24pkg.Size = new System.Drawing.Size(150, 21);
            this.radioButton24pkg.TabIndex = 10;
            this.radioButton24pkg.Text = "24bit package";
            this.radioButton24pkg.UseVisualStyleBackColor = true;
            this.radioButton24pkg.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // radioButtonFormatNative
            // 
            this.radioButtonFormatNative.Location = new System.Drawing.Point(132, 123);
            this.radioButtonFormatNative.Name = "radioButtonFormatNative";
            this.radioButtonFormatNative.Size = new System.Drawing.Size(150, 21);
            this.radioButtonFormatNative.TabIndex = 11;
            this.radioButtonFormatNative.Text = "Native";
            this.radioButtonFormatNative.UseVisualStyleBackColor = true;
            this.radioButtonFormatNative.CheckedChanged += new System.EventHandler(this.radioButtonFormat_CheckedChanged);
            // 
            // labelStartAdd
            // 
            this.labelStartAdd.AutoSize = true;
            this.labelStartAdd.Location = new System.Drawing.Point(8, 157);
            this.labelStartAdd.Name = "labelStartAdd";
            this.labelStartAdd.Size = new System.Drawing.Size(70, 13);
            this.labelStartAdd.TabIndex = 12;
            this.labelStartAdd.Text = "Start Address";
            // 
            // textBoxFolderStartAdd
            // 
            this.textBoxFolderStartAdd.Location = new System.Drawing.Point(150, 154);
            this.textBoxFolderStartAdd.Name = "textBoxFolderStartAdd";
            this.textBoxFolderStartAdd.Size = new System.Drawing.Size(110, 20);
            this.textBoxFolderStartAdd.TabIndex = 13;
            this.textBoxFolderStartAdd.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxFolderStartAdd_KeyPress);
            this.textBoxFolderStartAdd.Leave += new System.EventHandler(this.textBoxFolderStartAdd_Leave);
            // 
            // LabelImageResolution
            // 
            this.LabelImageResolution.AutoSize = true;
            this.LabelImageResolution.Location = new System.Drawing.Point(8, 184);
            this.LabelImageResolution.Name = "LabelImageResolution";
            this.LabelImageResolution.Size = new System.Drawing.Size(88, 13);
            this.LabelImageResolution.TabIndex = 14;
            this.LabelImageResolution.Text = "Resolution (XxY)";
            // 
            // textBoxResolution
            // 
            this.textBoxResolution.Location = new System.Drawing.Point(150, 181);
            this.textBoxResolution.Name = "textBoxResolution";
            this.textBoxResolution.Size = new System.Drawing.Size(110, 20);
            this.textBoxResolution.TabIndex = 15;
            this.textBoxResolution.TextChanged += new System.EventHandler(this.textBoxResolution_TextChanged);
            this.textBoxResolution.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxResolution_KeyPress);
            this.textBoxResolution.Leave += new System.EventHandler(this.textBoxResolution_Leave);
            // 
            // groupBoxAspectRatio
            // 
            this.groupBoxAspectRatio.Controls.Add(this.label2);
            this.groupBoxAspectRatio.Controls.Add(this.textBoxPitchX);
            this.groupBoxAspectRatio.Controls.Add(this.label3);
            this.groupBoxAspectRatio.Controls.Add(this.textBoxPitchY);
            this.groupBoxAspectRatio.Controls.Add(this.label4);
            this.groupBoxAspectRatio.Controls.Add(this.comboBoxCompensate);
            this.groupBoxAspectRatio.Controls.Add(this.buttonAspectAdj);
            this.groupBoxAspectRatio.Controls.Add(this.ColorNativeFormat);
            this.groupBoxAspectRatio.Location = new System.Drawing.Point(3, 220);
            this.groupBoxAspectRatio.Name = "groupBoxAspectRatio";
            this.groupBoxAspectRatio.Size = new System.Drawing.Size(286, 112);
            this.groupBoxAspectRatio.TabIndex = 1;
            this.groupBoxAspectRatio.TabStop = false;
            this.groupBoxAspectRatio.Text = "Display Setting: Pixel Pitch/ Size, Mode";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(8, 24);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(41, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Pitch X";
            // 
            // textBoxPitchX
            // 
            this.textBoxPitchX.Location = new System.Drawing.Point(58, 21);
            this.textBoxPitchX.Name = "textBoxPitchX";
            this.textBoxPitchX.Size = new System.Drawing.Size(56, 20);
            this.textBoxPitchX.TabIndex = 1;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(122, 24);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 13);
            this.label3.TabIndex = 2;
            this.label3.Text = "Pitch Y";
            // 
            // textBoxPitchY
            // 
            this.textBoxPitchY.Location = new System.Drawing.Point(172, 21);
            this.textBoxPitchY.Name = "textBoxPitchY";
            this.textBoxPitchY.Size = new System.Drawing.Size(56, 20);
            this.textBoxPitchY.TabIndex = 3;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(234, 24);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(23, 13);
            this.label4.TabIndex = 4;
            this.label4.Text = "mm";
            // 
            // comboBoxCompensate
            // 
            this.comboBoxCompensate.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCompensate.FormattingEnabled = true;
            this.comboBoxCompensate.Items.AddRange(new object[] {
            "X Compensate",
            "Y Compensate",
            "No Compensate"});
            this.comboBoxCompensate.Location = new System.Drawing.Point(8, 52);
            this.comboBoxCompensate.Name = "comboBoxCompensate";
            this.comboBoxCompensate.Size = new System.Drawing.Size(130, 21);
            this.comboBoxCompensate.TabIndex = 5;
            // 
            // buttonAspectAdj
            // 
            this.buttonAspectAdj.Location = new System.Drawing.Point(146, 50);
            this.buttonAspectAdj.Name = "buttonAspectAdj";
            this.buttonAspectAdj.Size = new System.Drawing.Size(120, 25);
            this.buttonAspectAdj.TabIndex = 6;
            this.buttonAspectAdj.Text = "Call Default";
            this.buttonAspectAdj.UseVisualStyleBackColor = true;
            this.buttonAspectAdj.Click += new System.EventHandler(this.buttonAspectAdj_Click);
            // 
            // ColorNativeFormat
            // 
            this.ColorNativeFormat.AutoSize = true;
            this.ColorNativeFormat.Location = new System.Drawing.Point(8, 86);
            this.ColorNativeFormat.Name = "ColorNativeFormat";
            this.ColorNativeFormat.Size = new System.Drawing.Size(55, 13);
            this.ColorNativeFormat.TabIndex = 7;
            this.ColorNativeFormat.Text = "(Color24)";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.textBoxPreview);
            this.groupBox1.Controls.Add(this.pictureBoxPreview);
            this.groupBox1.Controls.Add(this.textBoxImageInfo);
            this.groupBox1.Controls.Add(this.checkBoxOnModule);
            this.groupBox1.Controls.Add(this.buttonAbort);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(627, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(418, 381);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Preview";
            // 
            // textBoxPreview
            // 
            this.textBoxPreview.Location = new System.Drawing.Point(8, 20);
            this.textBoxPreview.Multiline = true;
            this.textBoxPreview.Name = "textBoxPreview";
            this.textBoxPreview.ReadOnly = true;
            this.textBoxPreview.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxPreview.Size = new System.Drawing.Size(400, 240);
            this.textBoxPreview.TabIndex = 0;
            this.textBoxPreview.Visible = false;
            // 
            // pictureBoxPreview
            // 
            this.pictureBoxPreview.Location = new System.Drawing.Point(8, 20);
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPreview.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pictureBoxPreview.Name = "pictureBoxPreview";
            this.pictureBoxPreview.Size = new System.Drawing.Size(400, 240);
            this.pictureBoxPreview.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBoxPreview.TabIndex = 1;
            this.pictureBoxPreview.TabStop = false;
            // 
            // textBoxImageInfo
            // 
            this.textBoxImageInfo.Location = new System.Drawing.Point(8, 266);
            this.textBoxImageInfo.Multiline = true;
            this.textBoxImageInfo.Name = "textBoxImageInfo";
            this.textBoxImageInfo.ReadOnly = true;
            this.textBoxImageInfo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBoxImageInfo.Size = new System.Drawing.Size(300, 96);
            this.textBoxImageInfo.TabIndex = 2;
            // 
            // checkBoxOnModule
            // 
            this.checkBoxOnModule.AutoSize = true;
            this.checkBoxOnModule.Location = new System.Drawing.Point(318, 268);
            this.checkBoxOnModule.Name = "checkBoxOnModule";
            this.checkBoxOnModule.Size = new System.Drawing.Size(56, 17);
            this.checkBoxOnModule.TabIndex = 3;
            this.checkBoxOnModule.Text = "on GT";
            this.checkBoxOnModule.UseVisualStyleBackColor = true;
            // 
            // buttonAbort
            // 
            this.buttonAbort.Location = new System.Drawing.Point(318, 294);
            this.buttonAbort.Name = "buttonAbort";
            this.buttonAbort.Size = new System.Drawing.Size(80, 25);
            this.buttonAbort.TabIndex = 4;
            this.buttonAbort.Text = "Abort";
            this.buttonAbort.UseVisualStyleBackColor = true;
            this.buttonAbort.Visible = false;
            this.buttonAbort.Click += new System.EventHandler(this.buttonAbort_Click);
            // 
            // splitter2
            // 
            this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter2.Location = new System.Drawing.Point(0, 381);
            this.splitter2.Name = "splitter2";
            this.splitter2.Size = new System.Drawing.Size(1045, 3);
            this.splitter2.TabIndex = 1;
            this.splitter2.TabStop = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.panel9);
            this.panel5.Controls.Add(this.splitter3);
            this.panel5.Controls.Add(this.groupBox2);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel5.Location = new System.Drawing.Point(0, 384);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(1045, 310);
            this.panel5.TabIndex = 2;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxDebug);
            this.groupBox2.Controls.Add(this.panel2);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Left;
            this.groupBox2.Location = new System.Drawing.Point(0, 0);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(500, 310);
            this.groupBox2.TabIndex = 0;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Map (Enter or Mouse double click)";
            // 
            // textBoxDebug
            // 
            this.textBoxDebug.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDebug.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxDebug.Location = new System.Drawing.Point(3, 16);
            this.textBoxDebug.Multiline = true;
            this.textBoxDebug.Name = "textBoxDebug";
            this.textBoxDebug.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxDebug.Size = new System.Drawing.Size(494, 255);
            this.textBoxDebug.TabIndex = 0;
            this.textBoxDebug.WordWrap = false;
            this.textBoxDebug.DoubleClick += new System.EventHandler(this.textBoxDebug_DoubleClick);
            this.textBoxDebug.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxDebug_KeyPress);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.buttonMoveCursor);
            this.panel2.Controls.Add(this.label8);
            this.panel2.Controls.Add(this.textBoxCursorX);
            this.panel2.Controls.Add(this.textBoxCursorY);
            this.panel2.Controls.Add(this.buttonClearScreen);
            this.panel2.Controls.Add(this.buttonOpenMapFile);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 271);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(494, 36);
            this.panel2.TabIndex = 1;
            // 
            // buttonMoveCursor
            // 
            this.buttonMoveCursor.Location = new System.Drawing.Point(2, 6);
            this.buttonMoveCursor.Name = "buttonMoveCursor";
            this.buttonMoveCursor.Size = new System.Drawing.Size(96, 26);
            this.buttonMoveCursor.TabIndex = 0;
            this.buttonMoveCursor.Text = "Move Cursor";
            this.buttonMoveCursor.UseVisualStyleBackColor = true;
            this.buttonMoveCursor.Click += new System.EventHandler(this.buttonMoveCursor_Click);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(102, 12);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(24, 13);
            this.label8.TabIndex = 1;
            this.label8.Text = "X,Y";
            // 
            // textBoxCursorX
            // 
            this.textBoxCursorX.Location = new System.Drawing.Point(130, 9);
            this.textBoxCursorX.Name = "textBoxCursorX";
            this.textBoxCursorX.Size = new System.Drawing.Size(44, 20);
            this.textBoxCursorX.TabIndex = 2;
            this.textBoxCursorX.Text = "0";
            // 
            // textBoxCursorY
            // 
            this.textBoxCursorY.Location = new System.Drawing.Point(178, 9);
            this.textBoxCursorY.Name = "textBoxCursorY";
            this.textBoxCursorY.Size = new System.Drawing.Size(44, 20);
            this.textBoxCursorY.TabIndex = 3;
            this.textBoxCursorY.Text = "0";
            // 
            // buttonClearScreen
            // 
            this.buttonClearScreen.Location = new System.Drawing.Point(230, 6);
            this.buttonClearScreen.Name = "buttonClearScreen";
            this.buttonClearScreen.Size = new System.Drawing.Size(130, 26);
            this.buttonClearScreen.TabIndex = 4;
            this.buttonClearScreen.Text = "CLS(Clear Screen)";
            this.buttonClearScreen.UseVisualStyleBackColor = true;
            this.buttonClearScreen.Click += new System.EventHandler(this.buttonClearScreen_Click);
            // 
            // buttonOpenMapFile
            // 
            this.buttonOpenMapFile.Location = new System.Drawing.Point(366, 6);
            this.buttonOpenMapFile.Name = "buttonOpenMapFile";
            this.buttonOpenMapFile.Size = new System.Drawing.Size(110, 26);
            this.buttonOpenMapFile.TabIndex = 5;
            this.buttonOpenMapFile.Text = "Open Map file";
            this.buttonOpenMapFile.UseVisualStyleBackColor = true;
            this.buttonOpenMapFile.Click += new System.EventHandler(this.buttonOpenMapFile_Click);
            // 
            // splitter3
            // 
            this.splitter3.Location = new System.Drawing.Point(500, 0);
            this.splitter3.Name = "splitter3";
            this.splitter3.Size = new System.Drawing.Size(3, 310);
            this.splitter3.TabIndex = 1;
            this.splitter3.TabStop = false;
            // 
            // panel9
            // 
            this.panel9.Controls.Add(this.groupBox3);
            this.panel9.Controls.Add(this.splitter4);
            this.panel9.Controls.Add(this.groupBoxReadOut);
            this.panel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel9.Location = new System.Drawing.Point(503, 0);
            this.panel9.Name = "panel9";
            this.panel9.Size = new System.Drawing.Size(542, 310);
            this.panel9.TabIndex = 2;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.txtCmd);
            this.groupBox3.Controls.Add(this.panel6);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox3.Location = new System.Drawing.Point(0, 0);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(542, 310);
            this.groupBox3.TabIndex = 0;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Commander";
            // 
            // txtCmd
            // 
            this.txtCmd.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtCmd.Font = new System.Drawing.Font("Courier New", 9F);
            this.txtCmd.Location = new System.Drawing.Point(3, 16);
            this.txtCmd.Multiline = true;
            this.txtCmd.Name = "txtCmd";
            this.txtCmd.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtCmd.Size = new System.Drawing.Size(536, 255);
            this.txtCmd.TabIndex = 0;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.btnCmdSend);
            this.panel6.Controls.Add(this.btnCmdClear);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel6.Location = new System.Drawing.Point(3, 271);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(536, 36);
            this.panel6.TabIndex = 1;
            // 
            // btnCmdSend
            // 
            this.btnCmdSend.Location = new System.Drawing.Point(2, 6);
            this.btnCmdSend.Name = "btnCmdSend";
            this.btnCmdSend.Size = new System.Drawing.Size(120, 26);
            this.btnCmdSend.TabIndex = 0;
            this.btnCmdSend.Text = "Send Command";
            this.btnCmdSend.UseVisualStyleBackColor = true;
            this.btnCmdSend.Click += new System.EventHandler(this.btnCmdSend_Click);
            // 
            // btnCmdClear
            // 
            this.btnCmdClear.Location = new System.Drawing.Point(128, 6);
            this.btnCmdClear.Name = "btnCmdClear";
            this.btnCmdClear.Size = new System.Drawing.Size(80, 26);
            this.btnCmdClear.TabIndex = 1;
            this.btnCmdClear.Text = "Clear";
            this.btnCmdClear.UseVisualStyleBackColor = true;
            this.btnCmdClear.Click += new System.EventHandler(this.btnCmdClear_Click);
            // 
            // splitter4
            // 
            this.splitter4.Dock = System.Windows.Forms.DockStyle.Right;
            this.splitter4.Location = new System.Drawing.Point(239, 0);
            this.splitter4.Name = "splitter4";
            this.splitter4.Size = new System.Drawing.Size(3, 310);
            this.splitter4.TabIndex = 1;
            this.splitter4.TabStop = false;
            this.splitter4.Visible = false;
            // 
            // groupBoxReadOut
            // 
            this.groupBoxReadOut.Controls.Add(this.textBoxReadOut);
            this.groupBoxReadOut.Controls.Add(this.panel10);
            this.groupBoxReadOut.Dock = System.Windows.Forms.DockStyle.Right;
            this.groupBoxReadOut.Location = new System.Drawing.Point(242, 0);
            this.groupBoxReadOut.Name = "groupBoxReadOut";
            this.groupBoxReadOut.Size = new System.Drawing.Size(300, 310);
            this.groupBoxReadOut.TabIndex = 2;
            this.groupBoxReadOut.TabStop = false;
            this.groupBoxReadOut.Text = "Read out";
            this.groupBoxReadOut.Visible = false;
            // 
            // textBoxReadOut
            // 
            this.textBoxReadOut.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxReadOut.Font = new System.Drawing.Font("Courier New", 9F);
            this.textBoxReadOut.Location = new System.Drawing.Point(3, 16);
            this.textBoxReadOut.Multiline = true;
            this.textBoxReadOut.Name = "textBoxReadOut";
            this.textBoxReadOut.ReadOnly = true;
            this.textBoxReadOut.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxReadOut.Size = new System.Drawing.Size(294, 255);
            this.textBoxReadOut.TabIndex = 0;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.buttonReadClear);
            this.panel10.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel10.Location = new System.Drawing.Point(3, 271);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(294, 36);
            this.panel10.TabIndex = 1;
            // 
            // buttonReadClear
            // 
            this.buttonReadClear.Location = new System.Drawing.Point(2, 6);
            this.buttonReadClear.Name = "buttonReadClear";
            this.buttonReadClear.Size = new System.Drawing.Size(80, 26);
            this.buttonReadClear.TabIndex = 0;
            this.buttonReadClear.Text = "Clear";
            this.buttonReadClear.UseVisualStyleBackColor = true;
            this.buttonReadClear.Click += new System.EventHandler(this.buttonReadClear_Click);
            // 
            // timerReadout
            // 
            this.timerReadout.Interval = 100;
            this.timerReadout.Tick += new System.EventHandler(this.timerReadout_Tick);
            // 
            // timerSlidshow
            // 
            this.timerSlidshow.Interval = 2000;
            this.timerSlidshow.Tick += new System.EventHandler(this.timerSlidshow_Tick);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(1248, 740);
            this.Controls.Add(this.panel4);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "Form1";
            this.Text = "GT Packer";
            this.Deactivate += new System.EventHandler(this.Form1_Deactivate);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.groupBoxMemory.ResumeLayout(false);
            this.groupBoxMemory.PerformLayout();
            this.groupBoxExpFile.ResumeLayout(false);
            this.groupBoxExpFile.PerformLayout();
            this.panel8.ResumeLayout(false);
            this.groupBoxColorDepth.ResumeLayout(false);
            this.groupBoxColorDepth.PerformLayout();
            this.groupBoxAspectRatio.ResumeLayout(false);
            this.groupBoxAspectRatio.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPreview)).EndInit();
            this.panel5.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel9.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.groupBoxReadOut.ResumeLayout(false);
            this.groupBoxReadOut.PerformLayout();
            this.panel10.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
