using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;

namespace GarneFen
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Milliseconds that ReadReply, and the bottom-card handover to a newly seated client, wait
        /// for a client's line; the ping loop uses its own 300 ms instead.
        /// </summary>
        const int Timeoutms = 15000;
        /// <summary>
        /// Accepts logins on port 9527 on every local address; created by listenThread and stopped
        /// by waitFinishGame or when the form closes.
        /// </summary>
        TcpListener listener = null;
        /// <summary>
        /// One reader per seat, indexed like sws; an entry is null while the seat is free.
        /// </summary>
        MyStreamReader[] srs = null;
        /// <summary>
        /// One writer per seat, with AutoFlush set at login so that each WriteLine reaches the
        /// client at once. Seats 0 to 3 are the Player1 team and 4 to 7 the Player2 team, so seat /
        /// 4 is the team index used in scores.
        /// </summary>
        MyStreamWriter[] sws = null;
        /// <summary>
        /// The two table threads: index 0 runs Table A and index 1 runs Table B.
        /// </summary>
        Thread[] threads = null;
        /// <summary>
        /// The listener thread; Pending starts a new one only while this is null, and
        /// waitFinishGame sets it back to null.
        /// </summary>
        Thread thread = null;
        /// <summary>
        /// Waits on autoEvents and restores the form once both tables have played every turn.
        /// </summary>
        Thread waitThread;
        /// <summary>
        /// Letter A, B or C under which each seat plays the current round; BID and PLAY replies
        /// must carry it, and ErrorGameOver reads it to name the winner.
        /// </summary>
        char[] cposs = null;
        /// <summary>
        /// Comma-separated card ids dealt to each seat this round; parsed into the server's copy of
        /// the hands once bidding is over.
        /// </summary>
        string[] dealedpks = null;
        /// <summary>
        /// Maps a table and one of its four positions to a seat. Table A holds seats 0, 4, 1, 5 and
        /// Table B holds seats 6, 2, 7, 3, so the teams alternate around each table, and position 0
        /// is a Player1 seat at Table A but a Player2 seat at Table B. Position p is shown by panel
        /// p + 1 of that table.
        /// </summary>
        int[,] posmap = new int[2, 4] { { 0, 4, 1, 5 }, { 6, 2, 7, 3 } };
        /// <summary>
        /// The three seats playing the current round at each table. Before the bid is settled,
        /// index k holds the hand dealt as letter 'A' + k; afterwards, index 0 is the landlord and
        /// indexes 1 and 2 are the farmers.
        /// </summary>
        int[,] posactive = new int[2, 3];
        /// <summary>
        /// Points indexed as [table, team (seat / 4), round]. Each round's result writes one entry,
        /// so the other team keeps 0, and a round in which everyone bids 0 leaves both at 0.
        /// </summary>
        int[,,] scores = null;
        /// <summary>
        /// Filled only by the table thread that finishes a turn second, from both tables' scores,
        /// and set back to 0 once the turn has been logged.
        /// </summary>
        int[] score = new int[2];//当前回合累计计分
        /// <summary>
        /// Number of turns each team has won; a turn with equal totals adds to neither team.
        /// </summary>
        int[] finalscore = new int[2];//最终计分

        /// <summary>
        /// Static lock around the end-of-turn step, so the two table threads update bover and turnc
        /// one at a time and the thread that enters second finds both flags set.
        /// </summary>
        static object thislock = new object();

        /// <summary>
        /// One random deal per round, rebuilt by MakePorkers: rmps[j][k] is the hand sent as letter
        /// 'A' + k and rmps[j].Leftover holds the bottom cards. Both table threads read the same
        /// entry, so round j deals identical hands at the two tables, where posmap seats opposite
        /// teams at the same positions.
        /// </summary>
        RandomMakePorkers[] rmps;
        /// <summary>
        /// Rounds per turn and turns per game, parsed from the two combo boxes when Pending is
        /// clicked.
        /// </summary>
        int roundcount;
        int turncount;

        /// <summary>
        /// Per table: true while the table thread sits in its ping loop before a turn, and false
        /// while it deals and plays. Start, or the end of a turn with the close checkbox cleared,
        /// sets both entries to false.
        /// </summary>
        bool[] bover;
        /// <summary>
        /// Per table: the 1-based turn now being played; the table thread stops once this passes
        /// turncount.
        /// </summary>
        int[] turnc;

        /// <summary>
        /// Cards each seat still holds. It is 0 from the deal until the bid is settled, then 20 for
        /// the landlord and 17 for each farmer, and it drops with every accepted play. GameOver
        /// ends the round when an active seat reaches 0.
        /// </summary>
        int[] pksCounts = new int[8];

        /// <summary>
        /// One event per table, set when that table has played every turn; waitFinishGame blocks
        /// until both are set.
        /// </summary>
        public AutoResetEvent[] autoEvents;
        /// <summary>
        /// Logs go to a logs folder beside the program: one .pbn file per round and table, and one
        /// score.txt per turn.
        /// </summary>
        string logdir = AppDomain.CurrentDomain.BaseDirectory + "\\logs";

        public FormMain()
        {
            InitializeComponent();
            // Lets the worker threads set panel colours, labels, list boxes, progress bars and
            // buttons directly, without Invoke.
            CheckForIllegalCrossThreadCalls = false;

            // Per-table arrays get two entries and per-seat arrays eight, so the threads find them
            // allocated; Pending sets their values and replaces the seat arrays before each game.
            bover = new bool[2];
            turnc = new int[2];
            dealedpks = new string[8];
            cposs = new char[8];
            sws = new MyStreamWriter[8];
            srs = new MyStreamReader[8];
            threads = new Thread[2];
        }

        /// <summary>
        /// Starts a game. It checks that both teams' names and passwords are filled in and that the
        /// names differ, archives a non-empty logs folder and creates a fresh one, then locks the
        /// settings and starts the threads. The tables then wait in their ping loops with bover
        /// true until all eight seats have logged in and Start is clicked.
        /// </summary>
        private void button_Pending_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(textBox_p1un.Text.Trim()) || string.IsNullOrEmpty(textBox_p2un.Text.Trim())
                || string.IsNullOrEmpty(textBox_p1pwd.Text.Trim()) || string.IsNullOrEmpty(textBox_p2pwd.Text.Trim()))
            {
                MessageBox.Show("Please input username and password!");
                return;
            }
            // With equal names, listenThread would send every login to the Player1 seats, because
            // it tests that team first.
            if(textBox_p1un.Text.Trim().Equals(textBox_p2un.Text.Trim()))
            {
                MessageBox.Show("Teams' name are the same!");
                return;
            }
            // A logs folder holding any file or subfolder is renamed to logs followed by the
            // current time as yyyyMMddHHmmss; an empty one is kept and reused.
            if (Directory.Exists(logdir))
            {
                DirectoryInfo di = new DirectoryInfo(logdir);
                if (di.GetFiles().Length > 0 || di.GetDirectories().Length > 0)
                {
                    Directory.Move(logdir, logdir + DateTime.Now.ToString("yyyyMMddHHmmss"));
                }
            }
            Directory.CreateDirectory(logdir);
            label_finalscore.Text = "";
            listBox_TableAScore.Items.Clear();
            listBox_TableBScore.Items.Clear();
            // The names, passwords and counts stay locked while the listener and the table threads
            // read them; waitFinishGame unlocks them after the last turn.
            textBox_p1un.Enabled = false;
            textBox_p1pwd.Enabled = false;
            textBox_p2un.Enabled = false;
            textBox_p2pwd.Enabled = false;
            comboBox_roundcount.Enabled = false;
            comboBox_turncount.Enabled = false;
            button_Pending.Enabled = false;

            // Both tables start at turn 1 in their waiting state; Start clears bover.
            bover[0] = true;
            bover[1] = true;
            turnc[0] = 1;
            turnc[1] = 1;
            // The items are the ints added in FormMain_Load and DropDownList always keeps one
            // selected, so the selected text parses as a number.
            roundcount = int.Parse(comboBox_roundcount.SelectedItem.ToString());
            turncount = int.Parse(comboBox_turncount.SelectedItem.ToString());
            // Scores are zeroed here for the new game and again by Start on turn 1.
            scores = new int[2, 2, roundcount];
            for (int i = 0; i < 2; i++)
            {
                this.score[i] = 0;
                this.finalscore[i] = 0;
            }
            label_finalscore.Text = "";
            label_turnscore.Text = "";
            // Fresh seat arrays mean that every client of an earlier game has to log in again.
            sws = new MyStreamWriter[8];
            srs = new MyStreamReader[8];
            threads = new Thread[2];

            // waitFinishGame aborts the listener and sets thread to null after each game, so a new
            // listener starts here unless the previous one is still running.
            if (thread == null)
            {
                thread = new Thread(new ThreadStart(listenThread));
                thread.Start();
            }

            // New events for each game; each table thread sets its own after its last turn.
            autoEvents = new AutoResetEvent[2] { new AutoResetEvent(false), new AutoResetEvent(false) };
            for (int i = 0; i < 2; i++)
            {
                // Each table thread receives its index as the object argument: 0 for Table A and 1
                // for Table B.
                threads[i] = new Thread(new ParameterizedThreadStart(OneTableGame));
                threads[i].Start(i);
            }

            // Waits for both table threads on its own thread, so the form stays responsive.
            waitThread = new Thread(new ThreadStart(waitFinishGame));
            waitThread.Start();
        }
        /// <summary>
        /// Runs on its own thread until both tables have signalled. It then stops the listener, so
        /// that no player logs in again, closes every client and returns the UI to the pending state.
        /// </summary>
        void waitFinishGame()
        {
            WaitHandle.WaitAll(autoEvents);
            if (thread != null)
            {
                if (listener != null)
                {
                    listener.Stop();
                    listener = null;
                }
                thread.Abort();
                thread = null;
            }
            // Closing every seat also repaints all eight panels dark green.
            CloseAllClientConnection();
            textBox_p1un.Enabled = true;
            textBox_p1pwd.Enabled = true;
            textBox_p2un.Enabled = true;
            textBox_p2pwd.Enabled = true;
            comboBox_roundcount.Enabled = true;
            comboBox_turncount.Enabled = true;
            button_Pending.Enabled = true;
            // Start stays disabled until the next Pending and eight fresh logins.
            button_Start.Enabled = false;
        }
        /// <summary>
        /// Accepts clients on port 9527 for the life of the thread, one login line per connection.
        /// A matching name and password take the first free seat of that team, colour its panel and
        /// receive ACCEPT. A login that matches no team, or finds the team full, receives CLOSE,
        /// and a first line without the login tag is dropped with no reply.
        /// </summary>
        void listenThread()
        {
            listener = new TcpListener(IPAddress.Any, 9527);
            listener.Start();
            while (true)
            {
                try
                {
                    TcpClient client = listener.AcceptTcpClient();
                    NetworkStream stream = client.GetStream();
                    string info = new StreamReader(stream).ReadLine();
                    // The line needs more than 22 characters: the 19-character tag, any separator
                    // character at index 19, and at least three more. For example,
                    // "USERNAMEANDPASSWORD a,b" is 23 characters, and its text from index 20
                    // splits into "a" and "b".
                    if ((info != null && info.Length > 22 ? info.Substring(0, 19) : "").Equals("USERNAMEANDPASSWORD"))
                    {
                        // Any text after a second comma only adds entries that are never compared.
                        string[] unp = info.Substring(20).Split(',');
                        bool accepted = false;
                        // The user name is compared trimmed, but the password is compared exactly
                        // as typed. A line with no comma matches no team.
                        if (unp.Length > 1 && unp[0].Equals(textBox_p1un.Text.Trim()) && unp[1].Equals(textBox_p1pwd.Text))
                        {
                            // The Player1 team fills seats 0 to 3 in order, so its four logins
                            // land on panels A1, A3, B2 and B4, two at each table. A fifth login
                            // finds no free seat, leaves accepted false and is refused.
                            for (int i = 0; i < 4; i++)
                            {
                                if (sws[i] == null)
                                {
                                    // The writer and the reader wrap the same NetworkStream, and
                                    // the seat keeps both until CloseConnect.
                                    sws[i] = new MyStreamWriter(stream);
                                    sws[i].AutoFlush = true;
                                    srs[i] = new MyStreamReader(stream);
                                    if (i == 0)
                                    {
                                        this.panel_A1.BackColor = Color.DarkBlue;
                                    }
                                    else if (i == 1)
                                    {
                                        this.panel_A3.BackColor = Color.DarkBlue;
                                    }
                                    else if (i == 2)
                                    {
                                        this.panel_B2.BackColor = Color.DarkBlue;
                                    }
                                    else if (i == 3)
                                    {
                                        this.panel_B4.BackColor = Color.DarkBlue;
                                    }
                                    sws[i].WriteLine("ACCEPT");
                                    accepted = true;
                                    break;
                                }
                            }
                        }
                        else if (unp.Length > 1 && unp[0].Equals(textBox_p2un.Text.Trim()) && unp[1].Equals(textBox_p2pwd.Text))
                        {
                            // The Player2 team fills seats 4 to 7, shown on panels A2, A4, B1 and
                            // B3.
                            for (int i = 4; i < 8; i++)
                            {
                                if (sws[i] == null)
                                {
                                    sws[i] = new MyStreamWriter(stream);
                                    sws[i].AutoFlush = true;
                                    srs[i] = new MyStreamReader(stream);
                                    if (i == 4)
                                    {
                                        this.panel_A2.BackColor = Color.DarkRed;
                                    }
                                    else if (i == 5)
                                    {
                                        this.panel_A4.BackColor = Color.DarkRed;
                                    }
                                    else if (i == 6)
                                    {
                                        this.panel_B1.BackColor = Color.DarkRed;
                                    }
                                    else if (i == 7)
                                    {
                                        this.panel_B3.BackColor = Color.DarkRed;
                                    }
                                    sws[i].WriteLine("ACCEPT");
                                    accepted = true;
                                    break;
                                }
                            }
                        }
                        if(!accepted)
                        {
                            // A short-lived writer is enough to send CLOSE before the socket is
                            // closed.
                            new StreamWriter(stream) { AutoFlush = true }.WriteLine("CLOSE");
                            client.Close();
                        }
                        // Start is enabled only once a login fills the last of the eight slots, so
                        // a login refused during a turn leaves it off.
                        if (accepted && IsAllReady())
                        {
                            button_Start.Enabled = true;
                        }
                    }
                    else
                    {
                        client.Close();
                    }
                }
                catch (Exception)
                {
                    // Any exception while accepting a client or reading its login re-enables
                    // Pending, and the loop goes on accepting.
                    this.button_Pending.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Runs every turn for one table, with the argument 0 for Table A or 1 for Table B. Each
        /// turn opens with a ping loop that holds the thread while bover[i] is true, then plays
        /// roundcount rounds from rmps, each dealt, bid, played out and scored, and ends under
        /// thislock, where the table's flag and turn number are updated. After the last turn it
        /// sets autoEvents[i].
        /// </summary>
        void OneTableGame(object obj)
        {
            int i = (int)obj;
            while (turnc[i] <= turncount)//局循环
            {
                // Missed-ping counters per seat, renewed each turn, so failures from an earlier
                // turn do not count.
                int[] otccounts = new int[8];
                // While waiting, each connected seat of this table is pinged once a second. A PING
                // reply resets its counter and repaints its panel in its team colour. A write or
                // read that throws counts one miss, and the seat is closed at 20 misses without a
                // PING in between. Any other reply, or null, changes nothing.
                while (turnc[i] <= turncount && bover[i] == true)
                {
                    Thread.Sleep(1000);
                    for (int k = 0; k < 4; k++)
                    {
                        // Seats that never logged in, or that were closed here, are skipped; the
                        // listener can fill them again while the table waits.
                        if (sws[posmap[i, k]] != null && srs[posmap[i, k]] != null)
                        {
                            string res = null;
                            try
                            {
                                sws[posmap[i, k]].WriteLine("PING");
                                res = srs[posmap[i, k]].ReadLine(300);
                                if (res != null)
                                {
                                    if (res.Equals("PING"))
                                    {
                                        otccounts[posmap[i, k]] = 0;
                                        if (posmap[i, k] == 0)
                                        {
                                            this.panel_A1.BackColor = Color.DarkBlue;
                                        }
                                        else if (posmap[i, k] == 1)
                                        {
                                            this.panel_A3.BackColor = Color.DarkBlue;
                                        }
                                        else if (posmap[i, k] == 2)
                                        {
                                            this.panel_B2.BackColor = Color.DarkBlue;
                                        }
                                        else if (posmap[i, k] == 3)
                                        {
                                            this.panel_B4.BackColor = Color.DarkBlue;
                                        }
                                        else if (posmap[i, k] == 4)
                                        {
                                            panel_A2.BackColor = Color.DarkRed;
                                        }
                                        else if (posmap[i, k] == 5)
                                        {
                                            panel_A4.BackColor = Color.DarkRed;
                                        }
                                        else if (posmap[i, k] == 6)
                                        {
                                            panel_B1.BackColor = Color.DarkRed;
                                        }
                                        else if (posmap[i, k] == 7)
                                        {
                                            panel_B3.BackColor = Color.DarkRed;
                                        }
                                    }
                                }
                            }
                            catch (Exception)
                            {
                                otccounts[posmap[i, k]] = otccounts[posmap[i, k]] + 1;
                                // Below 20 misses the seat stays open and shows yellow; at 20 it
                                // is closed and its panel turns dark green.
                                if (otccounts[posmap[i, k]] < 20)
                                {
                                    Color clr = Color.Yellow;
                                    if (posmap[i, k] == 0)
                                    {
                                        this.panel_A1.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 1)
                                    {
                                        this.panel_A3.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 2)
                                    {
                                        this.panel_B2.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 3)
                                    {
                                        this.panel_B4.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 4)
                                    {
                                        panel_A2.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 5)
                                    {
                                        panel_A4.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 6)
                                    {
                                        panel_B1.BackColor = clr;
                                    }
                                    else if (posmap[i, k] == 7)
                                    {
                                        panel_B3.BackColor = clr;
                                    }
                                }
                                else
                                {
                                    CloseConnect(posmap[i, k]);
                                }
                            }
                        }
                    }
                }//固定两队的Client都在位置上并都等待服务器交互操作才继续后续操作
                // Both tables create the same three folders for the turn; CreateDirectory does
                // nothing when a folder already exists, so it does not matter which thread gets
                // here first.
                Directory.CreateDirectory(logdir + "\\Turn" + turnc[i].ToString("D2"));
                Directory.CreateDirectory(logdir + "\\Turn" + turnc[i].ToString("D2") + "\\Table_A");
                Directory.CreateDirectory(logdir + "\\Turn" + turnc[i].ToString("D2") + "\\Table_B");
                // Each round logs to TurnNN\Table_X\RR.pbn, so turn 1, Table B, round 3 writes
                // Turn01\Table_B\03.pbn.
                for (int j = 0; j < roundcount; j++)
                {
                    string logpath = logdir + "\\Turn" + turnc[i].ToString("D2") + "\\" + (i == 0 ? "Table_A" : "Table_B") + "\\" + (j + 1).ToString("D2") + ".pbn";
                    // Multiplies the bid: it starts at 1 and gains 1 for each rocket or four
                    // played, and for the spring cases counted in GameOver and ErrorGameOver.
                    int factor = 1;
                    // Bids accepted so far this round, kept so they can be replayed to a seat
                    // brought in after the bidding.
                    ArrayList alBids = new ArrayList();
                    // bidfirst will hold the highest bid, firstplayer its active index (0, 1 or 2)
                    // and firstbidplayer its table position.
                    int bidfirst, firstplayer, firstbidplayer;
                    bool boverflag = false;//出错时本局直接结束
                    //发牌
                    for (int p = 0; p < 3; p++)
                    {
                        // Three of the four positions play each round, starting at position j mod
                        // 4, so the position at (j + 3) mod 4 sits out. For example, round j = 1
                        // at Table A uses positions 1, 2 and 3, which are seats 4, 1 and 5, while
                        // seat 0 waits.
                        int q = (j + p) % 4;
                        posactive[i, p] = posmap[i, q];
                    }
                    for (int k = 0; k < 3; k++)
                    {
                        int q = (j + k) % 4;
                        // Each active seat gets hand rmps[j][k], tagged with letter 'A' + k and
                        // directly followed by the card list, and the same line is logged.
                        sws[posmap[i, q]].WriteLine("DEAL " + (char)('A' + k) + rmps[j][k]);
                        // Card counts stay at 0 until the landlord is known.
                        pksCounts[posmap[i, q]] = 0;
                        dealedpks[posmap[i, q]] = rmps[j][k];
                        File.AppendAllLines(logpath, new string[] { "DEAL " + (char)('A' + k) + rmps[j][k] });
                        cposs[posmap[i, q]] = (char)('A' + k);
                        if (ReadReply(posmap[i, q], "OK DEAL").Equals(""))
                        {
                            // A missing "OK DEAL" ends the round by forfeit, so the bidding is
                            // skipped.
                            ErrorGameOver(i, j, k, posmap[i, q], factor, false, pksCounts);
                            boverflag = true;
                            break;
                        }
                    }
                    //叫地主
                    bidfirst = 0;
                    firstplayer = 0;
                    firstbidplayer = 0;
                    // Every active seat bids once, in deal order A, B, C. A reply must read BID, a
                    // space, the seat's own letter and a digit from 0 to 3, for example "BID B2";
                    // anything else ends the round against that seat. A valid bid is logged and
                    // relayed to the other two seats, and each must answer OK BID.
                    for (int k = 0; k < 3 && !boverflag; k++)
                    {
                        int q = (j + k) % 4;//从第q个人开始叫地主标志着底牌是哪两张牌
                        sws[posmap[i, q]].WriteLine("BID WHAT");
                        string bid = ReadReply(posmap[i, q], "BID ");
                        if (bid.Equals("") || bid.Length < 6 || bid[5] > '3' || bid[5] < '0' || bid[4] != ('A' + k))
                        {
                            ErrorGameOver(i, j, k, posmap[i, q], factor, false, pksCounts);
                            boverflag = true;
                            break;
                        }
                        File.AppendAllLines(logpath, new string[] { bid });
                        alBids.Add(bid);
                        int l = 0;
                        for (l = 0; l < 3; l++)
                        {
                            if (posmap[i, q] != posactive[i, l])
                            {
                                sws[posactive[i, l]].WriteLine(bid);
                                if (ReadReply(posactive[i, l], "OK BID").Equals(""))
                                {
                                    ErrorGameOver(i, j, l, posactive[i, l], factor, false, pksCounts);
                                    break;
                                }
                            }
                        }
                        // l below 3 means a relay failed and ErrorGameOver has already scored the
                        // round.
                        if (l < 3)
                        {
                            boverflag = true;
                            break;
                        }
                        else
                        {
                            // Only a strictly higher bid takes over, so among equal bids the
                            // earlier seat keeps it: bids 1, 2, 2 make B the landlord at 2.
                            int value = bid[5] - '0';
                            if (value > bidfirst)//比较该玩家和上一玩家的叫分
                            {
                                firstbidplayer = q; //正表示play的位置
                                firstplayer = k; //正表示B1或B2或B3的位置
                                bidfirst = value;
                            }
                        }
                    }
                    // If everyone bids 0, the round is skipped: no cards are played and both teams
                    // keep 0 for it.
                    if (bidfirst > 0 && boverflag == false)
                    {
                        int l;
                        //处理底牌
                        if (firstplayer == 0)
                        {
                            // Landlord at A: positions j and j + 2 are on the same team, so the C
                            // seat is swapped for the seat that sat out, which is on the other
                            // team. That seat becomes C, is given hand rmps[j][2] and is sent the
                            // deal and every bid; each answer is read but not checked. Both
                            // farmers are now the landlord's opponents.
                            alBids.Insert(0, "DEAL C" + rmps[j][2]);
                            posactive[i, 2] = posmap[i, (firstbidplayer + 3) % 4];
                            cposs[posactive[i, 2]] = 'C';
                            dealedpks[posactive[i, 2]] = rmps[j][2];
                            for (l = 0; l < alBids.Count; l++)
                            {
                                sws[posactive[i, 2]].WriteLine(alBids[l].ToString());
                                try { srs[posactive[i, 2]].ReadLine(Timeoutms); } catch { }
                            }
                        }
                        else if (firstplayer == 1)
                        {
                            // Landlord at B: the seats already alternate teams around it, so the
                            // order is only rotated to B, C, A and no seat changes.
                            int tmp = posactive[i, 0];
                            posactive[i, 0] = posactive[i, 1];
                            posactive[i, 1] = posactive[i, 2];
                            posactive[i, 2] = tmp;
                        }
                        else if (firstplayer == 2)
                        {
                            // Landlord at C: the A seat is its team-mate, so it is replaced by the
                            // seat at position (j + 3) mod 4, which sat out. That seat becomes A
                            // and gets rmps[j][0] and the bid history, and the order becomes C,
                            // the new A, then B.
                            alBids.Insert(0, "DEAL A" + rmps[j][0]);
                            posactive[i, 0] = posactive[i, 2];
                            posactive[i, 2] = posactive[i, 1];
                            posactive[i, 1] = posmap[i, (firstbidplayer + 1) % 4];
                            cposs[posactive[i, 1]] = 'A';
                            dealedpks[posactive[i, 1]] = rmps[j][0];
                            for (l = 0; l < alBids.Count; l++)
                            {
                                sws[posactive[i, 1]].WriteLine(alBids[l].ToString());
                                try { srs[posactive[i, 1]].ReadLine(Timeoutms); } catch { }
                            }
                        }
                        // The bottom cards are announced with the landlord's letter, for example
                        // "LEFTOVER B" followed by the card list when B won the bid, and this is
                        // logged once.
                        File.AppendAllLines(logpath, new string[] { "LEFTOVER " + (char)('A' + firstplayer) + rmps[j].Leftover });
                        int k;
                        // All three seats must acknowledge with OK LEFTOVER; a failure scores the
                        // round against that seat and skips the play loop.
                        for (k = 0; k < 3; k++)
                        {
                            sws[posactive[i, k]].WriteLine("LEFTOVER " + (char)('A' + firstplayer) + rmps[j].Leftover);
                            if (ReadReply(posactive[i, k], "OK LEFTOVER").Equals(""))
                            {
                                ErrorGameOver(i, j, k, posactive[i, k], factor, false, pksCounts);
                                boverflag = true;
                                break;
                            }
                        }
                        // From here on, the letter of posactive[i, k] is 'A' + (firstplayer + k)
                        // mod 3, which GameOver and ErrorGameOver use to name the winner.
                        pksCounts[posactive[i, 0]] = 20;
                        pksCounts[posactive[i, 1]] = 17;
                        pksCounts[posactive[i, 2]] = 17;

                        // The server's copies of the three hands, in posactive order, so alspks[0]
                        // belongs to the landlord and also receives the bottom cards. Every play
                        // is checked against these copies and its cards are removed from them.
                        ArrayList[] alspks = new ArrayList[3];
                        for (k = 0; k < 3; k++)
                        {
                            alspks[k] = new ArrayList();
                            string[] sspk = dealedpks[posactive[i, k]].Split(',');
                            for (int m = 0; m < sspk.Length; m++)
                            {
                                alspks[k].Add(int.Parse(sspk[m]));
                            }
                        }
                        string[] sslr = rmps[j].Leftover.Split(',');
                        for (k = 0; k < sslr.Length; k++)
                        {
                            alspks[0].Add(int.Parse(sslr[k]));
                        }

                        bool isFirst = true;//地主的第一手牌
                        bool bantispring = true;//农民封杀春天
                        // The play to beat; UNKNOWN means the next seat leads and may play any
                        // valid pattern but not a pass.
                        PlayPorksType lastplay = new PlayPorksType(PorksType.UNKNOWN);
                        // Passes in a row since the last real play.
                        int repeatcounter = 0;
                        do
                        {
                            // One pass of this loop is one cycle of landlord, farmer and farmer.
                            // The do-while repeats only when all three acted without an error or a
                            // game over, which leaves k at 3. A forfeit at the bottom cards skips it.
                            for (k = 0, l = 0; k < 3 && !boverflag; k++)
                            {
                                // PLAY WHAT goes to the landlord and then to each farmer in turn.
                                sws[posactive[i, k]].WriteLine("PLAY WHAT");
                                String reply = ReadReply(posactive[i, k], "PLAY ");
                                if (reply.Equals(""))
                                {
                                    ErrorGameOver(i, j, k, posactive[i, k], factor, bantispring, pksCounts);
                                    break;
                                }
                                else
                                {
                                    // A play reply reads PLAY, a space, the seat's own letter,
                                    // then comma-separated card ids, for example "PLAY A12,13". At
                                    // least one character must follow the letter, so a pass is
                                    // sent as a negative id such as "PLAY A-1", which is skipped
                                    // and leaves an empty play.
                                    if (reply.Length < 7 || reply[5] != cposs[posactive[i, k]])
                                    {
                                        ErrorGameOver(i, j, k, posactive[i, k], factor, bantispring, pksCounts);
                                        break;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            string[] psi = reply.Substring(6).Split(',');
                                            ArrayList alplays = new ArrayList();

                                            for (l = 0; l < psi.Length; l++)
                                            {
                                                int card;
                                                if (int.TryParse(psi[l], out card) == false)
                                                {
                                                    throw new PlayException();
                                                }
                                                // Negative ids are ignored. Any other id must still
                                                // be in the seat's hand and is taken out of it, so a
                                                // card listed twice in one play, or played earlier,
                                                // is refused.
                                                if (card > -1)
                                                {
                                                    if (alspks[k].Contains(card) == false)
                                                    {
                                                        throw new PlayException();
                                                    }
                                                    else
                                                    {
                                                        alspks[k].Remove(card);
                                                        alplays.Add(card);
                                                    }
                                                }
                                            }
                                            // An empty play classifies as UNKNOWN, which stands
                                            // for a pass.
                                            PlayPorksType thisplay = PlayTypeOfPks(alplays);
                                            if (thisplay.type != PorksType.ERROR)
                                            {
                                                // A play is accepted if it is a rocket; or if it
                                                // leads with anything but a pass; or if it has the
                                                // last play's type and len with a higher pts; or if
                                                // it is a pass while a play stands; or if it is a
                                                // four over anything but a rocket or a four. A four
                                                // over a four falls under the same-type rule.
                                                if (thisplay.type == PorksType.ROCKET ||
                                                    (lastplay.type == PorksType.UNKNOWN && thisplay.type != PorksType.UNKNOWN) ||
                                                    (lastplay.type != PorksType.UNKNOWN && lastplay.type == thisplay.type && lastplay.pts < thisplay.pts && lastplay.len == thisplay.len) ||
                                                    (lastplay.type != PorksType.UNKNOWN && thisplay.type == PorksType.UNKNOWN) ||
                                                   (lastplay.type != PorksType.ROCKET && lastplay.type != PorksType.FOUR && thisplay.type == PorksType.FOUR))
                                                {
                                                    //只有两个过形成一墩，合法
                                                    if (thisplay.type == PorksType.UNKNOWN)
                                                    {
                                                        // Two passes after a play clear it, so the seat that
                                                        // made that play leads again; a pass with nothing
                                                        // standing is already refused by the test above.
                                                        repeatcounter++;
                                                        if (repeatcounter == 2)
                                                        {
                                                            lastplay.type = PorksType.UNKNOWN;
                                                        }
                                                        else
                                                            if (repeatcounter > 2)
                                                            {
                                                                throw new PlayException();
                                                            }
                                                    }
                                                    else
                                                    {
                                                        // A real play becomes the one to beat and clears the
                                                        // pass count.
                                                        lastplay = thisplay;
                                                        repeatcounter = 0;

                                                        //农民封杀春天标志
                                                        if (k == 0 && !isFirst)
                                                        {
                                                            bantispring = false;
                                                        }
                                                        // Each rocket or four adds 1 to factor, so a bid of
                                                        // 2 with one four scores 2 × 2 = 4 if nothing else
                                                        // adds to it.
                                                        if (PorksType.ROCKET == thisplay.type || PorksType.FOUR == thisplay.type)
                                                        {
                                                            factor++;
                                                        }
                                                        // The drop in card count is what GameOver checks for
                                                        // an empty hand.
                                                        pksCounts[posactive[i, k]] -= alplays.Count;
                                                    }
                                                }
                                                else
                                                {
                                                    throw new PlayException();
                                                }
                                            }
                                            else
                                            {
                                                throw new PlayException();
                                            }
                                        }
                                        catch (PlayException)
                                        {
                                            // Unparsable ids, cards not in the hand, an unmatched
                                            // pattern, a play that does not beat the last one, or
                                            // a lead with a pass all end the round against this
                                            // seat.
                                            ErrorGameOver(i, j, k, posactive[i, k], factor, bantispring, pksCounts);
                                            break;
                                        }
                                    }
                                }
                                // Only accepted plays and passes reach the log and the other two
                                // seats.
                                File.AppendAllLines(logpath, new string[] { reply });
                                isFirst = false;
                                // The play is relayed to the other two seats, each of which must
                                // answer OK PLAY; a missing answer ends the round against that
                                // seat.
                                for (l = 0; l < 3; l++)
                                {
                                    if (k != l)
                                    {
                                        sws[posactive[i, l]].WriteLine(reply);
                                        if (ReadReply(posactive[i, l], "OK PLAY").Equals(""))
                                        {
                                            ErrorGameOver(i, j, l, posactive[i, l], factor, bantispring, pksCounts);
                                            break;
                                        }
                                    }
                                }
                                if (l < 3)
                                {
                                    break;
                                }
                                else
                                {
                                    // After every accepted and relayed play, the round ends if any
                                    // active seat has emptied its hand.
                                    if (GameOver(i, j, firstplayer, bidfirst, factor, bantispring, logpath))
                                    {
                                        break;
                                    }
                                }
                            }
                        } while (k >= 3);
                    }
                    (i == 0 ? listBox_TableAScore : listBox_TableBScore).Items.Add(turnc[i].ToString("D2") + "_" + (j + 1).ToString("D2") + "\t" + scores[i, 0, j] + ":" + scores[i, 1, j]);
                    (i == 0 ? progressBar_tablea : progressBar_tableb).Value = (j + 1) * 100 / roundcount;
                }//round

                // End of turn. The first table to arrive only marks itself done and moves to its
                // next turn, where it waits in the ping loop. The second finds both flags set,
                // totals the turn for both tables, and then either drops every client or deals new
                // cards and clears both flags, so both tables start the next turn together.
                lock (thislock)
                {
                    bover[i] = true;

                    if (bover[0] && bover[1])
                    {
                        // A team's points for a round are the two tables' points added together
                        // and capped at 12, so 9 at Table A plus 6 at Table B gives 12. score.txt
                        // logs the sums before the cap.
                        for (int j = 0; j < roundcount; j++)
                        {
                            int ss = scores[0, 0, j] + scores[1, 0, j];
                            score[0] += ss > 12 ? 12 : ss;
                            ss = scores[0, 1, j] + scores[1, 1, j];
                            score[1] += ss > 12 ? 12 : ss;
                            // This thread's turnc[i] is only raised after this block, so the file
                            // goes into the folder of the turn just played.
                            File.AppendAllLines(logdir + "\\Turn" + turnc[i].ToString("D2") + "\\score.txt", new string[] { "round" + (j + 1).ToString("D2") + '\t' + (scores[0, 0, j] + scores[1, 0, j]) + ":" + (scores[0, 1, j] + scores[1, 1, j]) });
                        }
                        label_turnscore.Text = "Turn" + turnc[i] + " Score " + score[0] + ":" + score[1];
                        File.AppendAllLines(logdir + "\\Turn" + turnc[i].ToString("D2") + "\\score.txt", new string[] { "Turn" + turnc[i].ToString("D2") + " Score " + score[0] + ":" + score[1] });
                        // The turn goes to the higher total; equal totals give no one a point.
                        if (score[0] > score[1])
                        {
                            finalscore[0]++;
                        }
                        else if (score[0] < score[1])
                        {
                            finalscore[1]++;
                        }
                        label_finalscore.Text = "Final Score " + finalscore[0] + ":" + finalscore[1];
                        File.AppendAllLines(logdir + "\\Turn" + turnc[i].ToString("D2") + "\\score.txt", new string[] { "Final Score " + finalscore[0] + ":" + finalscore[1] });
                        // Per-round scores and turn totals start again from 0 for the next turn.
                        scores = new int[2, 2, roundcount];
                        for (int m = 0; m < 2; m++)
                        {
                            this.score[m] = 0;
                        }
                        // With the box checked, every client is dropped and both tables stay
                        // waiting until eight new logins and Start. Otherwise new deals are made
                        // and both tables go on at once.
                        if (checkBox_ccaat.Checked)
                        {
                            CloseAllClientConnection();
                        }
                        else
                        {
                            MakePorkers();
                            bover[0] = false;
                            bover[1] = false;
                        }
                    }
                    // Each table raises only its own turn number.
                    turnc[i]++;
                }
            }//turn
            // Once both tables have set their events, waitFinishGame ends the game.
            autoEvents[i].Set();
        }

        /// <summary>
        /// Closes all eight seats and paints every panel dark green; called when a game ends and
        /// after a turn with the close checkbox set.
        /// </summary>
        void CloseAllClientConnection()
        {
            for (int i = 0; i < 8; i++)
            {
                CloseConnect(i);
            }
            this.panel_A1.BackColor = Color.DarkGreen;
            this.panel_A2.BackColor = Color.DarkGreen;
            this.panel_A3.BackColor = Color.DarkGreen;
            this.panel_A4.BackColor = Color.DarkGreen;
            this.panel_B1.BackColor = Color.DarkGreen;
            this.panel_B2.BackColor = Color.DarkGreen;
            this.panel_B3.BackColor = Color.DarkGreen;
            this.panel_B4.BackColor = Color.DarkGreen;
        }
        /// <summary>
        /// Classifies a set of card ids by rank counts. It returns UNKNOWN for an empty set (a
        /// pass), ERROR for an invalid id, more than four of a rank, or no matching pattern, and
        /// otherwise the type, its start rank, its length and any kickers. The ids are sorted
        /// first, so start is the lowest rank reaching the highest count.
        /// </summary>
        PlayPorksType PlayTypeOfPks(ArrayList alPks)
        {
            // The caller's list is sorted in place; afterwards the caller uses only its count.
            alPks.Sort();
            int tc = alPks.Count;
            if (tc == 0)
            {
                return new PlayPorksType(PorksType.UNKNOWN);
            }
            int ml = 0;
            // cc counts cards per rank, with ranks 0 to 14 as given by pmp.
            int[] cc = new int[15];
            int start = -1;
            for (int i = 0; i < alPks.Count; i++)
            {
                int pv = pmp((int)alPks[i]);
                if (pv == -1)
                {
                    return new PlayPorksType(PorksType.ERROR);
                }
                else
                {
                    cc[pv]++;
                    if (cc[pv] > 4)
                    {
                        return new PlayPorksType(PorksType.ERROR);
                    }
                    if (cc[pv] > ml)
                    {
                        ml = cc[pv];
                        start = pv;
                    }
                }
            }
            int[] cl = new int[5]; //各重复张数对应的牌面值个数
            for (int i = 0; i < 15; i++)
            {
                // cl[n] is the number of ranks that appear exactly n times, so a pair of rank 5
                // and a pair of rank 6 give cl[2] = 2 and cl[0] = 13.
                cl[cc[i]]++;
            }

            // All singles: one card, ranks 13 and 14 together as a rocket, or a straight.
            if (ml == 1)
            {
                if (tc == 1)
                {
                    return new PlayPorksType(PorksType.ONE, start, 1);
                }
                else if (tc == 2 && cc[13] == 1 && cc[14] == 1)
                {
                    // Ranks 13 and 14 each have only one card, ids 52 and 53, so a rocket is
                    // exactly those two.
                    return new PlayPorksType(PorksType.ROCKET, start, 1);
                }
                else
                {
                    int cs = 0;
                    // A straight has at least five cards and runs only through ranks below 12, so
                    // ranks 12, 13 and 14 cannot be part of one.
                    for (int i = start; i < start + tc && i < 12; i++)
                    {
                        if (cc[i] != 1)
                        {
                            break;
                        }
                        cs++;
                    }
                    if (cs == tc && tc >= 5)
                    {
                        return new PlayPorksType(PorksType.SEQUENCE, start, tc);
                    }
                }
            }
            else
            if (ml == 2)
            {
                if (tc >= 6)
                {
                    int cs = 0;
                    // A pair run needs at least three pairs (tc >= 6) on consecutive ranks below
                    // 12, and no other card.
                    for (int i = start; i < start + tc / 2 && i < 12; i++)
                    {
                        if (cc[i] != 2)
                        {
                            break;
                        }
                        cs++;
                    }
                    if (cs * 2 == tc)
                    {
                        return new PlayPorksType(PorksType.SEQUENCETWO, start, tc / 2);
                    }
                }
                else
                if (tc == 2)
                {
                    // Any other number of pairs, such as four cards in two pairs, matches nothing
                    // and falls through to ERROR.
                    return new PlayPorksType(PorksType.TWO, start, 1);
                }
            }
            else if (ml == 3)
            {
                // A triple on its own, with one single kicker (four cards), or with one pair (five
                // cards).
                if (tc == 3)
                {
                    return new PlayPorksType(PorksType.THREE, start, tc / 3);
                }
                else
                if (tc == 4)
                {
                    int[] kicker = new int[1];
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] == 1)
                        {
                            kicker[0] = i;
                            break;
                        }
                    }
                    // With four cards and ml of 3, the one remaining card is a single, and its
                    // rank becomes the kicker.
                    return new PlayPorksType(PorksType.THREEWITHONE, start, 1, kicker);
                }
                else
                if (tc == 5)
                {
                    int[] kicker = new int[1];
                    int c = 0;
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] == 2)
                        {
                            kicker[c++] = i;
                            break;
                        }
                    }
                    // c stays 0 when the two extra cards are of different ranks, so a triple with
                    // two singles matches nothing.
                    if (c == 1)
                    {
                        return new PlayPorksType(PorksType.THREEWITHTWO, start, 1, kicker);
                    }
                }
                else
                {
                    int co = 0;
                    // A triple run needs at least two consecutive triples, starting below 11 and
                    // staying below 12. start and co are the first rank and length of the run.
                    for (int i = 0; i < 11; i++)
                    {
                        if (cc[i] == ml)
                        {
                            co = 1;
                            for (int j = i + 1; j < 12; j++)
                            {
                                if (cc[j] != ml)
                                {
                                    break;
                                }
                                co++;
                            }
                            if (co > 1)
                            {
                                start = i;
                                break;
                            }
                        }
                    }
                    // A run of n triples has 3n cards alone, 4n with one single each and 5n with
                    // one pair each. For example, three 4s, three 5s and two singles make 8 cards,
                    // and 8 / 4 = 2 = co.
                    if (tc % 3 == 0 && tc / 3 == co)
                    {
                        return new PlayPorksType(PorksType.SEQUENCETHREE, start, tc / 3);
                    }
                    else
                    if (tc % 4 == 0 && tc / 4 == co)
                    {
                        // Every card outside the run is a kicker, filled in rank order.
                        int c = 0;
                        int[] kicker = new int[co];
                        for (int i = 0; i < 15; i++)
                        {
                            if (cc[i] > 0)
                            {
                                if (i < start || i > start + co - 1)
                                {
                                    for (int j = 0; j < cc[i]; j++)
                                    {
                                        kicker[c++] = i;
                                    }
                                }
                            }
                        }
                        return new PlayPorksType(PorksType.SEQUENCETHREEWITHONE, start, tc / 4, kicker);
                    }
                    else
                    if (tc % 5 == 0 && tc / 5 == co)
                    {
                        int c = 0;
                        int[] kicker = new int[co];
                        for (int i = 0; i < 15; i++)
                        {
                            if (cc[i] > 0)
                            {
                                if (i < start || i > start + co - 1)
                                {
                                    // Each pair outside the run counts as one kicker; c must reach
                                    // co, so a kicker made of two singles instead of a pair fails.
                                    for (int j = 0; j < cc[i] / 2; j++)
                                    {
                                        kicker[c++] = i;
                                    }
                                }
                            }
                        }
                        if (c == co)
                        {
                            return new PlayPorksType(PorksType.SEQUENCETHREEWITHTWO, start, tc / 5, kicker);
                        }
                    }
                }
            }
            else if (ml == 4)
            {
                // Four cards of one rank alone make a FOUR; four of a rank with two extra cards of
                // any kind make four with two kickers.
                if (tc == 4)
                {
                    return new PlayPorksType(PorksType.FOUR, start, 1);
                }
                else if (tc == 6)
                {
                    int[] kicker = new int[2];
                    int c = 0;
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] > 0 && i != start)
                        {
                            for (int j = 0; j < cc[i]; j++)
                            {
                                kicker[c++] = i;
                            }
                        }
                    }
                    return new PlayPorksType(PorksType.FOURWITHONE, start, 1, kicker);
                }
                else if (tc == 8)
                {
                    int[] kicker = new int[2];
                    int c = 0;
                    // Eight cards holding a four: either two fours, where the second four counts
                    // as two pairs, or a four and two pairs, give four with two pairs.
                    if (cl[4] == 2 || (cl[4] == 1 && cl[2] == 2))
                    {
                        for (int i = 0; i < 15; i++)
                        {
                            if (cc[i] > 0 && i != start)
                            {
                                for (int j = 0; j < cc[i] / 2; j++)
                                {
                                    kicker[c++] = i;
                                }
                            }
                        }
                        if (c == 2)
                        {
                            return new PlayPorksType(PorksType.FOURWITHTWO, start, 1, kicker);
                        }
                    }
                    else
                    if (cl[4] == 1 && cl[1] == 1 && cl[3] == 1)
                    {
                        bool isfind = false;
                        for (int i = 0; i < 11; i++)
                        {
                            if (!isfind)
                            {
                                if (cc[i] >= 3 && cc[i + 1] >= 3)
                                {
                                    start = i;
                                    isfind = true;
                                }
                            }
                        }
                        if (isfind)
                        {
                            for (int i = 0; i < 15; i++)
                            {
                                if (cc[i] == 1 || cc[i] == 4)
                                {
                                    kicker[c++] = i;
                                }
                            }
                            if (c == 2)
                            {
                                return new PlayPorksType(PorksType.SEQUENCETHREEWITHONE, start, 2, kicker);
                            }
                        }
                    }
                }
                else if (tc == 10)
                {
                    // Ten cards holding a four: two consecutive triples, with the four split into
                    // two pair kickers. For example, three 3s, three 4s and four 8s make a run of
                    // 3 and 4 with kickers 8 and 8.
                    int c = 0;
                    bool isfind = false;
                    // Room for every four's kickers: more fours than this form takes give no match here.
                    int[] kicker = new int[2 * cl[4]];
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] == 4)
                        {
                            for (int j = 0; j < 2; j++)
                            {
                                kicker[c++] = i;
                            }
                        }
                        if (!isfind && i < 11)
                        {
                            if (cc[i] == 3 && cc[i + 1] == 3)
                            {
                                start = i;
                                isfind = true;
                            }
                        }
                    }
                    if (isfind)
                    {
                        return new PlayPorksType(PorksType.SEQUENCETHREEWITHTWO, start, 2, kicker);
                    }
                }
                else if (tc == 16)
                {
                    // Sixteen cards holding a four: four consecutive triples with each four adding
                    // four single kickers. For example, triples of ranks 2 to 5 plus four 9s make
                    // a run from 2 of length 4.
                    int c = 0;
                    bool isfind = false;
                    int[] kicker = new int[4 * cl[4]];
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] == 4)
                        {
                            for (int j = 0; j < 4; j++)
                            {
                                kicker[c++] = i;
                            }
                        }
                        if (!isfind && i < 9)
                        {
                            if (cc[i] == 3 && cc[i + 1] == 3 && cc[i + 2] == 3 && cc[i + 3] == 3)
                            {
                                start = i;
                                isfind = true;
                            }
                        }
                    }
                    if (isfind)
                    {
                        return new PlayPorksType(PorksType.SEQUENCETHREEWITHONE, start, 4, kicker);
                    }
                }
                else if (tc == 20)
                {

                    // With at least one single, twenty cards are read as five consecutive triples
                    // whose five kickers include each four's cards. Without a single, they are
                    // read as four consecutive triples with fours split into pair kickers, and c
                    // must reach 4, which takes two fours.
                    bool isONE = false;
                    for (int i = 0; i < 15; i++)
                    {
                        if (cc[i] == 1)
                        {
                            isONE = true;
                            break;
                        }
                    }
                    if (isONE)
                    {
                        int c = 0;
                        bool isfind = false;
                        int[] kicker = new int[4 * cl[4] + cl[1]];
                        for (int i = 0; i < 15; i++)
                        {
                            if (cc[i] == 1)
                            {
                                kicker[c++] = i;
                            }
                            else if (cc[i] == 4)
                            {
                                for (int j = 0; j < 4; j++)
                                {
                                    kicker[c++] = i;
                                }
                            }
                            if (!isfind && i < 8)
                            {
                                if (cc[i] == 3 && cc[i + 1] == 3 && cc[i + 2] == 3 && cc[i + 3] == 3 && cc[i + 4] == 3)
                                {
                                    start = i;
                                    isfind = true;
                                }
                            }
                        }
                        if (isfind)
                        {
                            return new PlayPorksType(PorksType.SEQUENCETHREEWITHONE, start, 5, kicker);
                        }
                    }
                    else
                    {
                        int c = 0;
                        bool isfind = false;
                        int[] kicker = new int[2 * cl[4]];
                        for (int i = 0; i < 15; i++)
                        {
                            if (cc[i] == 4)
                            {
                                for (int j = 0; j < 2; j++)
                                {
                                    kicker[c++] = i;
                                }
                            }
                            if (!isfind && i < 9)
                            {
                                if (cc[i] == 3 && cc[i + 1] == 3 && cc[i + 2] == 3 && cc[i + 3] == 3)
                                {
                                    start = i;
                                    isfind = true;
                                }
                            }
                        }
                        if (isfind && c == 4)
                        {
                            return new PlayPorksType(PorksType.SEQUENCETHREEWITHTWO, start, 4, kicker);
                        }
                    }
                }
                // Longer triple runs whose single kickers come partly from fours. The run length
                // is tc / 4, every rank in it holds at least three cards and stays below 12, a
                // four inside the run gives one kicker, and every card outside the run is a
                // kicker. For example, four 3s, four 4s, three 5s and a single give a run from 3
                // of length 3 with kickers 3, 4 and the single.
                if (tc > 11)
                {
                    if (cl[4] > 1 && tc % 4 == 0)
                    {
                        bool isfind = false;
                        int runlength = tc / 4;
                        int[] kicker = new int[runlength];

                        int c = 0;
                        for (int i = 0; i < 13 - runlength; i++)
                        {
                            if (cc[i] > 2)
                            {
                                isfind = true;
                                for (int j = i; j < i + runlength; j++)
                                {
                                    if (cc[j] < 3)
                                    {
                                        isfind = false;
                                        break;
                                    }
                                }
                                if (isfind)
                                {
                                    start = i;
                                    break;
                                }
                            }
                        }
                        if (isfind)
                        {
                            for (int i = 0; i < 15; i++)
                            {
                                if (cc[i] == 4 && i >= start && i < start + runlength)
                                {
                                    kicker[c++] = i;
                                }
                                else
                                {
                                    if (i < start || i > start + runlength - 1)
                                    {
                                        for (int j = 0; j < cc[i]; j++)
                                        {
                                            kicker[c++] = i;
                                        }
                                    }
                                }
                            }

                            if (c == runlength)
                            {
                                return new PlayPorksType(PorksType.SEQUENCETHREEWITHONE, start, runlength, kicker);
                            }
                        }
                    }
                }
            }
            return new PlayPorksType(PorksType.ERROR);
        }
        /// <summary>
        /// Ends the round when any active seat has no cards left. It logs and sends GAMEOVER with
        /// that seat's letter to all three seats, reads each OK GAMEOVER without checking it, and
        /// writes bidvalue × factor to the winner's team for round k. A farmer win adds 1 to factor
        /// while bantispring holds, and a landlord win adds 1 when both farmers still hold 17
        /// cards. Returns whether the round ended.
        /// </summary>
        bool GameOver(int i, int k, int llw, int bidvalue, int factor, bool bantispring, string logpath)
        {
            int winner = -1;
            int l;
            for (l = 0; l < 3; l++)
            {
                if (pksCounts[posactive[i, l]] <= 0)
                {
                    winner = l;
                    break;
                }
            }
            if (l < 3)
            {
                // winner is an index into posactive; adding llw, the landlord's letter offset,
                // gives back the letter that seat played under. With the landlord at B (llw 1) and
                // winner index 2: (2 + 1) mod 3 = 0, which is letter A.
                File.AppendAllLines(logpath, new string[] { "GAMEOVER " + (char)('A' + (winner + llw) % 3) });
                for (int m = 0; m < 3; m++)
                {
                    sws[posactive[i, m]].WriteLine("GAMEOVER " + (char)('A' + (winner + llw) % 3));
                    ReadReply(posactive[i, m], "OK GAMEOVER");
                }
                //统计比分
                if (winner > -1)
                {
                    if (winner != 0)
                    {
                        if (bantispring)
                        {
                            factor++;
                        }
                    }
                    if (winner == 0)
                    {
                        if (pksCounts[posactive[i, 1]] == 17 && pksCounts[posactive[i, 2]] == 17)
                        {
                            factor++;
                        }
                    }
                    // posactive[i, winner] / 4 is the winning team: a bid of 3 with factor 2 gives
                    // 6. There is no cap here; the turn total caps each round's two-table sum at
                    // 12.
                    scores[i, posactive[i, winner] / 4, k] = bidvalue * factor;
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// Card ids run from 0 to 53. Ids 0 to 51 fall into ranks four at a time (id / 4 gives 0 to
        /// 12), 52 gives 13 and 53 gives 14; any other id returns -1, which makes the play ERROR.
        /// </summary>
        int pmp(int x)//pmp即POINT_MAP
        {
            if (x > 53 || x < 0)
            {
                return -1;
            }
            if (x == 53)
            {
                return 14;
            }
            else
            {
                return x / 4;
            }
        }

        /// <summary>
        /// Scores a round lost by seat x, at active index v, through a bad or missing reply. The
        /// points go to the team of the first active seat outside x's team, at 3 × factor capped at
        /// 12, and all three seats then receive GAMEOVER with that opponent's letter. Every caller
        /// passes the pksCounts field itself.
        /// </summary>
        void ErrorGameOver(int i, int k, int v, int x, int factor, bool bantispring, int[] pksCounts)
        {
            //非法出牌或超时者x，给对方计分
            int y = 0;
            for (int m = 0; m < 3; m++)
            {
                // Seats 0 to 3 and 4 to 7 are the two teams, so this picks the first active seat
                // on the other team.
                if ((posactive[i, m] > 3 && x < 4) || (posactive[i, m] < 4 && x > 3))
                {
                    y = m;
                    break;
                }
            }
            // factor gains 1 if the landlord fails while bantispring holds, or if a farmer fails
            // while both farmers still hold 17 cards. Before play begins, callers pass bantispring
            // as false and the farmers' counts are not both 17, so a failure while dealing,
            // bidding or handing out the bottom cards scores 3.
            if (bantispring && v == 0)
            {
                factor++;
            }
            if (v != 0)
            {
                if (pksCounts[posactive[i, 1]] == 17 && pksCounts[posactive[i, 2]] == 17)
                {
                    factor++;
                }
            }
            // factor 2 gives 6; factor 5 would give 15, which is capped to 12.
            scores[i, posactive[i, y] / 4, k] = 3 * factor > 12 ? 12 : 3 * factor;
            // Index 0's letter undoes the rotation done after bidding, as in GameOver.
            for (int m = 0; m < 3; m++)
            {
                sws[posactive[i, m]].WriteLine("GAMEOVER " + (char)('A' + (y + cposs[posactive[i, 0]] - 'A') % 3));
                ReadReply(posactive[i, m], "OK GAMEOVER");
            }
        }
        /// <summary>
        /// Reads one line from seat j, waiting up to Timeoutms, and returns it whole if it starts
        /// with wishreply. A null, short, mismatched or failed read returns "", which every caller
        /// treats as an error; with wishreply "BID ", "BID B2" comes back as it is and "PASS" gives
        /// "".
        /// </summary>
        string ReadReply(int j, string wishreply)
        {
            string reply = null;
            try
            {
                reply = srs[j].ReadLine(Timeoutms);
                if (reply == null || ((reply != null) && reply.Length < wishreply.Length || (reply != null && reply.Length >= wishreply.Length && !reply.Substring(0, wishreply.Length).Equals(wishreply))))
                {
                    reply = "";
                }
            }
            catch (Exception)
            {
                reply = "";
            }
            return reply;
        }

        /// <summary>
        /// True only when all eight seats have a writer, meaning both teams have four logins;
        /// listenThread enables Start on that.
        /// </summary>
        bool IsAllReady()
        {
            bool ready = true;
            for (int j = 0; j < 8; j++)
            {
                if (sws[j] == null)
                {
                    ready = false;
                    break;
                }
            }
            return ready;
        }

        /// <summary>
        /// Stops the listener, so that no player logs in again, aborts all worker threads, so that no
        /// table meets a closed seat, and closes every client. Errors from stopping are ignored, so
        /// the form always closes.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (listener != null)
            {
                try
                {
                    listener.Stop();
                }
                catch { }
            }
            if (thread != null)
            {
                try
                {
                    thread.Abort();
                }
                catch { }
                thread = null;
            }
            if (waitThread != null)
            {
                try
                {
                    waitThread.Abort();
                }
                catch { }
                waitThread = null;
            }
            for (int j = 0; j < 2; j++)
            {
                if (threads[j] != null)
                {
                    try
                    {
                        threads[j].Abort();
                    }
                    catch { }
                    threads[j] = null;
                }
            }
            // Seats are closed last, after every thread that uses them has been aborted.
            for (int j = 0; j < 8; j++)
            {
                CloseConnect(j);
            }
        }

        /// <summary>
        /// Closes and clears seat j's writer and reader, which frees the slot for that team's next
        /// login, and paints its panel dark green. For an empty seat, only the panel is repainted.
        /// </summary>
        void CloseConnect(int j)
        {
            if (sws[j] != null)
            {
                sws[j].Close();
                sws[j] = null;
            }
            if (srs[j] != null)
            {
                srs[j].Close();
                srs[j] = null;
            }
            // The seat-to-panel mapping is the same as in listenThread and in the ping loop.
            if (j == 0)
            {
                this.panel_A1.BackColor = Color.DarkGreen;
            }
            else if (j == 1)
            {
                this.panel_A3.BackColor = Color.DarkGreen;
            }
            else if (j == 2)
            {
                this.panel_B2.BackColor = Color.DarkGreen;
            }
            else if (j == 3)
            {
                this.panel_B4.BackColor = Color.DarkGreen;
            }
            else if (j == 4)
            {
                this.panel_A2.BackColor = Color.DarkGreen;
            }
            else if (j == 5)
            {
                this.panel_A4.BackColor = Color.DarkGreen;
            }
            else if (j == 6)
            {
                this.panel_B1.BackColor = Color.DarkGreen;
            }
            else if (j == 7)
            {
                this.panel_B3.BackColor = Color.DarkGreen;
            }
        }

        /// <summary>
        /// Builds a new random deal for each round of a turn; called by Start and, when clients
        /// stay connected, between turns. Both tables play these same deals.
        /// </summary>
        void MakePorkers()
        {
            rmps = new RandomMakePorkers[roundcount];
            for (int i = 0; i < roundcount; i++)
            {
                rmps[i] = new RandomMakePorkers();
            }
        }

        /// <summary>
        /// Enabled only when all eight seats are filled. It makes the deals for the turn, clears
        /// the round displays, zeroes the scores on turn 1, and releases both table threads from
        /// their ping loops by clearing bover.
        /// </summary>
        private void button_Start_Click(object sender, EventArgs e)
        {
            button_Start.Enabled = false;
            MakePorkers();
            label_turnscore.Text = "";
            listBox_TableAScore.Items.Clear();
            listBox_TableBScore.Items.Clear();
            progressBar_tablea.Value = 0;
            progressBar_tableb.Value = 0;
            // Scores are reset here only on turn 1; for later turns, the end-of-turn step has
            // already reset them.
            if (turnc[0] == 1 && turnc[1] == 1)
            {
                scores = new int[2, 2, roundcount];
                for (int i = 0; i < 2; i++)
                {
                    this.score[i] = 0;
                }
            }
            // The flags are cleared last, so the deals already exist when the tables leave their
            // ping loops.
            bover[0] = false;
            bover[1] = false;
        }

        /// <summary>
        /// Fills the round counts 1 to 100 and selects 24 (index 23), and fills the odd turn counts
        /// 1 to 99 and selects 7 (index 3).
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            for (int i = 1; i < 101; i++)
            {
                comboBox_roundcount.Items.Add(i);
            }
            comboBox_roundcount.SelectedIndex = 23;
            for (int i = 1; i < 100; i = i + 2)
            {
                comboBox_turncount.Items.Add(i);
            }
            comboBox_turncount.SelectedIndex = 3;
        }
    }
}
