using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace UFC_GUI.Tests
{
    /// <summary>
    /// Runs each test in a folder of its own, where socat's virtual cable links COM1 for the form
    /// to "meter", the end that the test holds. The form is shown and driven through its controls.
    /// </summary>
    public abstract class CableTest : IDisposable
    {
        protected readonly Process Socat;
        protected Mainform Form;
        readonly FileStream meter;
        readonly List<byte> received = new List<byte>();

        protected CableTest()
        {
            Directory.SetCurrentDirectory(Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName);
            Socat = Process.Start("socat", "pty,raw,echo=0,link=COM1 pty,raw,echo=0,link=meter");
            Assert.True(PumpUntil(() => File.Exists("COM1") && File.Exists("meter")));
            meter = new FileStream("meter", FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            Thread reader = new Thread(() =>
            {
                byte[] chunk = new byte[64];
                int count;
                try
                {
                    while ((count = meter.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        lock (received) received.AddRange(chunk.Take(count));
                    }
                }
                catch (IOException)
                {
                }
            });
            reader.IsBackground = true;
            reader.Start();
            Form = NewForm();
        }

        public void Dispose()
        {
            // A message box that a failing test left open would hold up the tests after it.
            foreach (Form stray in MessageBoxes()) stray.Close();
            if (!Form.IsDisposed) Form.Close();
            if (!Socat.HasExited) Socat.Kill();
            Socat.WaitForExit();
            meter.Dispose();
            string folder = Directory.GetCurrentDirectory();
            Directory.SetCurrentDirectory(Path.GetTempPath());
            Directory.Delete(folder, true);
        }

        /// <summary>Shows a new form; the static port of an earlier form is let go first.</summary>
        protected static Mainform NewForm()
        {
            typeof(Mainform).GetField("Port1", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Mainform form = new Mainform();
            form.Show();
            return form;
        }

        protected T Get<T>(string field)
        {
            BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            return (T)typeof(Mainform).GetField(field, flags).GetValue(Form);
        }

        protected void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        protected void Connect()
        {
            Get<ComboBox>("SelCom_comboBox").SelectedItem = "COM1";
            Click("ComLink_button");
            Assert.Equal("Disconnect", Get<Button>("ComLink_button").Text);
        }

        /// <summary>Writes bytes as the meter.</summary>
        protected void Reply(params byte[] bytes)
        {
            meter.Write(bytes, 0, bytes.Length);
            meter.Flush();
        }

        /// <summary>Takes the next count bytes that the form sent to the meter.</summary>
        protected byte[] Sent(int count)
        {
            Assert.True(PumpUntil(() => { lock (received) return received.Count >= count; }));
            lock (received)
            {
                byte[] bytes = received.Take(count).ToArray();
                received.RemoveRange(0, count);
                return bytes;
            }
        }

        protected static bool PumpUntil(Func<bool> done)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > 5000) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        Form[] MessageBoxes()
        {
            return Application.OpenForms.Cast<Form>().Where(open => open != Form).ToArray();
        }

        /// <summary>Runs act and closes the message box it opens; returns the box's text.</summary>
        protected string MessageOf(Action act)
        {
            string text = null;
            System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer();
            closer.Interval = 50;
            closer.Tick += (sender, e) =>
            {
                Form box = MessageBoxes().FirstOrDefault();
                if (box == null || text != null) return;
                text = (string)box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(box);
                box.Close();
            };
            closer.Start();
            act();
            Assert.True(PumpUntil(() => text != null));
            closer.Dispose();
            return text;
        }
    }
}
