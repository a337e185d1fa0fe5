using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Act.Framework.Contacts;
using Act.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    // Drives modal windows from a timer on the UI thread, and makes a host window to test in.
    internal static class Ui
    {
        // Windows that a step closed, which may stay a moment before their modal loop ends.
        private static readonly HashSet<Form> dismissed = new HashSet<Form>();

        // Runs show, which opens modal windows, while a timer hands the steps, one at a time, to the
        // newest window's message loop, so a step that opens a window by mistake blocks no tick; a
        // step that returns false is tried again. A window opened after the last step, or a step or
        // window that is not done 30 seconds after the step before, fails the test, and every window
        // it opened is hidden, which ends their modal loops.
        public static void Modal(Action show, params Func<Form, bool>[] steps)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            HashSet<Form> before = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            HashSet<Form> acted = new HashSet<Form>();
            dismissed.Clear();
            int next = 0;
            bool running = false, done = false;
            Exception failure = null;
            DateTime deadline = DateTime.Now.AddSeconds(30);
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                List<Form> opened = Application.OpenForms.Cast<Form>().Where(x => !before.Contains(x) && x.Visible).ToList();
                Form top = opened.LastOrDefault();
                if (top == null) return;
                if (failure == null && DateTime.Now > deadline)
                {
                    failure = new TimeoutException(next < steps.Length ? "Step " + next + " did not finish" : top.Text + " did not close");
                }
                else if (failure == null && !running && next >= steps.Length && !acted.Contains(top) && !dismissed.Contains(top))
                {
                    failure = new Exception("Unexpected window: " + top.Text + " " + MessageText(top));
                }
                if (failure != null)
                {
                    opened.ForEach(x => x.Hide());
                    return;
                }
                if (running || next >= steps.Length || dismissed.Contains(top)) return;
                running = true;
                top.BeginInvoke((MethodInvoker)delegate
                {
                    try
                    {
                        if (!done && failure == null && steps[next](top))
                        {
                            acted.Add(top);
                            next++;
                            deadline = DateTime.Now.AddSeconds(30);
                        }
                    }
                    catch (Exception ex)
                    {
                        if (failure == null) failure = new Exception(top.GetType().Name + ": " + ex.Message, ex);
                    }
                    running = false;
                });
            };
            timer.Start();
            try
            {
                show();
            }
            finally
            {
                done = true;
                timer.Dispose();
                SynchronizationContext.SetSynchronizationContext(previous);
            }
            if (failure != null) throw new Exception(failure.Message, failure);
            Assert.Equal(steps.Length, next);
        }

        public static Func<Form, bool> Do(Action<Form> action)
        {
            return delegate(Form form) { action(form); return true; };
        }

        // Waits for a message box, checks its text and closes it with its own button.
        public static Func<Form, bool> MessageBox(string expectedStart)
        {
            return delegate(Form box)
            {
                if (MessageText(box).Length == 0) return false;
                Assert.StartsWith(expectedStart, MessageText(box));
                dismissed.Add(box);
                ((Button)box.AcceptButton).PerformClick();
                return true;
            };
        }

        // Clicks after the step returns, for a click that opens a modal window.
        public static void Click(Button button)
        {
            button.BeginInvoke((MethodInvoker)button.PerformClick);
        }

        public static string MessageText(Form form)
        {
            FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            return field == null ? "" : (string)field.GetValue(form);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true).Single();
        }

        public static object Get(object target, string field)
        {
            return target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
        }

        public static void Set(object target, string field, object value)
        {
            target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
        }

        public static object Call(object target, string method, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        // Lets the window's queued messages run.
        public static void Pump(Func<bool> until = null)
        {
            DateTime deadline = DateTime.Now.AddSeconds(5);
            do
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            while (until != null && !until() && DateTime.Now < deadline);
        }

        // The host window, its workgroup files in a folder of its own, and a current contact whose
        // "Whiteboard" field holds the text given (no such field where it is null).
        public static ActApplication Host(string whiteboard = "")
        {
            ActApplication app = new ActApplication();
            string root = Path.Combine(Path.GetTempPath(), "ActPluginTests", Guid.NewGuid().ToString("N"));
            app.ActFramework.SupplementalFileManager.Workgroup.RootFolder = root;
            Contact contact = app.ActFramework.Contacts.CreateContact();
            if (whiteboard != null)
            {
                ContactFieldDescriptor field = new ContactFieldDescriptor("Whiteboard", "WHITEBOARD");
                app.ActFramework.Contacts.FieldDescriptors.Add(field);
                field.SetValue(contact, whiteboard);
            }
            contact.Update();
            app.ApplicationState.CurrentContact = contact;
            return app;
        }
    }
}
