using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace installer.tests
{
    // Runs main in a new working folder whose drives/ holds the stand-in drives sd1 and sd2 (1 MiB of 0xAA each),
    // and answers the dialogs it shows with the steps given to then(), as a user would.
    public class formTest
    {
        protected string drives;
        protected main form;
        protected List<string> seen;
        private Queue<Action<Form>> steps;
        private System.Windows.Forms.Timer answerer;
        private Form answered;
        private int answering;
        private string home, dir;

        [SetUp]
        public void makeFolder()
        {
            home = Environment.CurrentDirectory;
            seen = new List<string>();
            steps = new Queue<Action<Form>>();
            answering = 0;
            dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            drives = Path.Combine(dir, "drives");
            Directory.CreateDirectory(drives);
            addDrive("sd1");
            addDrive("sd2");
            Environment.CurrentDirectory = dir;
            Environment.SetEnvironmentVariable("USBIT32_DRIVES", drives);
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            answerer = new System.Windows.Forms.Timer();
            answerer.Interval = 50;
            answerer.Tick += answer;
            answerer.Start();
        }

        [TearDown]
        public void removeFolder()
        {
            answerer.Dispose();
            List<Form> forms = new List<Form>();
            foreach (Form open in Application.OpenForms)
            {
                forms.Add(open);
            }
            forms.ForEach(open => open.Dispose());
            Environment.CurrentDirectory = home;
            Directory.Delete(dir, true);
        }

        protected void addDrive(string name)
        {
            File.WriteAllBytes(Path.Combine(drives, name + ".img"), filled(1 << 20));
        }

        protected static byte[] filled(int size)
        {
            byte[] bytes = new byte[size];
            for (int i = 0; i < size; i++)
            {
                bytes[i] = 0xAA;
            }
            return bytes;
        }

        protected main open()
        {
            form = new main();
            form.Show();
            return form;
        }

        protected T control<T>(string name) where T : Control
        {
            return (T)find(form, name);
        }

        protected static Control find(Control parent, string name)
        {
            return parent.Controls.Find(name, true)[0];
        }

        protected static void click(Control control)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
        }

        // The next dialog: do step on it.
        protected void then(Action<Form> step)
        {
            steps.Enqueue(step);
        }

        // The next dialog: note its title and press its button.
        protected void then(string button)
        {
            then(dialog =>
            {
                seen.Add(dialog.Text);
                foreach (Control control in dialog.Controls)
                {
                    if (control is Button && control.Text.Replace("&", "") == button)
                    {
                        ((Button)control).PerformClick();
                    }
                }
            });
        }

        // Lets main run until every step was taken.
        protected void pump()
        {
            DateTime deadline = DateTime.Now.AddSeconds(30);
            while ((steps.Count > 0 || answering > 0) && DateTime.Now < deadline)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.AreEqual(0, steps.Count, "dialogs left unanswered");
        }

        private void answer(object sender, EventArgs e)
        {
            foreach (Form dialog in Application.OpenForms)
            {
                // a dialog still looks open until its answer has run, a worker's even after it: answer each one once
                if (!(dialog is main) && dialog != answered && dialog.Visible && steps.Count > 0)
                {
                    answered = dialog;
                    Action<Form> step = steps.Dequeue();
                    // a dialog that a worker shows is answered on the worker's thread
                    Interlocked.Increment(ref answering);
                    dialog.BeginInvoke(new MethodInvoker(() =>
                    {
                        step(dialog);
                        Interlocked.Decrement(ref answering);
                    }));
                    return;
                }
            }
        }
    }
}
