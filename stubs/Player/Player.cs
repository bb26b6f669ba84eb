// Stand-in for a team's player program: not a real player, only a small peer that logs in to
// GarneFen on port 9527, speaks its line protocol and plays simple legal cards.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;

namespace Player {
    public class Player {
        readonly string host, username, password;
        protected char letter;
        protected List<int> hand = new List<int>();
        // Rank of the open single, -1 when no trick is open, int.MaxValue for any other open play.
        int trick = -1;
        int passes;

        public Player(string host, string username, string password) {
            this.host = host;
            this.username = username;
            this.password = password;
        }

        // Usage: Player.exe username password [seats] [host]
        static void Main(string[] args) {
            int seats = args.Length > 2 ? int.Parse(args[2]) : 1;
            string host = args.Length > 3 ? args[3] : "127.0.0.1";
            var threads = new List<Thread>();
            for (int i = 0; i < seats; i++) {
                var player = new Player(host, args[0], args[1]);
                var t = new Thread(player.Run);
                t.Start();
                threads.Add(t);
            }
            threads.ForEach(t => t.Join());
        }

        // Logs in and answers the server; logs in again whenever the server closes the seat,
        // and returns when refused or when the server cannot be reached.
        public void Run() {
            while (true) {
                TcpClient client;
                try {
                    client = new TcpClient(host, 9527);
                } catch (SocketException) {
                    return;
                }
                using (client) {
                    var reader = new StreamReader(client.GetStream());
                    var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
                    try {
                        // The server answers a login at once; a login left unanswered counts as lost.
                        client.ReceiveTimeout = 5000;
                        writer.WriteLine("USERNAMEANDPASSWORD " + username + "," + password);
                        if (reader.ReadLine() != "ACCEPT") {
                            return;
                        }
                        client.ReceiveTimeout = 0;
                        string line;
                        while ((line = reader.ReadLine()) != null) {
                            string reply = Answer(line);
                            if (reply != null) {
                                writer.WriteLine(reply);
                            }
                        }
                    } catch (IOException) {
                    }
                }
            }
        }

        // The reply to one line from the server, or null for a line it does not know.
        public virtual string Answer(string line) {
            if (line == "PING") {
                return "PING";
            } else if (line.StartsWith("DEAL ")) {
                letter = line[5];
                hand = Cards(line.Substring(6));
                return "OK DEAL";
            } else if (line == "BID WHAT") {
                return "BID " + letter + Math.Min(3, hand.Count(c => Rank(c) >= 12));
            } else if (line.StartsWith("BID ")) {
                return "OK BID";
            } else if (line.StartsWith("LEFTOVER ")) {
                if (line[9] == letter) {
                    hand.AddRange(Cards(line.Substring(10)));
                }
                trick = -1;
                passes = 0;
                return "OK LEFTOVER";
            } else if (line == "PLAY WHAT") {
                var play = new List<int>();
                var higher = hand.Where(c => trick != int.MaxValue && Rank(c) > trick).OrderBy(c => c);
                if (higher.Any()) {
                    play.Add(higher.First());
                    hand.Remove(play[0]);
                }
                Follow(play);
                return "PLAY " + letter + (play.Count > 0 ? play[0].ToString() : "-1");
            } else if (line.StartsWith("PLAY ")) {
                Follow(Cards(line.Substring(6)));
                return "OK PLAY";
            } else if (line.StartsWith("GAMEOVER")) {
                return "OK GAMEOVER";
            }
            return null;
        }

        // Follows the trick: two passes in a row clear it.
        void Follow(List<int> play) {
            if (play.Count == 0) {
                if (++passes == 2) {
                    trick = -1;
                }
            } else {
                passes = 0;
                trick = play.Count == 1 ? Rank(play[0]) : int.MaxValue;
            }
        }

        static List<int> Cards(string ids) {
            return ids.Split(',').Select(int.Parse).Where(c => c >= 0).ToList();
        }

        static int Rank(int id) {
            return id == 53 ? 14 : id / 4;
        }
    }
}
