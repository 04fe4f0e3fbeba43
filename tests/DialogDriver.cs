// Test helper: runs a test body on its own STA thread and answers, in order, the modal dialogs it opens
// (own forms, MessageBox, Open/SaveFileDialog as Mono's Windows Forms draws them).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QuavoRia.Tests
{
    public static class DialogDriver
    {
        static readonly Queue<Action<Form>> handlers = new Queue<Action<Form>>();
        static readonly List<Form> handled = new List<Form>();
        static readonly List<Exception> errors = new List<Exception>();

        // Texts of the message boxes answered with AnswerMessage, in order.
        public static readonly List<string> Messages = new List<string>();

        // Queues a handler for the next modal window, which must be a T; the handler closes it (DialogResult, Click...).
        public static void Expect<T>(Action<T> handler) where T : Form
        {
            handlers.Enqueue(f => handler(f as T ?? throw Unexpected(f, typeof(T).Name)));
        }

        // Next modal window is a MessageBox: records its text and answers it.
        public static void AnswerMessage(DialogResult answer)
        {
            Expect<Form>(f =>
            {
                Messages.Add((string)(f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic) ?? throw Unexpected(f, "MessageBox")).GetValue(f));
                f.DialogResult = answer;
            });
        }

        // Next modal window is an Open/SaveFileDialog: types the path in its file name box and presses Open/Save.
        public static void AnswerFile(string path)
        {
            Expect<Form>(f =>
            {
                (Find<ComboBox>(f, c => c.DropDownStyle == ComboBoxStyle.DropDown) ?? throw Unexpected(f, "file dialog")).Text = path;
                ((Button)f.AcceptButton).PerformClick();
            });
        }

        // First control of type T under root (depth first) matching the condition.
        public static T Find<T>(Control root, Func<T, bool> match = null) where T : Control
        {
            foreach (Control c in root.Controls)
            {
                var found = c is T t && (match == null || match(t)) ? t : Find(c, match);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        // Clicks the button with this text (or Name) under root.
        public static void Click(Control root, string text)
        {
            (Find<Button>(root, b => b.Text == text || b.Name == text) ?? throw new Exception("No button '" + text + "' in '" + root.Text + "'")).PerformClick();
        }

        static Exception Unexpected(Form f, string expected)
        {
            return new Exception("Expected " + expected + ", got " + f.GetType().Name + " '" + f.Text + "'");
        }

        // Runs body on a new STA thread, answering modal windows with the queued handlers. Throws if the body or a
        // handler throws, a modal window comes with no handler left, a handler is left unused, or it takes too long.
        public static void Run(Action body, int timeoutMs = 20000)
        {
            handled.Clear();
            errors.Clear();
            Messages.Clear();
            var deadline = DateTime.Now.AddMilliseconds(timeoutMs);
            var thread = new Thread(() =>
            {
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) => Tick(deadline);
                timer.Start();
                try
                {
                    body();
                }
                catch (Exception ex)
                {
                    errors.Add(ex);
                }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            if (!thread.Join(timeoutMs + 5000))
            {
                errors.Add(new TimeoutException("Test body still running after " + timeoutMs + " ms"));
            }
            if (handlers.Count > 0)
            {
                errors.Add(new Exception(handlers.Count + " expected dialog(s) never appeared"));
                handlers.Clear();
            }
            if (errors.Count > 0)
            {
                ExceptionDispatchInfo.Capture(errors[0]).Throw();
            }
        }

        static void Tick(DateTime deadline)
        {
            foreach (var f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.Modal && !handled.Contains(f)).ToList())
            {
                handled.Add(f);
                EventHandler hidden = null;
                f.VisibleChanged += hidden = (s, e) => { handled.Remove(f); f.VisibleChanged -= hidden; };
                var handler = handlers.Count > 0 ? handlers.Dequeue() : g => throw Unexpected(g, "no dialog");
                // Run later from the message loop, so this tick returns and the timer keeps serving nested dialogs.
                f.BeginInvoke((Action)(() =>
                {
                    try
                    {
                        handler(f);
                    }
                    catch (Exception ex)
                    {
                        errors.Add(ex);
                        f.Close();
                    }
                }));
            }
            if (DateTime.Now > deadline)
            {
                errors.Add(new TimeoutException("Dialogs still open after the timeout"));
                Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList().ForEach(f => f.Close());
            }
        }
    }
}
