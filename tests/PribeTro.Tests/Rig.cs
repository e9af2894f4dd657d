using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using PribeTro;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PribeTro.Tests
{
    [CollectionDefinition("Rig")]
    public class RigCollection : ICollectionFixture<Rig>
    {
    }

    /// <summary>
    /// One pseudo-terminal pair (socat) with the receiver stand-in at its far end, and one PribeTro
    /// main window running its own message loop on a UI thread, shared by every test: the port,
    /// the events and Zalnolix's flags are static, as in the program.
    /// </summary>
    public class Rig : IDisposable
    {
        public static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
        public readonly string Dir, Port, Storage, ParametersFile;
        public readonly Zalnolix Main;
        private readonly Process socat, receiver;
        private readonly List<string> log = new List<string>();
        public readonly List<Exception> Errors = new List<Exception>();
        private Control marshal;

        public Rig()
        {
            Dir = Path.Combine(Path.GetTempPath(), "pribetro-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Storage = Path.Combine(Dir, "storage");
            Port = Path.Combine(Dir, "pc");
            Directory.CreateDirectory(Storage);
            Directory.SetCurrentDirectory(Dir);
            string dataHome = Path.Combine(Dir, "data");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", dataHome);
            ParametersFile = Path.Combine(dataHome, "ZalnoLix", "PribeTro Zenith15_25", "Parameters.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(ParametersFile));
            File.Copy(Path.Combine(Bin, "Parameters.xml"), ParametersFile);
            // The saved port does not exist when the main window starts.
            SetParameter("SerialCom", Path.Combine(Dir, "none"));

            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Dir + "/rx") { UseShellExecute = false, RedirectStandardError = true });
            Until(() => File.Exists(Port) && File.Exists(Dir + "/rx"), 10000, "socat's pty pair");
            var start = new ProcessStartInfo("mono", "\"" + Path.Combine(Bin, "Receiver.exe") + "\" \"" + Dir + "/rx\" \"" + Storage + "\"")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            receiver = Process.Start(start);
            receiver.OutputDataReceived += (s, e) => { if (e.Data != null) lock (log) log.Add(e.Data); };
            receiver.BeginOutputReadLine();

            Zalnolix main = null;
            Exception failed = null;
            var ready = new ManualResetEvent(false);
            var ui = new Thread(() =>
            {
                // An exception in a timer's tick is kept for the tests instead of a modal dialog.
                Application.ThreadException += (s, e) => { lock (Errors) Errors.Add(e.Exception); };
                try
                {
                    marshal = new Control();
                    IntPtr handle = marshal.Handle;
                    main = new Zalnolix();
                    main.Show();
                }
                catch (Exception e)
                {
                    failed = e;
                }
                ready.Set();
                if (failed == null)
                    Application.Run();
            });
            ui.SetApartmentState(ApartmentState.STA);
            ui.IsBackground = true;
            ui.Start();
            ready.WaitOne();
            if (failed != null)
                throw failed;
            Main = main;
        }

        public void Dispose()
        {
            foreach (var p in new[] { receiver, socat })
            {
                try { p.Kill(); } catch (Exception) { }
            }
        }

        /// <summary>Runs f on the UI thread and returns its result.</summary>
        public T Ui<T>(Func<T> f)
        {
            return (T)marshal.Invoke(f);
        }

        public void Ui(Action a)
        {
            marshal.Invoke(a);
        }

        /// <summary>Calls a form's (private) member on the UI thread, as its event would.</summary>
        public object Call(object target, string method, params object[] args)
        {
            return Ui(() => target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args));
        }

        private static FieldInfo FieldOf(object target, string name)
        {
            Type t = target.GetType();
            FieldInfo f = null;
            for (; f == null && t != null; t = t.BaseType)
                f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            return f;
        }

        public static T Field<T>(object target, string name)
        {
            return (T)FieldOf(target, name).GetValue(target);
        }

        /// <summary>Sets a form's (private) field, as the form's own code would.</summary>
        public static void SetField(object target, string name, object value)
        {
            FieldOf(target, name).SetValue(target, value);
        }

        /// <summary>Clicks a handler with empty event arguments.</summary>
        public void Click(object target, string handler)
        {
            Call(target, handler, null, EventArgs.Empty);
        }

        /// <summary>The panel hosted by the main window under the given Name.</summary>
        public T Panel<T>(string name) where T : Form
        {
            return Ui(() => (T)Field<SplitContainer>(Main, "splitContainer2").Panel1.Controls[name]);
        }

        /// <summary>Shows one panel as its button does.</summary>
        public T Show<T>(string name, string button) where T : Form
        {
            Click(Main, button);
            return Panel<T>(name);
        }

        public List<string> Messages()
        {
            return Ui(() => Field<ListBox>(Main, "listBox_Msg").Items.Cast<object>().Select(o => o.ToString()).ToList());
        }

        /// <summary>Waits for a new message of the main window's list that contains text.</summary>
        public string WaitMessage(string text, int from, int ms = 60000)
        {
            string found = null;
            Until(() => (found = Messages().Skip(from).FirstOrDefault(m => m.Contains(text))) != null, ms, "message " + text);
            return found;
        }

        /// <summary>Lines the receiver stand-in logged, from the given index.</summary>
        public List<string> Log(int from = 0)
        {
            lock (log) return log.Skip(from).ToList();
        }

        public int LogCount
        {
            get { lock (log) return log.Count; }
        }

        /// <summary>Sends a line to the receiver stand-in's standard input.</summary>
        public void Receiver(string line)
        {
            receiver.StandardInput.WriteLine(line);
            receiver.StandardInput.Flush();
        }

        /// <summary>Sends a line to the receiver stand-in and returns the first line it then logs that starts with done.</summary>
        public string Receiver(string line, string done)
        {
            int seen = LogCount;
            Receiver(line);
            string found = null;
            Until(() => (found = Log(seen).FirstOrDefault(l => l.StartsWith(done))) != null, 5000, "the receiver's " + done);
            return found;
        }

        /// <summary>The line of the receiver stand-in's "state" output that starts with prefix.</summary>
        public string State(string prefix)
        {
            return Receiver("state", prefix);
        }

        /// <summary>One tick of the main window's link watch.</summary>
        public void Tick()
        {
            Call(Main, "t_loop_Tick", null, EventArgs.Empty);
        }

        public static void Until(Func<bool> condition, int ms, string what)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > ms)
                    throw new TimeoutException("waited for " + what);
                Thread.Sleep(100);
            }
        }

        public string Parameter(string name)
        {
            var doc = new XmlDocument();
            doc.Load(ParametersFile);
            return doc.DocumentElement.ChildNodes[0][name].InnerText;
        }

        public void SetParameter(string name, string value)
        {
            var doc = new XmlDocument();
            doc.Load(ParametersFile);
            doc.DocumentElement.ChildNodes[0][name].InnerText = value;
            doc.Save(ParametersFile);
        }

        /// <summary>
        /// Opens the receiver's port and restarts the link watch, as the Connect dialog does, then
        /// waits until the main window has seen the receiver.
        /// </summary>
        public void Connected()
        {
            // Read on the UI thread, so that a link poll under way there has settled first.
            if (Ui(() => Zalnolix.bConnectStatus && new InstrumentComm().OpenStatus()))
                return;
            Receiver("answer");
            Ui(() =>
            {
                var comm = new InstrumentComm();
                comm.Close();
                Assert.Equal(0, comm.Init(Port, 115200));
                comm.CustomNotify("", 0);
            });
            Until(() => { Tick(); return Ui(() => Zalnolix.bConnectStatus); }, 30000, "the link");
        }
    }
}
