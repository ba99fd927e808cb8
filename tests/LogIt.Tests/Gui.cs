using System;
using System.Collections;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LogItInstall1;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace LogIt.Tests
{
    /// <summary>
    /// Runs every test's forms on one UI thread, finds controls by name, answers dialogs while
    /// they are open, and starts each test behind the trial check with an empty data folder, in a
    /// registry of the tests' own.
    /// </summary>
    static class Gui
    {
        static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();

        static Exception uiFailure;

        static Gui()
        {
            // An exception in an event handler fails the running test instead of ending the loop.
            Application.ThreadException += (s, e) => uiFailure = e.Exception;
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", newDir());
            Thread ui = new Thread(() => { foreach (Action a in work.GetConsumingEnumerable()) a(); });
            ui.IsBackground = true;
            ui.SetApartmentState(ApartmentState.STA);
            ui.Start();
        }

        public static string newDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "logit-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static void run(Action test)
        {
            Exception failure = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    uiFailure = null;
                    try { test(); }
                    catch (Exception e) { failure = e; }
                    finally { closeAll(); failure = failure ?? uiFailure; done.Set(); }
                });
                done.Wait();
            }
            if (failure != null) throw new Exception("UI thread: " + failure.Message, failure);
        }

        static void closeAll()
        {
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form f = Application.OpenForms[i];
                if (!(f is LogIt)) f.Dispose();
            }
        }

        /// <summary>
        /// Passes the start's trial check as an installed copy does: the installer writes the
        /// trial start when there is none, and closing About must leave the main form.
        /// </summary>
        static void start()
        {
            new Installer1().Install(new Hashtable());
            LogIt main = LogIt.instance();
            About about = new About(main);
            about.Show();
            about.Close();
            if (main.IsDisposed) throw new InvalidOperationException("The trial has run out.");
        }

        /// <summary>
        /// Behind the trial check, a new data folder and a DataProcessor that has not read it yet,
        /// as at a first start.
        /// </summary>
        public static string freshData()
        {
            start();
            string home = newDir();
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            typeof(DataProcessor).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            return Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "LogIt! Time Logger", "data")).FullName;
        }

        public static string dataFile(string dataDir)
        {
            return Path.Combine(dataDir, "logitdata.data");
        }

        public static T find<T>(Control root, string name) where T : Control
        {
            Control[] found = root.Controls.Find(name, true);
            if (found.Length == 0) throw new ArgumentException(name + " is not on " + root.Name + (root.IsDisposed ? ", which is disposed" : ""));
            return (T)found[0];
        }

        public static T field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Once a form that matches opens, hands it to act; the returned holder tells whether it
        /// did. Used for modal dialogs and message boxes, which block the caller until closed.
        /// </summary>
        public static Func<bool> whenOpen(Func<Form, bool> match, Action<Form> act)
        {
            bool seen = false;
            System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
            t.Interval = 50;
            t.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms)
                {
                    if (f.Visible && match(f))
                    {
                        t.Stop();
                        seen = true;
                        act(f);
                        return;
                    }
                }
            };
            t.Start();
            return () => seen;
        }

        /// <summary>
        /// Closes the next message box with the given caption (Mono's MessageBoxForm) and returns
        /// its text through the holder.
        /// </summary>
        public static Func<string> answerMessage(string caption)
        {
            string text = null;
            whenOpen(f => f.Text == caption && f.GetType().Name == "MessageBoxForm", f =>
            {
                text = field<string>(f, "msgbox_text");
                f.Close();
            });
            return () => text;
        }
    }
}
