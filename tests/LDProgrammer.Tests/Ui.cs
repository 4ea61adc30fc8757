using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// One main window serves every test, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LDProgrammer.Tests
{
    /// <summary>
    /// Starts the program as Program.Main does, on its own UI thread, and runs test steps there.
    /// Modal dialogs are answered by the handlers a test queues with Answer; message boxes are
    /// closed and their text kept in Messages.
    /// </summary>
    public static class Ui
    {
        public static readonly List<string> Messages = new List<string>();
        static readonly List<KeyValuePair<Type, Action<Form>>> answers = new List<KeyValuePair<Type, Action<Form>>>();
        static readonly HashSet<Form> answered = new HashSet<Form>();
        static readonly Queue<KeyValuePair<DialogResult, Action>> replies = new Queue<KeyValuePair<DialogResult, Action>>();
        static readonly Queue<string> files = new Queue<string>();
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        static Ui()
        {
            ManualResetEvent ready = new ManualResetEvent(false);
            Thread thread = new Thread(() =>
            {
                clsItemList.clsItem_Init();
                Program.App = new frmMain();
                Program.App.Shown += (s, e) => ready.Set();
                System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += Answer_Dialogs;
                timer.Start();
                Application.Run(Program.App);
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
        }

        public static frmMain App { get { return Program.App; } }

        public static void Run(Action a)
        {
            Run<object>(() => { a(); return null; });
        }

        public static T Run<T>(Func<T> f)
        {
            T result = default(T);
            Exception error = null;
            Program.App.Invoke(new Action(() =>
            {
                try { result = f(); }
                catch (Exception e) { error = e; }
            }));
            if (error != null)
            {
                throw new Exception("on the UI thread: " + error.Message, error);
            }
            return result;
        }

        /// <summary>
        /// Queues an answer for the next visible dialog of type T.
        /// </summary>
        public static void Answer<T>(Action<T> act) where T : Form
        {
            lock (answers)
            {
                answers.Add(new KeyValuePair<Type, Action<Form>>(typeof(T), f => act((T)f)));
            }
        }

        /// <summary>
        /// Queues the button (Yes, OK, ...) that answers the next message box, and what runs on the
        /// UI thread just before; a message box with no queued reply is closed.
        /// </summary>
        public static void Reply(DialogResult button, Action before = null)
        {
            lock (replies)
            {
                replies.Enqueue(new KeyValuePair<DialogResult, Action>(button, before));
            }
        }

        /// <summary>
        /// Queues the path that answers the next file dialog (Open or Save).
        /// </summary>
        public static void File(string path)
        {
            lock (files)
            {
                files.Enqueue(path);
            }
        }

        static void Answer_File(Form f, string path)
        {
            f.Controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
            f.Controls.OfType<Button>().First(b => b.Text == "Save" || b.Text == "Open").PerformClick();
        }

        static void Answer_Dialogs(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Visible || answered.Contains(f))
                {
                    continue;
                }
                if (f.GetType().Name == "MessageBoxForm")
                {
                    answered.Add(f);
                    Messages.Add(string.Join(" ", f.Controls.Cast<Control>().Select(c => c.Text)) + " " + Get(f, "msgbox_text"));
                    lock (replies)
                    {
                        if (replies.Count > 0)
                        {
                            KeyValuePair<DialogResult, Action> reply = replies.Dequeue();
                            if (reply.Value != null) reply.Value();
                            f.DialogResult = reply.Key;
                            continue;
                        }
                    }
                    f.Close();
                    continue;
                }
                Action<Form> act = null;
                lock (files)
                {
                    if (f.GetType().Name == "DialogForm" && files.Count > 0)
                    {
                        string path = files.Dequeue();
                        act = d => Answer_File(d, path);
                    }
                }
                lock (answers)
                {
                    int i = answers.FindIndex(a => a.Key == f.GetType());
                    if (act == null && i >= 0)
                    {
                        act = answers[i].Value;
                        answers.RemoveAt(i);
                    }
                }
                if (act != null)
                {
                    // Posted, so that the timer goes on answering the dialogs the answer opens.
                    answered.Add(f);
                    f.BeginInvoke(act, f);
                }
            }
        }

        /// <summary>
        /// Opens a form through a menu of the main window and returns it once it is shown.
        /// </summary>
        public static T Menu<T>(string handler) where T : Form
        {
            T form = null;
            Answer<T>(f => form = f);
            App.BeginInvoke(new Action(() => Click(App, handler)));
            Assert.True(Wait(() => form != null), handler);
            return form;
        }

        /// <summary>
        /// A private field or property of the program's object.
        /// </summary>
        public static object Get(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, Any);
                if (fi != null) return fi.GetValue(o);
                PropertyInfo pi = t.GetProperty(name, Any);
                if (pi != null) return pi.GetValue(o);
            }
            return null;
        }

        public static T Get<T>(object o, string name)
        {
            return (T)Get(o, name);
        }

        /// <summary>
        /// Calls a private method of the program's object, e.g. a click handler.
        /// </summary>
        public static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo mi = t.GetMethods(Any).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (mi != null) return mi.Invoke(o, args);
            }
            throw new MissingMethodException(o.GetType().Name, name);
        }

        /// <summary>
        /// Clicks a handler with the usual (sender, EventArgs) pair.
        /// </summary>
        public static void Click(object o, string handler)
        {
            Call(o, handler, o, EventArgs.Empty);
        }

        /// <summary>
        /// A key pressed on a form: its KeyDown event fires, as the keyboard would fire it.
        /// </summary>
        public static void Key(Form f, Keys keys)
        {
            Run(() => Call(f, "OnKeyDown", new KeyEventArgs(keys)));
            // The editor drops keys that come within 20 ms of the previous one.
            Thread.Sleep(40);
        }

        /// <summary>
        /// Mouse and keys through the X server (xdotool), as a user gives them.
        /// </summary>
        public static void X(string args)
        {
            // bounded: once in a while Mono misses the exit of a child and would wait for ever
            System.Diagnostics.Process.Start("xdotool", args).WaitForExit(5000);
        }

        /// <summary>
        /// The mouse moved to the middle of the control, then the click given (xdotool's words).
        /// </summary>
        public static void Click_Middle(Control c, string click = "click 1")
        {
            System.Drawing.Point p = Run(() => c.PointToScreen(new System.Drawing.Point(c.Width / 2, c.Height / 2)));
            X("mousemove " + p.X + " " + p.Y + " " + click);
        }

        /// <summary>
        /// Waits until the condition holds, checking it on the UI thread.
        /// </summary>
        public static bool Wait(Func<bool> cond, int ms = 5000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                if (Run(cond)) return true;
                Thread.Sleep(50);
            }
            return false;
        }

        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "ldp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }
    }
}
