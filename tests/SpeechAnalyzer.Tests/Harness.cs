using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpeechAnalyzer.Tests
{
    /// <summary>
    /// Runs each test on one UI thread, as the program runs on its main thread, and answers the
    /// program's modal dialogs from a Windows Forms timer as a user would.
    /// </summary>
    public static class Ui
    {
        private static readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        /// <summary>Paths typed into the next file dialogs; null cancels one.</summary>
        public static readonly Queue<string> file_answers = new Queue<string>();
        /// <summary>Texts of the message boxes answered with OK.</summary>
        public static readonly List<string> messages = new List<string>();
        /// <summary>Runs once on every tick while the program waits, as a user acting meanwhile.</summary>
        public static Action on_tick;

        static Ui()
        {
            Thread thread = new Thread(() => { foreach (Action action in work.GetConsumingEnumerable()) action(); });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            Environment.CurrentDirectory = Path.GetDirectoryName(typeof(Ui).Assembly.Location);
        }

        public static void Run(Action<Form1> test)
        {
            Exception error = null;
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    file_answers.Clear();
                    messages.Clear();
                    on_tick = null;
                    Form1 form = new Form1();
                    System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
                    timer.Tick += (s, e) => Answer();
                    timer.Start();
                    try
                    {
                        form.Show();
                        Application.DoEvents();
                        test(form);
                    }
                    catch (Exception e) { error = e; }
                    finally
                    {
                        timer.Dispose();
                        form.Dispose();
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }

        private static void Answer()
        {
            on_tick?.Invoke();
            foreach (Form dialog in Application.OpenForms.Cast<Form>().ToList())
            {
                List<Control> controls = All(dialog).ToList();
                if (dialog.GetType().Name == "MessageBoxForm")
                {
                    messages.Add((string)dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                    controls.OfType<Button>().First(b => b.Text == "OK").PerformClick();
                }
                else if (dialog.GetType().Name == "DialogForm" && file_answers.Count > 0)
                {
                    string path = file_answers.Dequeue();
                    if (path == null)
                    {
                        controls.OfType<Button>().First(b => b.Text == "Cancel").PerformClick();
                        continue;
                    }
                    controls.OfType<ComboBox>().First(c => c.DropDownStyle == ComboBoxStyle.DropDown).Text = path;
                    controls.OfType<Button>().First(b => b.Text == "Open" || b.Text == "Save").PerformClick();
                }
            }
        }

        private static IEnumerable<Control> All(Control parent)
        {
            foreach (Control child in parent.Controls)
            {
                yield return child;
                foreach (Control grandchild in All(child)) yield return grandchild;
            }
        }

        public static T Get<T>(this Form1 form, string field)
        {
            return (T)typeof(Form1).GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static void Press(this Form1 form, string control)
        {
            object item = form.Get<object>(control);
            if (item is ToolStripItem menu) menu.PerformClick();
            else ((Button)item).PerformClick();
        }

        /// <summary>File > Load Movie, answered with path.</summary>
        public static void LoadMovie(this Form1 form, string path)
        {
            file_answers.Enqueue(path);
            form.Press("mnu_LoadMovie");
        }

        /// <summary>Chooses a mode as a user does, by its radio button.</summary>
        public static void Mode(this Form1 form, string radio)
        {
            form.Get<RadioButton>(radio).Checked = true;
        }

        /// <summary>A File > Save Data item, answered with a new name; returns that name.</summary>
        public static string Save(this Form1 form, string menu)
        {
            string name = Path.Combine(Movies.dir, menu + "_" + Guid.NewGuid().ToString("N"));
            file_answers.Enqueue(name);
            form.Press(menu);
            return name;
        }
    }

    /// <summary>
    /// Movies made at test time with ffmpeg, 320x240 at 10 fps, 20 frames of black: square.avi
    /// has a white 40x40 square whose left edge is at 20 + 4 n in frame n, top at 100; still.avi
    /// has it standing at 100,100.
    /// </summary>
    public static class Movies
    {
        public static readonly string dir = Path.Combine(Path.GetTempPath(), "speechanalyzer-tests");
        public static readonly string square = Make("square.avi", "-f lavfi -i color=c=black:s=320x240:r=10:d=2 -f lavfi -i color=c=white:s=40x40:r=10:d=2 -filter_complex [0][1]overlay=x=20+40*t:y=100");
        public static readonly string still = Make("still.avi", "-f lavfi -i color=c=black:s=320x240:r=10:d=2,drawbox=x=100:y=100:w=40:h=40:color=white:t=fill");
        public const string megamind = "/usr/share/doc/opencv-doc/examples/data/Megamind.avi";

        private static string Make(string name, string source)
        {
            Directory.CreateDirectory(dir);
            string path = Path.Combine(dir, name);
            Process ffmpeg = Process.Start(new ProcessStartInfo("ffmpeg", "-v error -y " + source + " -c:v mjpeg -q:v 2 " + path) { UseShellExecute = false });
            ffmpeg.WaitForExit();
            Assert.Equal(0, ffmpeg.ExitCode);
            return path;
        }
    }
}
