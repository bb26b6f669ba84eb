using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Port 9527 is fixed, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GarneFen.Tests {
    // GarneFen's window, made and shown as Program does, driven through its own controls and fields.
    class Server : IDisposable {
        public static readonly string Logs = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "logs");
        public readonly FormMain Form = new FormMain();
        public readonly List<Thread> Players = new List<Thread>();

        public Server() {
            Form.Show();
            // Hidden once loaded: the table threads write to the controls, and Mono's painting of a
            // control from two threads at once frees its buffers twice.
            Form.Hide();
        }

        public T Get<T>(string name) {
            return (T)typeof(FormMain).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        // The button's own handler: a hidden window's buttons take no PerformClick.
        public void Click(string button) {
            Assert.True(Get<Button>(button).Enabled, button);
            typeof(FormMain).GetMethod(button + "_Click", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Form, new object[] { Form, EventArgs.Empty });
        }

        public string[] Scores(string table) {
            return Get<ListBox>("listBox_Table" + table + "Score").Items.Cast<object>().Select(o => o.ToString()).ToArray();
        }

        // Sets the counts, presses Pending and waits until port 9527 answers.
        public void Pending(int rounds, int turns) {
            Get<ComboBox>("comboBox_roundcount").SelectedItem = rounds;
            Get<ComboBox>("comboBox_turncount").SelectedItem = turns;
            // A non-empty log folder is archived under the current second's name.
            Until(() => !Directory.Exists(Logs + DateTime.Now.ToString("yyyyMMddHHmmss")));
            Click("button_Pending");
            Until(() => Answers());
        }

        // Seats the players in the order given, so the first of a team takes its first slot.
        public void Seat(params Player.Player[] players) {
            foreach (var player in players) {
                int seated = Seated();
                var thread = new Thread(player.Run) { IsBackground = true };
                thread.Start();
                Players.Add(thread);
                Until(() => Seated() > seated);
            }
        }

        // Eight plain stand-in players, team 1 first.
        public void SeatAll() {
            Seat(Enumerable.Range(0, 8).Select(i => new Player.Player("127.0.0.1", i < 4 ? "team1" : "team2", "123")).ToArray());
        }

        int Seated() {
            return Get<Array>("sws").Cast<object>().Count(w => w != null);
        }

        public static bool Answers() {
            try {
                new TcpClient("127.0.0.1", 9527).Close();
                return true;
            } catch (SocketException) {
                return false;
            }
        }

        public static void Until(Func<bool> done, int seconds = 90) {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!done()) {
                Assert.True(DateTime.Now < end, "timed out");
                Thread.Sleep(50);
            }
        }

        public static string[] Log(string path) {
            return File.ReadAllLines(Path.Combine(Logs, path));
        }

        public void Dispose() {
            // Close disposes the controls at once: first let the threads that FormClosing aborts end.
            var workers = Get<Thread[]>("threads").Concat(new[] { Get<Thread>("thread"), Get<Thread>("waitThread") }).Where(t => t != null).ToArray();
            Form.FormClosing += (o, e) => Array.ForEach(workers, t => t.Join(5000));
            Form.Close();
            Form.Dispose();
            // A player caught in a login when the listener stopped tries again after 5 s: let it end
            // here, not in the next test's seats.
            Players.ForEach(t => t.Join(10000));
            // The window's fonts and icon are freed here rather than beside the next test's GDI+ work.
            GC.Collect();
            GC.WaitForPendingFinalizers();
        }
    }

    // A login that says nothing after it: it never answers PING.
    class Raw : IDisposable {
        public readonly TcpClient Client = new TcpClient("127.0.0.1", 9527);
        public readonly StreamReader Reader;
        public readonly string Reply;

        public Raw(string name, string password) : this("USERNAMEANDPASSWORD " + name + "," + password) {
        }

        public Raw(string login) {
            Client.ReceiveTimeout = 10000;
            Reader = new StreamReader(Client.GetStream());
            new StreamWriter(Client.GetStream()) { AutoFlush = true }.WriteLine(login);
            Reply = Reader.ReadLine();
        }

        public void Dispose() {
            Client.Close();
        }
    }

    // A stand-in player whose Script may answer a line in its place (null: the stand-in answers).
    class Seat : Player.Player {
        public readonly string Team;
        public readonly List<string> Heard = new List<string>();
        public Func<string, string> Script = line => null;

        public Seat(string team) : base("127.0.0.1", team, "123") {
            Team = team;
        }

        public char Letter { get { return letter; } }
        public List<int> Hand { get { return hand; } }

        public override string Answer(string line) {
            lock (Heard) {
                Heard.Add(line);
            }
            return Script(line) ?? base.Answer(line);
        }

        // The stand-in's own answer.
        public string Stub(string line) {
            return base.Answer(line);
        }

        public static Seat[] Eight() {
            return Enumerable.Range(0, 8).Select(i => new Seat(i < 4 ? "team1" : "team2")).ToArray();
        }
    }
}
