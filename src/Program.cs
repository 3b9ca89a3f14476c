using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace GTPacker
{
    /// <summary>
    /// Picture Box Class
    /// </summary>
    class myPictureBox : PictureBox
    {

            /// <summary>
            /// Adds nothing to PictureBox; the constructor only runs the base initialisation.
            /// </summary>
            public myPictureBox(){
            }
    }
    static class Program
    {       

        /// <summary>
        /// Copies every file under path2files, including subfolders, into one flat "--Copy--"
        /// folder beside it. A name already there is skipped, so when subfolders share a file name
        /// only the first copy is kept. A drive root has no Parent, so it throws here.
        /// </summary>
        static bool copyFiles(string path2files)
        {
            DirectoryInfo fromDir = new DirectoryInfo(path2files);

            string toDir = Path.Combine(fromDir.Parent.FullName , "--Copy--");
            if (!Directory.Exists(toDir))
            {
                Directory.CreateDirectory(toDir);
            }

            // AllDirectories walks the whole tree, so a large folder is read in full before any
            // copy starts.
            System.IO.FileInfo[] files = fromDir.GetFiles("*", System.IO.SearchOption.AllDirectories);

            string tName;
            foreach (System.IO.FileInfo file in files)
            {
                tName = Path.Combine(toDir,file.Name);
                if (!File.Exists(tName))
                {
                      file.CopyTo(tName , true);
                 }
            }
            // Every path that gets this far reports success.
            return true;
        }


        /// <summary>
        /// Application main
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // With a folder argument the tool copies files and exits without showing the form. Any
            // exception, such as a missing folder, goes to the error output and ends it with exit
            // code 1, still with no window.
            if (args.Length > 0)
            {
                try
                {
                    if (!copyFiles(args[0]))
                    {
                        Application.Run(new Form1());
                        return;
                    }
                    else
                    {
                        return;
                    }


                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                    Environment.ExitCode = 1;
                    return;
                }
            }

                // Reached only when no argument was given.
                Application.Run(new Form1());


        }
    }
}
