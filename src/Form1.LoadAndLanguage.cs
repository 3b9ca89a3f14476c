/*
 * Sets up the main form when it loads and saves its state when it closes, and supplies ready-made
 * command text for the command box. On load it picks the interface language from the thread
 * culture. It then restores model, port, language and tree path from config.txt beside the
 * executable, reloads tree.bin, builds the right-click menu of txtCmd and applies Japanese or
 * English captions. Form1_FormClosing writes the same fixed-width config.txt and a fresh tree.bin
 * back, so the next load finds them. Each right-click handler only replaces the text in txtCmd
 * with bracketed hex bytes and a quoted note. The two CheckedChanged handlers keep the language
 * items exclusive and call the matching caption method.
 */
using System;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Threading;
using System.Media;
using System.Globalization;

namespace GTPacker
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Form 1 Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, EventArgs e)
        {
            //言語設定
            CultureInfo cl = Thread.CurrentThread.CurrentCulture;
            // The culture only sets the starting choice. A "japanese=" line in config.txt, read
            // below, can override it, and the captions are applied once at the end of load from
            // whichever item is checked by then.
            if (cl.Name == "ja-JP")
            {
                japaneseToolStripMenuItem.Checked = true;
                englishToolStripMenuItem.Checked = false;
            }
            else
            {
                japaneseToolStripMenuItem.Checked = false;
                englishToolStripMenuItem.Checked = true;
            }

            textBoxPreview.Visible = false;


            //CRCのテーブルを作っておく
            crc_tab16 = new ushort[256];
            // A new 256-entry table is allocated on every load, and the cleared flag marks it as
            // not yet filled.
            crc_tab16_init = false;

            // サンプルパッチ表示
            txtCmd.Placeholder = "' Enter Hex codes or Right click here.\r\n";
            txtCmd.Text = "";

            string fullpath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Cutting just after the last backslash keeps the separator, so a location ending in
            // \App\GTPacker.exe becomes ...\App\ and file names can be appended directly. With no
            // backslash, LastIndexOf gives -1 and the folder becomes an empty string, which makes
            // the file names relative.
            fullpath = fullpath.Substring(0, fullpath.LastIndexOf("\\") + 1);
            // This is only the default tree path. A workdir= line in config.txt replaces it.
            saveFileName = fullpath + "tree.nor";

            //設定ファイルを読む
            string cfgFile = fullpath + "config.txt";

            // Config lines are fixed-width. The key fills the first 10 characters and the value
            // starts at column 10, matching the padding that Form1_FormClosing writes.
            if (File.Exists(cfgFile))
            {
                // StreamReader detects the byte order mark that Encoding.UTF8 writes on close, so
                // the mark does not end up in front of the first key.
                StreamReader sReader = new StreamReader(cfgFile);
                while (!sReader.EndOfStream)
                {
                    string s = sReader.ReadLine();
                try{
                        // The first 10 characters are trimmed and lower-cased before matching, so
                        // "Japanese= " as written on close becomes "japanese=". A line shorter
                        // than 10 characters makes Substring throw, and the empty catch skips just
                        // that line. Unknown keys fall through to default.
                        switch (s.Substring(0, 10).Trim().ToLower())
                        {
                            case "model=":
                                // The value is everything from column 10 onward, untrimmed:
                                // "model=    X" gives "X".
                                comboBoxModel.Text = s.Substring(10);
                                break;
                            case "port=":
                                comboBoxPort.Text = s.Substring(10);
                                break;
                            case "japanese=":
                                // Only "true", after trimming and lower-casing, selects Japanese.
                                // "False", an empty value or anything malformed selects English.
                                if (s.Substring(10).Trim().ToLower() == "true"){
                                    japaneseToolStripMenuItem.Checked = true;
                                    englishToolStripMenuItem.Checked = false;
                                }
                                else{
                                    japaneseToolStripMenuItem.Checked = false;
                                    englishToolStripMenuItem.Checked = true;
                                }
                                break;
                            case "workdir=":
                                // The stored path replaces the tree.nor default built above, and
                                // it is written back unchanged on close.
                                saveFileName = s.Substring(10);
                                break;
                            default:
                                break;
                    }
                     }
                     catch{}
                }
                sReader.Close();
            }

            // tree.bin is the file that Form1_FormClosing deletes and rewrites through
            // saveTreeFile, so the tree present at close reappears here.
            cfgFile = fullpath + "tree.bin";

            if (File.Exists(cfgFile))
            {
                this.loadTree(cfgFile);

            }

            //コンボボックスの初期化
            comboBoxCompensate.SelectedIndex = 2;

            // The port check runs only when the box holds a port name, from config.txt or from its
            // initial text. An empty box skips it.
            if (comboBoxPort.Text != "")
            {
                checkCommport(false);
            }

            // The command menu is built before the captions are applied, and neither language
            // method renames its items, so they stay English in both languages. firmVersion is
            // read at this moment to choose the touch-package labels.
            addContextMenu2txtCmd();
            // Captions follow the final checked state, so a config value wins over the culture
            // default.
            if (japaneseToolStripMenuItem.Checked)
            {
                chengeLang_JPN();
            }
            else
            {
                changeLang_ENG();
            }
        }

        /// <summary>
        /// Send Commander
        /// </summary>
        /// 

        private void addContextMenu2txtCmd()
        {
            // Builds a classic ContextMenu for txtCmd. Every leaf handler writes sample command
            // text into txtCmd and sends nothing itself.
            ContextMenu cm = new ContextMenu();

            // m is reused for each top-level entry. Children are added to m after m is put into
            // cm, which works because cm holds the same object.
            System.Windows.Forms.MenuItem m;

            //マクロスタート
            m = new System.Windows.Forms.MenuItem("Start MACRO");
            cm.MenuItems.Add(m);
            // RAM and FROM1 to FROM4 each get their own handler. The handlers differ only in one
            // byte of the command they write.
            m.MenuItems.Add("RAM", new EventHandler(StartRamMacro));
            m.MenuItems.Add("FROM1", new EventHandler(StartMacro1));
            m.MenuItems.Add("FROM2", new EventHandler(StartMacro2));
            m.MenuItems.Add("FROM3", new EventHandler(StartMacro3));
            m.MenuItems.Add("FROM4", new EventHandler(StartMacro4));

            //プレイリストマクロスタート
            m = new System.Windows.Forms.MenuItem("Start PMACRO");
            cm.MenuItems.Add(m);
            m.MenuItems.Add("RAM", new EventHandler(StartRamPMacro));
            m.MenuItems.Add("FROM1", new EventHandler(StartPMacro1));
            m.MenuItems.Add("FROM2", new EventHandler(StartPMacro2));
            m.MenuItems.Add("FROM3", new EventHandler(StartPMacro3));
            m.MenuItems.Add("FROM4", new EventHandler(StartPMacro4));

            //自動実行設定
            m = new System.Windows.Forms.MenuItem("Set Autoexec");
            cm.MenuItems.Add(m);
            // OFF comes first, then four MACRO sources and four PMACRO sources, each with its own
            // handler below.
            m.MenuItems.Add("OFF", new EventHandler(AutoOFF));

            m.MenuItems.Add("FROM MACRO1", new EventHandler(AutoMacro1));
            m.MenuItems.Add("FROM MACRO2", new EventHandler(AutoMacro2));
            m.MenuItems.Add("FROM MACRO3", new EventHandler(AutoMacro3));
            m.MenuItems.Add("FROM MACRO4", new EventHandler(AutoMacro4));

            m.MenuItems.Add("FROM PMACRO1", new EventHandler(AutoPMacro1));
            m.MenuItems.Add("FROM PMACRO2", new EventHandler(AutoPMacro2));
            m.MenuItems.Add("FROM PMACRO3", new EventHandler(AutoPMacro3));
            m.MenuItems.Add("FROM PMACRO4", new EventHandler(AutoPMacro4));

            // A MenuItem captioned "-" is drawn as a separator line by Windows Forms.
            cm.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));

            m = new System.Windows.Forms.MenuItem("Touch Panel Data Transmit ON/OFF");
            cm.MenuItems.Add(m);
            m.MenuItems.Add("ON", new EventHandler(TouchpanelDataTransON));
            m.MenuItems.Add("OFF", new EventHandler(TouchpanelDataTransOFF));

            // This submenu is the sixth entry in cm, after Start MACRO, Start PMACRO, Set
            // Autoexec, the separator and Touch Panel, so its index is 5.
            m = new System.Windows.Forms.MenuItem("Touch setting package selection");
            cm.MenuItems.Add(m);
            // firmVersion is compared only when the menu is built. The other branch adds the same
            // five choices tagged "[F1.20 and later]", and touchSettingPackage recognises both
            // label sets.
            if (firmVersion >= 825111088u)
            {
                m.MenuItems.Add("Factory setting", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 1", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 2", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 3", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 4", new EventHandler(touchSettingPackage));
            }
            else
            {
                m.MenuItems.Add("Factory setting [F1.20 and later]", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 1       [F1.20 and later]", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 2       [F1.20 and later]", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 3       [F1.20 and later]", new EventHandler(touchSettingPackage));
                m.MenuItems.Add("Package 4       [F1.20 and later]", new EventHandler(touchSettingPackage));
            }
            // The submenu gets a name, and touchMenuNumber records its position 5 in cm.MenuItems,
            // so it can be found again by either.
            m.Name = "TouchSettingPackSelection";
            touchMenuNumber = 5;

            // Attaching the menu before the remaining entries are added still shows them, because
            // the same ContextMenu object keeps being filled.
            txtCmd.ContextMenu = cm;
            cm.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));

            m = new System.Windows.Forms.MenuItem("Display Status Send");
            cm.MenuItems.Add(m);
            // All twelve entries share displayStatusSend, which tells them apart by Text. A
            // caption changed here needs the same change in its case label.
            m.MenuItems.Add("Boot version", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Firmware version", new EventHandler(displayStatusSend));
            m.MenuItems.Add("2 byte character code", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Language type", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Memory checksum", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Product type", new EventHandler(displayStatusSend));
            m.MenuItems.Add("X pixel", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Y pixel", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Touch setting package name[F1.20 and later]", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Touch setting package ID  [F1.20 and later]", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Touch gain", new EventHandler(displayStatusSend));
            m.MenuItems.Add("Touch threshold", new EventHandler(displayStatusSend));

            cm.MenuItems.Add(new System.Windows.Forms.MenuItem("-"));

            m = new System.Windows.Forms.MenuItem("Setup Outline Font");
            cm.MenuItems.Add(m);
            m.MenuItems.Add("Built in Japanese Font", new EventHandler(setOutlineFontJ));
        }

        private void setOutlineFontJ(Object sender, EventArgs e)
        {
            // Replaces the whole box with a commented four-step command block followed by a quoted
            // sample string that mixes ASCII and Japanese text.
            txtCmd.Text = "//      User Font Select\r\n        {1Fh 28h 67h 08h 00h }\r\n//      Font Size Selction\r\n        {1Fh 28h 67h 01h 00h }\r\n//      Character table type\r\n        {1Bh 74h FEh }\r\n//      Outline Font Size\r\n        {1Fh 28h 67h 06h 00h 00h 00h 00h 00h 00h 00h 00h }\r\n\r\n\"ABCDEF 日本語\"";
        }

        private void displayStatusSend(Object sender, EventArgs e)
        {
            //footnote
            string strSetupPackageName = "    ' F1.20 or Later";
            // The caption of the clicked item is the switch key. It must equal a case label
            // exactly, including the double space in "package ID  [".
            string str = ((System.Windows.Forms.MenuItem)sender).Text;
            
            // A caption with no matching case leaves txtCmd unchanged. Each case first assigns,
            // which drops older text, then appends a comment line holding the caption.
            switch (str)
            {
                case "Boot version":
                    txtCmd.Text = "[1fh 28h 65h 40h 01h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "Firmware version":
                    txtCmd.Text = "[1fh 28h 65h 40h 02h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "2 byte character code":
                    txtCmd.Text = "[1fh 28h 65h 40h 10h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "Language type":
                    txtCmd.Text = "[1fh 28h 65h 40h 11h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "Memory checksum":
                    // Memory checksum is the only request here with two more bytes after the
                    // selector byte.
                    txtCmd.Text = "[1fh 28h 65h 40h 20h 00h 01h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "Product type":
                    txtCmd.Text = "[1fh 28h 65h 40h 30h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "X pixel":
                    txtCmd.Text = "[1fh 28h 65h 40h 40h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                case "Y pixel":
                    txtCmd.Text = "[1fh 28h 65h 40h 41h] \r\n";
                    txtCmd.Text += "   ' " + str;
                    break;
                // The last four requests also append the footnote from strSetupPackageName. Touch
                // gain and Touch threshold get it as well, even though their captions carry no
                // tag.
                case "Touch setting package name[F1.20 and later]":
                    txtCmd.Text = "[1fh 28h 65h 40h 70h] \r\n";
                    txtCmd.Text += "   ' " + str + "\r\n";
                    txtCmd.Text += strSetupPackageName;
                    break;
                case "Touch setting package ID  [F1.20 and later]":
                    txtCmd.Text = "[1fh 28h 65h 40h 71h] \r\n";
                    txtCmd.Text += "   ' " + str + "\r\n";
                    txtCmd.Text += strSetupPackageName;
                    break;
                case "Touch gain":
                    txtCmd.Text = "[1fh 28h 65h 40h 72h] \r\n";
                    txtCmd.Text += "   ' " + str + "\r\n";
                    txtCmd.Text += strSetupPackageName;
                    break;
                case "Touch threshold":
                    txtCmd.Text = "[1fh 28h 65h 40h 73h] \r\n";
                    txtCmd.Text += "   ' " + str + "\r\n";
                    txtCmd.Text += strSetupPackageName;
                    break;
            }
        }

        private void touchSettingPackage(Object sender , EventArgs e)
        {
            // Matches both caption sets from addContextMenu2txtCmd. The tagged ones add a
            // required-version note and the plain ones don't. Tagged labels are padded with
            // spaces, so "Package 1       [F1.20 and later]" must match space for space.
            switch (((System.Windows.Forms.MenuItem)sender).Text)
            {
                case "Factory setting [F1.20 and later]":
                    // The last byte is the package number: 00h for factory setting up to 04h for
                    // package 4. Both label sets produce the same bytes.
                    txtCmd.Text = "[1fh 4bh 70h 10h 00h] \r\n ' Touch Setting Package = Factory Setting\r\n ' F1.20 or Later is required.";
                    break;
                case "Package 1       [F1.20 and later]":
                    txtCmd.Text = "[1fh 4bh 70h 10h 01h] \r\n ' Touch Setting Package = 1\r\n ' F1.20 or Later is required.";
                    break;
                case "Package 2       [F1.20 and later]":
                    txtCmd.Text = "[1fh 4bh 70h 10h 02h] \r\n ' Touch Setting Package = 2\r\n ' F1.20 or Later is required.";
                    break;
                case "Package 3       [F1.20 and later]":
                    txtCmd.Text = "[1fh 4bh 70h 10h 03h] \r\n ' Touch Setting Package = 3\r\n ' F1.20 or Later is required."; 
                    break;
                case "Package 4       [F1.20 and later]":
                    txtCmd.Text = "[1fh 4bh 70h 10h 04h] \r\n ' Touch Setting Package = 4\r\n ' F1.20 or Later is required.";
                    break;
                case "Factory setting":
                    txtCmd.Text = "[1fh 4bh 70h 10h 00h] \r\n ' Touch Setting Package = Factory Setting\r\n ";
                    break;
                case "Package 1":
                    txtCmd.Text = "[1fh 4bh 70h 10h 01h] \r\n ' Touch Setting Package = 1\r\n";
                    break;
                case "Package 2":
                    txtCmd.Text = "[1fh 4bh 70h 10h 02h] \r\n ' Touch Setting Package = 2\r\n";
                    break;
                case "Package 3":
                    txtCmd.Text = "[1fh 4bh 70h 10h 03h] \r\n ' Touch Setting Package = 3\r\n";
                    break;
                case "Package 4":
                    txtCmd.Text = "[1fh 4bh 70h 10h 04h] \r\n ' Touch Setting Package = 4\r\n";
                    break;
            }
        }

        private void TouchPackage_0(Object sender, EventArgs e)
        {
            // Writes the same package-0 command as touchSettingPackage, but always with the F1.20
            // note. The next four do the same for packages 1 to 4.
            txtCmd.Text = "[1fh 4bh 70h 10h 00h] \r\n' Touch Setting Package = Factory Setting \r\n 'F1.20 or Later";
        }

        private void TouchPackage_1(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 4bh 70h 10h 01h] ' Touch Setting Package=1\r\n 'F1.20 or Later";
        }
        private void TouchPackage_2(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 4bh 70h 10h 02h] ' Touch Setting Package=2\r\n 'F1.20 or Later";
        }
        private void TouchPackage_3(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 4bh 70h 10h 03h] ' Touch Setting Package=3\r\n 'F1.20 or Later";
        }
        private void TouchPackage_4(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 4bh 70h 10h 04h] ' Touch Setting Package=4\r\n 'F1.20 or Later";
        }        

        private void StartRamMacro(Object sender, EventArgs e)
        {
            // The third byte picks the macro: 00h for RAM and 01h to 04h for FROM1 to FROM4.
            txtCmd.Text = "[1fh 5eh 00h 00h 00h] ' Start RAM MACRO";
        }
        private void StartMacro1(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 01h 00h 00h] ' Start FROM MACRO1";
        }
        private void StartMacro2(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 02h 00h 00h] ' Start FROM MACRO2";
        }
        private void StartMacro3(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 03h 00h 00h] ' Start FROM MACRO3";
        }
        private void StartMacro4(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 04h 00h 00h] ' Start FROM MACRO4";
        }

        private void StartRamPMacro(Object sender, EventArgs e)
        {
            // The PMACRO codes are the MACRO codes plus 80h: RAM is 80h, and FROM1 to FROM4 are
            // 81h to 84h.
            txtCmd.Text = "[1fh 5eh 80h 00h 00h] ' Start RAM PMACRO";
        }
        private void StartPMacro1(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 81h 00h 00h] ' Start FROM PMACRO1";
        }
        private void StartPMacro2(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 82h 00h 00h] ' Start FROM PMACRO2";
        }
        private void StartPMacro3(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 83h 00h 00h] ' Start FROM PMACRO3";
        }
        private void StartPMacro4(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 5eh 84h 00h 00h] ' Start FROM PMACRO4";
        }

        private void AutoOFF(Object sender, EventArgs e)
        {
            // Each Autoexec handler writes three lines: setup mode IN, the memory switch line,
            // then setup mode OUT, so the switch line always sits between the two mode lines. The
            // first line assigns to drop older text, and the next two append.
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            // A last byte of 00h turns autoexec off. The handlers below use 01h to 04h for MACRO1
            // to MACRO4 and 81h to 84h for PMACRO1 to PMACRO4, the same numbering as the start
            // commands.
            txtCmd.Text += "[1fh 28h 65h 03h 13h 00h]     ' Memory SW Set\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }

        private void AutoMacro1(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 01h]     ' Memory SW SetMACRO1\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoMacro2(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 02h]     ' Memory SW SetMACRO2\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoMacro3(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 03h]     ' Memory SW SetMACRO3\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoMacro4(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 04h]     ' Memory SW Set MACRO4\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }

        private void AutoPMacro1(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            // Only the last byte of this middle line differs between the PMACRO handlers: 81h
            // here, up to 84h for PMACRO4.
            txtCmd.Text += "[1fh 28h 65h 03h 13h 81h]     ' Memory SW Set PMACRO1\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoPMacro2(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 82h]     ' Memory SW Set PMACRO2\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoPMacro3(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 83h]     ' Memory SW Set PMACRO3\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        private void AutoPMacro4(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 28h 65h 01h 49h 4eh]     ' User Setup mode IN\r\n";
            txtCmd.Text += "[1fh 28h 65h 03h 13h 84h]     ' Memory SW Set PMACRO4\r\n";
            txtCmd.Text += "[1fh 28h 65h 02h 4fh 55h 54h] ' User Setup mode OUT";
        }
        
        private void TouchpanelDataTransON(Object sender , EventArgs e)
        {
            // The last byte selects the state: 01h for ON, 00h for OFF in the handler below.
            txtCmd.Text = "[1fh 50h 20h 01h]             \r\n ' Touch Panel Data Transmit ON\r\n";
        }
        private void TouchpanelDataTransOFF(Object sender, EventArgs e)
        {
            txtCmd.Text = "[1fh 50h 20h 00h]             \r\n ' Touch Panel Data Transmit OFF\r\n";
        }

        /// <summary>
        /// Form Closing by closing cross mark or e.x.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            //config保存

            string fullpath = System.Reflection.Assembly.GetExecutingAssembly().Location;
            // Same executable-folder path as in Form1_Load, so load and close read and write the
            // same files.
            fullpath = fullpath.Substring(0, fullpath.LastIndexOf("\\") + 1);
            string cfgFile = fullpath + "config.txt";

            if (File.Exists(cfgFile))
            {
                // Any old config.txt is removed before the new one is written.
                File.Delete(cfgFile);
            }

            // Each key is padded with spaces to exactly 10 characters ("model=" plus four,
            // "WorkDir=" plus two), so Form1_Load can read each value from column 10.
            StreamWriter sWriter = new StreamWriter(cfgFile, false, Encoding.UTF8);
            sWriter.WriteLine("model=    " + comboBoxModel.Text);
            sWriter.WriteLine("port=     " + comboBoxPort.Text);
            // bool.ToString gives "True" or "False". Form1_Load lower-cases it and tests for
            // "true".
            sWriter.WriteLine("Japanese= " + japaneseToolStripMenuItem.Checked.ToString());
            // The current saveFileName becomes the workdir= value for the next start.
            sWriter.WriteLine("WorkDir=  " + saveFileName);
            sWriter.Close();

            cfgFile = fullpath + "tree.bin";
            if (File.Exists(cfgFile))
            { File.Delete(cfgFile); }
            // The tree is rewritten to tree.bin on every close, after any old copy is deleted, and
            // Form1_Load reloads it.
            saveTreeFile(cfgFile);
        }

        /// <summary>
        /// Renames menus, labels, group boxes, buttons and radio buttons in place. It also sets the
        /// two message strings ToolCannotBeFound and macroDataFileNotFound.
        /// </summary>
        void chengeLang_JPN()
        {
            fileToolStripMenuItem.Text = "ファイル(&F)";
            newToolStripMenuItem.Text = "新しいツリー";
            openToolStripMenuItem.Text = "ツリーを開く";
            saveToolStripMenuItem.Text = "名前をつけてツリーを保存(&a)";
            exitToolStripMenuItem.Text = "GT Packerを終了";

            editToolStripMenuItem.Text = "編集";
            deleteToolStripMenuItem.Text = "削除";

            ToolToolStripMenuItem.Text = "ツール";
            createTestPatternToolStripMenuItem.Text = "テスト画像をデスクトップに作成";
            slidshowByMapToolStripMenuItem.Text = "Mapの画像を順次呼び出すスライドショー";
            englishToolStripMenuItem.Text = "English 英語";
            romEraseToolStripMenuItem.Text = "ROM消去";

            helpToolStripMenuItem.Text = "ヘルプ(&H)";
            aboutToolStripMenuItem.Text = "アプリについて";

            label6.Text = "型式";
            label7.Text = "ポート";

            groupBoxAspectRatio.Text = "画素ピッチと変換設定";
            // Clearing Items resets the selection, so the index is saved first and restored after
            // the three new entries are added. At load it is 2, the no-compensation entry.
            int index = comboBoxCompensate.SelectedIndex;
            comboBoxCompensate.Items.Clear();
            comboBoxCompensate.Items.Add("X 補正");
            comboBoxCompensate.Items.Add("Y 補正");
            comboBoxCompensate.Items.Add("無補正");
            comboBoxCompensate.SelectedIndex = index;
            buttonAspectAdj.Text = "規定値使用";

            groupBoxColorDepth.Text = "フォルダの色深度等設定（画像フォーマット）";
            radioButton1b.Text = "モノクロ";
            radioButton6b.Text = "6ビット色";
            radioButton12b.Text = "12ビット色";
            radioButton16b.Text = "16ビット色";
            radioButton16bf.Text = "16ビット色高速";
            radioButton24b.Text = "24ビット色";
            radioButtonBmp.Text = "BMPファイル";
            radioButton1Package.Text = "モノクロ　パッケージ";
            radioButton6pk.Text = "6ビット色パッケージ";
            radioButton12pkg.Text = "12ビット色パッケージ";
            radioButton24pkg.Text = "24ビット色パッケージ";
            radioButtonFormatNative.Text = "内部形式(推奨)";

            groupBox1.Text = "プレビュー";
            checkBoxOnModule.Text = "GTに表示";

            groupBoxMemory.Text = "メモリ指定";
            checkBoxImageRam.Text = "画像RAM";
            label5.Text = "FROM2の先頭2Mバイト";

            groupBoxExpFile.Text = "変換操作";
            radioButtonBin.Text = "バイナリ";
            buttonMap.Text = "ファイルに保存";
            buttonWriteDisplay.Text = "GTに書込";
            buttonFile2Disp.Text = "ファイル → GT";
            buttonOpenMapFile.Text = "Mapを開く";
            buttonMoveCursor.Text = "カーソル移動";
            buttonClearScreen.Text = "CLS(画面消去)";
            labelStartAddress.Text = "スタートアドレス";
            labelStartAdd.Text = "スタートアドレス";
            ToolCannotBeFound = "Tool が見つかりません。";
            macroDataFileNotFound = "マクロデータファイルが見つかりません。";
            vCOMMapClearToolStripMenuItem.Text = "VCOM-USBマッピング消去";
            toolStripMenuItem5.Text = "タッチ閾値変更";

            groupBox2.Text = "Map (Enter押下又はダブルクリック)";

            copyFilesToWorkFolderToolStripMenuItem.Text = "ファイルを集める。";

            saveTreeToolStripMenuItem.Text = "ツリーを保存(&S)";

            // Only items 0, 1 and 3 of contextMenuStrip1 get captions; item 2 is left as it is.
            contextMenuStrip1.Items[0].Text = "フォルダを追加";
            contextMenuStrip1.Items[1].Text = "ファイルを追加";
            contextMenuStrip1.Items[3].Text = "削除";

            addFilesToolStripMenuItem1.Text = "ファイルを追加";

            btnCmdClear.Text = "クリア";
            buttonReadClear.Text = "クリア";
            groupBoxReadOut.Text = "読出";
            btnCmdSend.Text =  "コマンド送信";

            groupBox3.Text = "コマンド";

            // toolStripMenuItem5 already got a caption above. This later value is the one shown.
            toolStripMenuItem5.Text = "タッチスレッショルド値変更";

            touchSettingPackageDataToolStripMenuItem.Text = "タッチ設定パッケージ";
            storeToolStripMenuItem.Text = "書込";
            changeMemoeySwitchToolStripMenuItem.Text = "メモリスイッチ設定";
            packageToolStripMenuItem.Text = "工場出荷時設定";
            package1ToolStripMenuItem.Text = "パッケージ１";
            package2ToolStripMenuItem.Text = "パッケージ２";
            package3ToolStripMenuItem.Text = "パッケージ３";
            setPackage4ToolStripMenuItem.Text = "パッケージ４";
            touchSettingPackageSelectionToolStripMenuItem.Text = "使用パッケージ選択";
            toolStripMenuItem9.Text = "工場出荷時設定";
            no1ToolStripMenuItem.Text = "パッケージ 1";
            no2ToolStripMenuItem1.Text = "パッケージ 2";
            no3ToolStripMenuItem1.Text = "パッケージ 3";
            no4ToolStripMenuItem1.Text = "パッケージ 4";

            buttonAbort.Text = "中断";

            LabelImageResolution.Text = "画素数 (XxY)";
            memorySwitchesToolStripMenuItem.Text = "メモリスイッチ　読出・変更";
        }

        /// <summary>
        /// Mirrors chengeLang_JPN item for item with English captions and messages, including the
        /// saved and restored compensation index.
        /// </summary>
        void changeLang_ENG()
        {
            fileToolStripMenuItem.Text = "&File";
            newToolStripMenuItem.Text = "New";
            openToolStripMenuItem.Text = "Open Tree";
            saveToolStripMenuItem.Text = "Save Tree &as";
            exitToolStripMenuItem.Text = "E&xit";

            editToolStripMenuItem.Text = "&Edit";
            deleteToolStripMenuItem.Text = "Delete";

            ToolToolStripMenuItem.Text = "Tool";
            createTestPatternToolStripMenuItem.Text = "Create Test Images";
            slidshowByMapToolStripMenuItem.Text = "Slideshow by Map File";
            englishToolStripMenuItem.Text = "English";
            romEraseToolStripMenuItem.Text = "Rom Erase";

            helpToolStripMenuItem.Text = "&Help";
            aboutToolStripMenuItem.Text = "About GT Packer";

            label6.Text = "Model";
            label7.Text = "Port";

            groupBoxAspectRatio.Text = "Display Setting: Pixel Pitch/ Size, Mode";
            // As in the Japanese version, the selection is kept across Clear and the re-added
            // entries.
            int index = comboBoxCompensate.SelectedIndex;
            comboBoxCompensate.Items.Clear();
            comboBoxCompensate.Items.Add("X Compensate");
            comboBoxCompensate.Items.Add("Y Compensate");
            comboBoxCompensate.Items.Add("No Compensate");
            comboBoxCompensate.SelectedIndex = index;
            buttonAspectAdj.Text = "Call Default";

            groupBoxColorDepth.Text = "Folder Setting: Color Depth/Image Format";
            radioButton1b.Text = "1bit mono";
            radioButton6b.Text = "6bit color";
            radioButton12b.Text = "12bit color";
            radioButton16b.Text = "16bit color";
            radioButton16bf.Text = "16bit color HS";
            radioButton24b.Text = "24bit color";
            radioButtonBmp.Text = "BMP";
            radioButton1Package.Text = "1bit package";
            radioButton6pk.Text = "6bit package";
            radioButton12pkg.Text = "12bit package";
            radioButton24pkg.Text = "24bit package";
            radioButtonFormatNative.Text = "Native";

            groupBox1.Text = "Preview";
            checkBoxOnModule.Text = "on GT";

            groupBoxMemory.Text = "Memory Selection";
            checkBoxImageRam.Text = "ImageRAM";
            label5.Text = "Top2Mega of FROM2";

            groupBoxExpFile.Text = "Convert";
            radioButtonBin.Text = "Binary";
            buttonMap.Text = "Export File";
            buttonWriteDisplay.Text = "Write Display";
            buttonFile2Disp.Text = "File >> Disp";
            buttonOpenMapFile.Text = "Open Map file";
            buttonMoveCursor.Text = "Move Cursor";
            buttonClearScreen.Text = "CLS(Clear Screen)";
            labelStartAddress.Text = "Start Address";
            labelStartAdd.Text = "Start Address";
            ToolCannotBeFound = "Tool not found.";
            macroDataFileNotFound = "Macro Data File Not Found.";
            vCOMMapClearToolStripMenuItem.Text = "Reset VCOM USB Mapping";
            toolStripMenuItem5.Text = "Change Touch Threshold";

            groupBox2.Text = "Map (Enter or Mouse double click)";
            copyFilesToWorkFolderToolStripMenuItem.Text = "Collect files";

            saveTreeToolStripMenuItem.Text = "&Save Tree";

            contextMenuStrip1.Items[0].Text = "Add Folder";
            contextMenuStrip1.Items[1].Text = "Add File(s)";
            // As in the Japanese version, item 2 of contextMenuStrip1 keeps its caption.
            contextMenuStrip1.Items[3].Text = "Delete";
            addFilesToolStripMenuItem1.Text = "Add File(s)";

            btnCmdClear.Text = "Clear";
            buttonReadClear.Text = "Clear";
            groupBoxReadOut.Text = "Read out";
            btnCmdSend.Text = "Send Command";
            groupBox3.Text = "Commander";

            // Repeats the caption already set for toolStripMenuItem5, with the same text.
            toolStripMenuItem5.Text = "Change Touch Threshold";

            touchSettingPackageDataToolStripMenuItem.Text = "Touch Setting Package Data";
            storeToolStripMenuItem.Text = "Store";
            changeMemoeySwitchToolStripMenuItem.Text = "Change Memory Switch";
            packageToolStripMenuItem.Text = "Set Factory Default";
            package1ToolStripMenuItem.Text = "Set Package1";
            package2ToolStripMenuItem.Text = "Set Package2";
            package3ToolStripMenuItem.Text = "Set Package3";
            setPackage4ToolStripMenuItem.Text = "Set Package4";
            touchSettingPackageSelectionToolStripMenuItem.Text = "Select A Package";
            toolStripMenuItem9.Text = "Factory Default";
            no1ToolStripMenuItem.Text = "Package 1";
            no2ToolStripMenuItem1.Text = "Package 2";
            no3ToolStripMenuItem1.Text = "Package 3";
            no4ToolStripMenuItem1.Text = "Package 4";

            buttonAbort.Text = "Abort";

            LabelImageResolution.Text = "Resolution (XxY)";
            memorySwitchesToolStripMenuItem.Text = "Memory Switches";

        }

        /// <summary>
        /// ”日本語" が選ばれたとき・
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void japaneseToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
           

            // Only the checked transition acts: English is unchecked and the Japanese captions are
            // applied. Unchecking this item does nothing here.
            if (japaneseToolStripMenuItem.Checked)
            {
                englishToolStripMenuItem.Checked = false;
                chengeLang_JPN();
            }

        }

        private void englishToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
 

            // Mirrors the Japanese handler, so whichever item is checked last unchecks the other
            // and sets its captions.
            if (englishToolStripMenuItem.Checked)
            {
                japaneseToolStripMenuItem.Checked = false;
                changeLang_ENG();
            }
        }
    }
}
