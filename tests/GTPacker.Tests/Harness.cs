using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using GTPacker;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GTPacker.Tests
{
    /// <summary>
    /// Runs every test on one UI thread, reaches Form1's private members by reflection, and
    /// closes every modal window a job opens (message boxes are recorded, file dialogs answered
    /// from FileAnswers), so that no test can hang.
    /// </summary>
    public static class Harness
    {
        private static Thread thread;
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static System.Windows.Forms.Timer closer;

        /// <summary>Text of every message box closed since the test began.</summary>
        public static List<string> Messages = new List<string>();
        /// <summary>Answers for the next file dialogs; null cancels one.</summary>
        public static Queue<string> FileAnswers = new Queue<string>();
        /// <summary>Called for each other open window; true leaves it open.</summary>
        public static Func<Form, bool> OnForm;

        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static void Run(Action test)
        {
            lock (work)
            {
                if (thread == null)
                {
                    thread = new Thread(() =>
                    {
                        // As Application.Run does, so that awaits come back to this thread.
                        SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                        foreach (Action a in work.GetConsumingEnumerable()) a();
                    });
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            Exception error = null;
            ManualResetEventSlim done = new ManualResetEventSlim();
            work.Add(() =>
            {
                string directory = Path.Combine(Path.GetTempPath(), "gtpacker-" + Guid.NewGuid().ToString("N"));
                Directory.CreateDirectory(directory);
                Directory.SetCurrentDirectory(directory);
                Messages.Clear();
                FileAnswers.Clear();
                OnForm = null;
                // Mono's file dialogs remember recent files and the last folder across runs; a
                // folder removed since then stalls them, so each test starts with none.
                typeof(Form).Assembly.GetType("System.Windows.Forms.MWFConfig").GetMethod("RemoveClass", All).Invoke(null, new object[] { "FileDialog" });
                Environment.SetEnvironmentVariable("QUARETIA_DISPLAY", "127.0.0.1:1");
                if (closer == null)
                {
                    closer = new System.Windows.Forms.Timer();
                    closer.Interval = 50;
                    closer.Tick += CloseDialogs;
                    closer.Start();
                }
                try { test(); }
                catch (Exception e) { error = e; }
                finally
                {
                    foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    {
                        f.Close();
                        f.Dispose();
                    }
                    Directory.SetCurrentDirectory(Path.GetTempPath());
                    try { Directory.Delete(directory, true); }
                    catch (IOException) { }
                    done.Set();
                }
            });
            if (!done.Wait(TimeSpan.FromSeconds(90)))
                throw new TimeoutException("UI test did not finish");
            if (error != null)
                ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void CloseDialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is Form1 || !f.Visible || (OnForm != null && OnForm(f)))
                    continue;
                FieldInfo owner = f.GetType().GetField("owner", All);
                FileDialog dialog = owner == null ? null : owner.GetValue(f) as FileDialog;
                if (dialog != null)
                {
                    // Answered after this tick, so that a message box the dialog opens is closed too.
                    if (f.Tag == null)
                    {
                        f.Tag = "answered";
                        string answer = FileAnswers.Count > 0 ? FileAnswers.Dequeue() : null;
                        f.BeginInvoke((Action)(() =>
                        {
                            if (answer != null)
                                ((ComboBox)Get(dialog, "fileNameComboBox")).Text = answer;
                            Invoke(dialog, answer == null ? "OnClickCancelButton" : "OnClickOpenSaveButton", null, EventArgs.Empty);
                            f.Tag = null;
                        }));
                    }
                    continue;
                }
                FieldInfo text = f.GetType().GetField("msgbox_text", All);
                Messages.Add(text == null ? f.Text : (string)text.GetValue(f));
                f.Close();
            }
        }

        /// <summary>Makes Form1 as Program.Main does and shows it, so Form1_Load runs.</summary>
        public static Form1 NewForm()
        {
            Form1 form = new Form1();
            form.Show();
            Pump(100);
            return form;
        }

        public static void Pump(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            do
            {
                Application.DoEvents();
                Thread.Sleep(5);
            } while (watch.ElapsedMilliseconds < milliseconds);
        }

        /// <summary>Pumps until condition holds or the time runs out.</summary>
        public static bool PumpUntil(Func<bool> condition, int milliseconds = 10000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(5);
            }
            return true;
        }

        public static object Get(object o, string name)
        {
            Type t = o.GetType();
            for (; t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, All);
                if (f != null)
                    return f.GetValue(o);
                PropertyInfo p = t.GetProperty(name, All);
                if (p != null)
                    return p.GetValue(o);
            }
            throw new MissingMemberException(o.GetType().Name, name);
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Get(o, name);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        public static object Invoke(object o, string name, params object[] args)
        {
            MethodInfo m = null;
            for (Type t = o.GetType(); m == null; t = t.BaseType)
                m = t.GetMethods(All).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
            try
            {
                return m.Invoke(o, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        public static TreeNode Root(Form1 form, string name)
        {
            return Get<TreeView>(form, "treeView1").Nodes.Find(name, false)[0];
        }

        /// <summary>Selects node and clicks the tree, as a user's click does.</summary>
        public static void Click(Form1 form, TreeNode node)
        {
            TreeView tree = Get<TreeView>(form, "treeView1");
            tree.SelectedNode = node;
            Invoke(form, "treeView1_Click_1", tree, EventArgs.Empty);
            Pump(50);
        }

        /// <summary>Drops files on the selected node as the shell does.</summary>
        public static void Drop(Form1 form, TreeNode target, params string[] paths)
        {
            TreeView tree = Get<TreeView>(form, "treeView1");
            tree.SelectedNode = target;
            DataObject data = new DataObject(DataFormats.FileDrop, paths);
            Invoke(form, "treeView1_DragDrop", tree, new DragEventArgs(data, 0, 0, 0, DragDropEffects.All, DragDropEffects.Move));
        }

        public static string TempDir()
        {
            string directory = Path.Combine(Directory.GetCurrentDirectory(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            return directory;
        }
    }

    /// <summary>
    /// A loopback TCP listener of the test's own that stands for the display: it keeps every byte
    /// the program sends and answers with Reply, and QUARETIA_DISPLAY points at it.
    /// </summary>
    public class Listener : IDisposable
    {
        private readonly TcpListener listener;
        private readonly List<byte> received = new List<byte>();
        /// <summary>Given all bytes received so far on a connection, what to answer (or null).</summary>
        public Func<List<byte>, byte[]> Reply;

        public Listener()
        {
            listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("QUARETIA_DISPLAY", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public byte[] Received
        {
            get { lock (received) return received.ToArray(); }
        }

        private void Accept()
        {
            try
            {
                while (true)
                {
                    // One link at a time, in order, as a serial port carries it.
                    Serve(listener.AcceptTcpClient());
                }
            }
            catch (Exception) { }
        }

        private void Serve(TcpClient client)
        {
            List<byte> connection = new List<byte>();
            byte[] buffer = new byte[65536];
            try
            {
                NetworkStream stream = client.GetStream();
                int n;
                while ((n = stream.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (received) received.AddRange(buffer.Take(n));
                    connection.AddRange(buffer.Take(n));
                    byte[] answer = Reply == null ? null : Reply(connection);
                    if (answer != null)
                        stream.Write(answer, 0, answer.Length);
                }
            }
            catch (Exception) { }
        }

        public void Dispose()
        {
            listener.Stop();
            Environment.SetEnvironmentVariable("QUARETIA_DISPLAY", "127.0.0.1:1");
        }
    }
}
