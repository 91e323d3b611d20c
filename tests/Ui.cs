using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Runs test code on one UI thread and answers the windows it opens, the way a user would:
    /// a timer hands each open window to the answers queued for it, in order. Message boxes
    /// and dialogs nobody expected are noted in Unexpected and cancelled.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private static readonly List<KeyValuePair<Func<Form, bool>, Action<Form>>> answers = new List<KeyValuePair<Func<Form, bool>, Action<Form>>>();
        private static readonly List<Func<Form, bool>> running = new List<Func<Form, bool>>();
        public static readonly List<string> Unexpected = new List<string>();
        public static readonly List<string> Messages = new List<string>();

        static Ui()
        {
            // The editor finds Layouts beside the program it runs in; here that is the test host,
            // so it is pointed at the copy in the test output folder.
            typeof(MobileSiteEditor.ctrlLayoutManager).GetField("LayoutFolder").SetValue(null, System.IO.Path.Combine(Environment.CurrentDirectory, "Layouts"));
            Thread thread = new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                    action();
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>Runs the action on the UI thread and waits for it; fails when a window
        /// nobody expected opened meanwhile.</summary>
        public static void Run(Action action)
        {
            Exception error = null;
            Unexpected.Clear();
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    // A message loop that ended (a program's start) leaves a dead context and
                    // stopped timers behind, so each run gets its own.
                    SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
                    timer.Tick += (s, e) => Answer();
                    timer.Start();
                    try { action(); }
                    catch (Exception e) { error = e; }
                    finally { timer.Dispose(); answers.Clear(); running.Clear(); done.Set(); }
                });
                done.Wait();
            }
            if (error != null)
                throw new Exception(error.Message, error);
            if (Unexpected.Count > 0)
                throw new Exception("Unexpected windows: " + string.Join(" | ", Unexpected));
        }

        /// <summary>Queues the answer to the next open window of type T.</summary>
        public static void On<T>(Action<T> answer) where T : Form
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(f => f is T, f => answer((T)f)));
        }

        /// <summary>Lets windows of type T, which close by themselves, run unanswered.</summary>
        public static void Let<T>() where T : Form
        {
            running.Add(f => f is T);
        }

        /// <summary>Queues the answer to the next message box, noting its text in Messages.</summary>
        public static void OnMessage(DialogResult result)
        {
            answers.Add(new KeyValuePair<Func<Form, bool>, Action<Form>>(IsMessageBox, f => { Messages.Add(MessageText(f)); f.DialogResult = result; }));
        }

        /// <summary>Pumps the UI thread's messages until the condition holds (10 s at most).</summary>
        public static void WaitFor(Func<bool> condition)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            if (!condition())
                throw new TimeoutException();
        }

        public static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static T Field<T>(object owner, string name)
        {
            return (T)Field(owner, name);
        }

        public static void Call(object owner, string method, params object[] args)
        {
            try
            {
                owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(owner, args);
            }
            catch (TargetInvocationException e)
            {
                throw e.InnerException;
            }
        }

        /// <summary>Clicks the named button of a window, or calls its named click handler.</summary>
        public static void Click(object owner, string name)
        {
            object target = Field(owner, name);
            if (target is Button)
                ((Button)target).PerformClick();
            else if (owner.GetType().GetMethod(name + "_Click", BindingFlags.Instance | BindingFlags.NonPublic) != null)
                Call(owner, name + "_Click", target, EventArgs.Empty);
            else
                Call(owner, name + "_LinkClicked", target, null);
        }

        public static void Type(object owner, string textBox, string text)
        {
            Field<TextBox>(owner, textBox).Text = text;
        }

        private static bool IsMessageBox(Form f)
        {
            return f.GetType().Name == "MessageBoxForm";
        }

        private static string MessageText(Form f)
        {
            return (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
        }

        private static void Answer()
        {
            List<Form> open = new List<Form>();
            foreach (Form f in Application.OpenForms)
                if (f.Visible)
                    open.Add(f);
            open.Reverse();
            foreach (Form f in open)
            {
                if (running.Exists(r => r(f)))
                    continue;
                if (answers.Count > 0 && answers[0].Key(f))
                {
                    Action<Form> answer = answers[0].Value;
                    answers.RemoveAt(0);
                    // Run after this tick, so that a window the answer opens is answered in turn.
                    f.BeginInvoke(answer, f);
                    return;
                }
                if (IsMessageBox(f) || f.Modal)
                {
                    Unexpected.Add(IsMessageBox(f) ? MessageText(f) : f.GetType().Name);
                    f.DialogResult = DialogResult.Cancel;
                    return;
                }
            }
        }
    }
}
