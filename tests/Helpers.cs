using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

[assembly: RequiresSTA]

namespace MC_editor.Tests
{
    /// <summary>
    /// Answers what the program opens while a test runs: every message box is written down and
    /// closed; a file dialog gets File typed in and Open or Save pressed, or is closed (cancelled)
    /// when File is null.
    /// </summary>
    public class Answerer : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public string File;
        int dialogTicks;
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Answerer()
        {
            timer.Interval = 100;
            timer.Tick += Tick;
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            foreach (Form f in new ArrayList(Application.OpenForms))
            {
                if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(f.Text + ": " + text.GetValue(f));
                    f.Close();
                }
                else if (f.GetType().Name == "DialogForm")
                {
                    // Mono's file dialog lists its folder on a worker thread: it is answered a second
                    // after it opens, not while that thread may still be running
                    if (++dialogTicks < 10) continue;
                    dialogTicks = 0;
                    if (File == null)
                    {
                        f.Close();
                        continue;
                    }
                    foreach (Control c in f.Controls)
                    {
                        ComboBox box = c as ComboBox;
                        if (box != null && box.GetType() == typeof(ComboBox) && box.DropDownStyle == ComboBoxStyle.DropDown) box.Text = File;
                    }
                    foreach (Control c in f.Controls)
                    {
                        if (c is Button && (c.Text == "Open" || c.Text == "Save")) ((Button)c).PerformClick();
                    }
                }
            }
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }

    /// <summary>
    /// Each test gets the main form as Program builds it, shown, with an Answerer running, in the
    /// program folder (the tests run there) and an empty scratch folder.
    /// </summary>
    public class FormTest
    {
        public const int Port = 8643;
        protected frmMC_MID form;
        protected Answerer answer;
        protected string scratch;
        protected string factory = System.IO.File.ReadAllText(Path.Combine("bin", "default.hex"));

        static FormTest()
        {
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + Port);
        }

        [SetUp]
        public void OpenForm()
        {
            // one name for every test, made here and deleted after it: Mono's file dialogs start in
            // the last folder they showed, and refuse every path when that folder is gone
            scratch = Path.Combine(Path.GetTempPath(), "mc-tests");
            Directory.CreateDirectory(scratch);
            answer = new Answerer();
            form = NewForm();
        }

        [TearDown]
        public void CloseForm()
        {
            form.Dispose();
            answer.Dispose();
            Directory.Delete(scratch, true);
            foreach (string name in new[] { "temp.hex", "bin/hardware.bin", "bin/device_memory.hex", "bin/device_firmware.hex",
                                            "bin/read_settings.bat", "bin/write_settings.bat", "bin/update_Firmware.bat" })
            {
                System.IO.File.Delete(name);
            }
        }

        protected frmMC_MID NewForm()
        {
            frmMC_MID f = new frmMC_MID();
            f.Show();
            Application.DoEvents();
            return f;
        }

        protected T Find<T>(string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        protected void Click(string button)
        {
            Find<Button>(button).PerformClick();
            Application.DoEvents();
        }

        /// <summary>Saves through the Save button and its dialog; returns the file's text.</summary>
        protected string SaveToFile()
        {
            answer.File = Path.Combine(scratch, "saved" + Guid.NewGuid().ToString("N") + ".hex");
            Click("btnSaveToComputer");
            return System.IO.File.ReadAllText(answer.File);
        }

        /// <summary>The factory dump with the text at offset replaced.</summary>
        protected string Dump(int offset, string text)
        {
            return factory.Remove(offset, text.Length).Insert(offset, text);
        }

        /// <summary>Puts the device stand-in's scripts into the program's bin folder.</summary>
        protected static void ConnectDevice()
        {
            Process.Start("sh", "-c 'cp ../stubs/device/*.bat bin/'").WaitForExit();
        }

        /// <summary>Starts the website stand-in serving folder; returns it once it answers.</summary>
        protected static Process StartWebsite(string folder)
        {
            Process p = Process.Start("python3", "../stubs/website/server.py " + Port + " \"" + folder + "\"");
            for (int i = 0; i < 50; i++)
            {
                try
                {
                    new System.Net.Sockets.TcpClient("127.0.0.1", Port).Close();
                    return p;
                }
                catch (System.Net.Sockets.SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            return p;
        }

        /// <summary>Runs the message loop until done holds or five seconds pass.</summary>
        protected static void WaitFor(Func<bool> done)
        {
            for (int i = 0; i < 50 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(100);
            }
        }
    }
}
