using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GarneFen.Tests {
    // One test a job, through FormMain as the program runs it.
    public class JobTests {
        [Fact]
        public void WindowOpensWithDefaults() {
            using (var s = new Server()) {
                // SelectedItem is an object, so this compares it as an object: it passes only when
                // the combo's items are boxed ints, not text such as "7".
                Assert.Equal(7, s.Get<ComboBox>("comboBox_turncount").SelectedItem);
                Assert.Equal(24, s.Get<ComboBox>("comboBox_roundcount").SelectedItem);
                Assert.Equal("team1", s.Get<TextBox>("textBox_p1un").Text);
                Assert.Equal("team2", s.Get<TextBox>("textBox_p2un").Text);
            }
        }

        [Fact]
        public void PendingLocksInputsArchivesLogsAndListens() {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(Server.Logs);
            File.WriteAllText(Path.Combine(Server.Logs, "old.txt"), "old");
            // "logs?*" needs at least one character after "logs", so the live logs folder itself
            // is left out and only archives are listed.
            var before = Directory.GetDirectories(bin, "logs?*");
            using (var s = new Server()) {
                s.Pending(24, 7);
                foreach (var name in new[] { "textBox_p1un", "textBox_p1pwd", "textBox_p2un", "textBox_p2pwd", "comboBox_roundcount", "comboBox_turncount" }) {
                    Assert.False(s.Get<Control>(name).Enabled, name);
                }
                Assert.Empty(Directory.GetFileSystemEntries(Server.Logs));
                // Except and Single require exactly one archive folder that did not exist before
                // Pending.
                string archived = Directory.GetDirectories(bin, "logs?*").Except(before).Single();
                Assert.Matches(@"logs\d{14}$", archived);
                Assert.True(File.Exists(Path.Combine(archived, "old.txt")));
                // An accepted login shows the listener is up once Pending returns.
                using (var seat = new Raw("team1", "123")) {
                    Assert.Equal("ACCEPT", seat.Reply);
                }
            }
        }

        [Fact]
        public void LoginSeatsTeamsAndEnablesStartWhenAllEightAreIn() {
            using (var s = new Server()) {
                s.Pending(24, 7);
                var first = new Raw("team1", "123");
                Assert.Equal("ACCEPT", first.Reply);
                // The first seat of each team lights its first slot in its team colour: team1 dark
                // blue, team2 dark red.
                Assert.Equal(Color.DarkBlue, s.Get<Panel>("panel_A1").BackColor);
                var second = new Raw("team2", "123");
                Assert.Equal("ACCEPT", second.Reply);
                Assert.Equal(Color.DarkRed, s.Get<Panel>("panel_A2").BackColor);
                // A wrong password is refused with CLOSE and seats no one.
                Assert.Equal("CLOSE", new Raw("team1", "1234").Reply);
                // A login with no comma is no match, and Pending stays off.
                Assert.Equal("CLOSE", new Raw("USERNAMEANDPASSWORD team1").Reply);
                Assert.False(s.Get<Button>("button_Pending").Enabled);
                // Three more team1 and two more team2 logins make seven seats, one short of the
                // eight that Start needs.
                for (int i = 0; i < 5; i++) {
                    Assert.Equal("ACCEPT", new Raw(i < 3 ? "team1" : "team2", "123").Reply);
                }
                Assert.False(s.Get<Button>("button_Start").Enabled);
                Assert.Equal("ACCEPT", new Raw("team2", "123").Reply);
                // The eighth login, the fourth from team2, enables Start within five seconds.
                Server.Until(() => s.Get<Button>("button_Start").Enabled, 5);
                s.Click("button_Start");
                // Logins refused during the turn leave Start off; the second is answered once the
                // first is done.
                Assert.Equal("CLOSE", new Raw("team1", "123").Reply);
                Assert.Equal("CLOSE", new Raw("team2", "123").Reply);
                Assert.False(s.Get<Button>("button_Start").Enabled);
            }
        }

        [Fact]
        public void SeatThatStopsAnsweringPingTurnsYellow() {
            using (var s = new Server()) {
                s.Pending(24, 7);
                s.Seat(new Player.Player("127.0.0.1", "team1", "123"));
                using (var seat = new Raw("team2", "123")) {
                    Server.Until(() => s.Get<Panel>("panel_A2").BackColor == Color.Yellow, 10);
                    Assert.Equal(Color.DarkBlue, s.Get<Panel>("panel_A1").BackColor);
                    // A late answer is read, not lost.
                    new StreamWriter(seat.Client.GetStream()) { AutoFlush = true }.WriteLine("PING");
                    // Once the PING reply arrives, the slot goes back to team2's dark red within
                    // five seconds.
                    Server.Until(() => s.Get<Panel>("panel_A2").BackColor == Color.DarkRed, 5);
                }
            }
        }

        [Fact]
        public void TurnPlaysEveryRoundAtBothTablesAndLogsIt() {
            using (var s = new Server()) {
                // Two rounds and one turn keep the run short.
                s.Pending(2, 1);
                s.SeatAll();
                s.Click("button_Start");
                Server.Until(() => s.Scores("A").Length == 2 && s.Scores("B").Length == 2);
                foreach (var table in new[] { "A", "B" }) {
                    // Each score line begins with the turn and round, as in "01_02" for turn 1,
                    // round 2.
                    Assert.Equal(new[] { "01_01", "01_02" }, s.Scores(table).Select(l => l.Substring(0, 5)));
                    Assert.All(s.Scores(table), l => Assert.Matches(@"^01_0\d\t\d+:\d+$", l));
                }
                for (int round = 1; round <= 2; round++) {
                    var a = Server.Log("Turn01/Table_A/0" + round + ".pbn").Take(3).ToArray();
                    Assert.Equal(new[] { "DEAL A", "DEAL B", "DEAL C" }, a.Select(l => l.Substring(0, 6)));
                    // Both tables' logs begin with the same three DEAL lines, so both tables are
                    // dealt the same hands each round; the "0" prefix in the path only fits rounds
                    // below 10.
                    Assert.Equal(a, Server.Log("Turn01/Table_B/0" + round + ".pbn").Take(3));
                }
                Assert.Equal(100, s.Get<ProgressBar>("progressBar_tablea").Value);
                Assert.Equal(100, s.Get<ProgressBar>("progressBar_tableb").Value);
            }
        }

        [Fact]
        public void TurnTotalsAddUpAndTurnsRunOnWithoutClosing() {
            using (var s = new Server()) {
                s.Get<CheckBox>("checkBox_ccaat").Checked = false;
                // One round a turn and three turns, so each turn's total comes from one score line
                // per table.
                s.Pending(1, 3);
                s.SeatAll();
                s.Click("button_Start");
                // Pending being enabled again is the sign that all three turns have ended; the
                // wait allows up to 180 seconds.
                Server.Until(() => s.Get<Button>("button_Pending").Enabled, 180);
                var a = s.Scores("A");
                var b = s.Scores("B");
                Assert.Equal(3, a.Length);
                int[] final = new int[2];
                string turn = null;
                for (int t = 0; t < 3; t++) {
                    // Splitting "01_01\t5:3" on tab and colon gives "01_01", "5" and "3", and
                    // Skip(1) leaves the two team scores.
                    var x = a[t].Split('\t', ':').Skip(1).Select(int.Parse).ToArray();
                    var y = b[t].Split('\t', ':').Skip(1).Select(int.Parse).ToArray();
                    // Each turn's score.txt adds the two tables team by team: A at 5:3 and B at
                    // 2:4 give "round01\t7:7".
                    Assert.Equal("round01\t" + (x[0] + y[0]) + ":" + (x[1] + y[1]), Server.Log("Turn0" + (t + 1) + "/score.txt")[0]);
                    // Each team's turn total is capped at 12, so 15:4 counts as 12:4.
                    int one = Math.Min(12, x[0] + y[0]), two = Math.Min(12, x[1] + y[1]);
                    // The higher capped total earns its team one point of the final score; a tie
                    // earns neither team a point.
                    final[0] += one > two ? 1 : 0;
                    final[1] += two > one ? 1 : 0;
                    turn = "Turn" + (t + 1) + " Score " + one + ":" + two;
                }
                // The label keeps only the last turn's capped score.
                Assert.Equal(turn, s.Get<Label>("label_turnscore").Text);
                Assert.Equal("Final Score " + final[0] + ":" + final[1], s.Get<Label>("label_finalscore").Text);
            }
        }

        [Fact]
        public void EndOfMatchClosesSeatsAndReturnsToPending() {
            using (var s = new Server()) {
                s.Pending(1, 1);
                var seats = Seat.Eight();
                foreach (var seat in seats) {
                    // A bad bid ends each round at once.
                    seat.Script = line => line == "BID WHAT" ? "BID " + seat.Letter + "9" : null;
                }
                s.Seat(seats);
                s.Click("button_Start");
                // Pending being enabled again marks the end of the match.
                Server.Until(() => s.Get<Button>("button_Pending").Enabled);
                Assert.All(s.Players, t => Assert.True(t.Join(10000)));
                foreach (var name in new[] { "textBox_p1un", "textBox_p1pwd", "textBox_p2un", "textBox_p2pwd", "comboBox_roundcount", "comboBox_turncount" }) {
                    Assert.True(s.Get<Control>(name).Enabled, name);
                }
                Assert.False(s.Get<Button>("button_Start").Enabled);
                // The listener is closed, not just refusing logins.
                Assert.False(Server.Answers());
            }
        }

        [Fact]
        public void ClosingTheWindowClosesSeatsAndPort() {
            // No using block here, because the checks below must run after Dispose has closed the
            // window.
            var s = new Server();
            s.Pending(24, 7);
            s.Seat(new Player.Player("127.0.0.1", "team1", "123"));
            s.Dispose();
            // The seated player's thread ends only once its next login fails, which shows the seat
            // was closed along with the window.
            Assert.True(s.Players[0].Join(10000));
            Assert.False(Server.Answers());
        }
    }
}
