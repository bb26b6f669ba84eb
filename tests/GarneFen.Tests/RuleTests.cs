using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace GarneFen.Tests {
    // The rules and error paths that the jobs rest on.
    public class RuleTests {
        // One window for all the cases: each new window makes fonts and an icon for GDI+ to free.
        static readonly FormMain Referee = new FormMain();

        /// <summary>
        /// Calls the private PlayTypeOfPks with the ids boxed in an ArrayList. Because the call
        /// goes through reflection, renaming or re-typing that method breaks every case at run
        /// time, not at build time.
        /// </summary>
        static PlayPorksType Classify(params int[] ids) {
            var method = typeof(FormMain).GetMethod("PlayTypeOfPks", BindingFlags.Instance | BindingFlags.NonPublic);
            return (PlayPorksType)method.Invoke(Referee, new object[] { new ArrayList(ids) });
        }

        [Theory]
        [InlineData(PorksType.UNKNOWN, 0, 0, new int[0])]
        [InlineData(PorksType.ONE, 1, 1, new[] { 5 })]
        [InlineData(PorksType.TWO, 1, 1, new[] { 4, 5 })]
        [InlineData(PorksType.THREE, 1, 1, new[] { 4, 5, 6 })]
        [InlineData(PorksType.THREEWITHONE, 1, 1, new[] { 0, 4, 5, 6 })]
        [InlineData(PorksType.THREEWITHTWO, 1, 1, new[] { 0, 1, 4, 5, 6 })]
        [InlineData(PorksType.FOUR, 1, 1, new[] { 4, 5, 6, 7 })]
        [InlineData(PorksType.FOURWITHONE, 1, 1, new[] { 0, 4, 5, 6, 7, 8 })]
        [InlineData(PorksType.FOURWITHTWO, 1, 1, new[] { 0, 1, 4, 5, 6, 7, 8, 9 })]
        // The same cards give the same type and points whatever their order.
        [InlineData(PorksType.SEQUENCE, 0, 5, new[] { 16, 12, 8, 4, 0 })]
        [InlineData(PorksType.SEQUENCETWO, 0, 3, new[] { 0, 1, 4, 5, 8, 9 })]
        [InlineData(PorksType.SEQUENCETHREE, 0, 2, new[] { 4, 5, 6, 0, 1, 2 })]
        [InlineData(PorksType.SEQUENCETHREEWITHONE, 0, 2, new[] { 0, 1, 2, 4, 5, 6, 20, 24 })]
        [InlineData(PorksType.SEQUENCETHREEWITHTWO, 0, 2, new[] { 0, 1, 2, 4, 5, 6, 20, 21, 24, 25 })]
        [InlineData(PorksType.ROCKET, 13, 1, new[] { 53, 52 })]
        // Triple runs of 16 and 20 cards with more than one four, and one whose kickers are a
        // lower triple apart from it.
        [InlineData(PorksType.SEQUENCETHREEWITHONE, 0, 4, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15 })]
        [InlineData(PorksType.SEQUENCETHREEWITHONE, 0, 5, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 12, 13, 14, 16, 17, 18, 24, 28, 32 })]
        [InlineData(PorksType.SEQUENCETHREEWITHONE, 0, 5, new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 16, 17, 18, 24, 25 })]
        [InlineData(PorksType.SEQUENCETHREEWITHONE, 2, 3, new[] { 0, 1, 2, 8, 9, 10, 12, 13, 14, 16, 17, 18 })]
        public void PlayTypes(PorksType type, int pts, int len, int[] ids) {
            var play = Classify(ids);
            Assert.Equal(type, play.type);
            Assert.Equal(pts, play.pts);
            Assert.Equal(len, play.len);
        }

        /// <summary>
        /// Id 54 lies past the ids 0 to 53 that the deal hands out.
        /// </summary>
        [Theory]
        [InlineData(new[] { 54 })]
        [InlineData(new[] { 32, 36, 40, 44, 48 })]
        [InlineData(new[] { 0, 1, 4 })]
        // Four singles in a row, three pairs in a row and a single, two fours and a pair.
        [InlineData(new[] { 0, 4, 8, 12 })]
        [InlineData(new[] { 0, 1, 4, 5, 8, 9, 12 })]
        [InlineData(new[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 })]
        public void PlaysOutsideTheRulesAreErrors(int[] ids) {
            Assert.Equal(PorksType.ERROR, Classify(ids).type);
        }

        [Fact]
        public void DealGivesEveryCardOnce() {
            // The deal type is looked up by name and built with nonPublic set, so it can be
            // created even though it is not public.
            var type = typeof(FormMain).Assembly.GetType("GarneFen.RandomMakePorkers");
            var deal = Activator.CreateInstance(type, true);
            // The indexer "Item" takes a hand index from 0 to 2 and returns that hand as
            // comma-separated ids.
            var hands = Enumerable.Range(0, 3).Select(i => Ids((string)type.GetProperty("Item").GetValue(deal, new object[] { i }))).ToList();
            Assert.All(hands, h => Assert.Equal(17, h.Length));
            var leftover = Ids((string)type.GetProperty("Leftover").GetValue(deal));
            Assert.Equal(3, leftover.Length);
            // 3 × 17 + 3 = 54, and the sorted ids equal 0 to 53, so no id is missing or dealt
            // twice.
            Assert.Equal(Enumerable.Range(0, 54), hands.SelectMany(h => h).Concat(leftover).OrderBy(c => c));
        }

        static int[] Ids(string ids) {
            return ids.Split(',').Select(int.Parse).ToArray();
        }

        // Table A's seats are slots 0, 4, 1, 5, and in round n the seat in chair n - 1 is A: each
        // breaks a rule once, as A or, in round 5, as B.
        [Fact]
        public void BrokenRulesEndTheRoundByForfeit() {
            // Five rounds at one turn, so each of the four seats is A once and seats[0] plays
            // again in round 5.
            using (var s = new Server()) {
                s.Pending(5, 1);
                var seats = Seat.Eight();
                var tableA = new[] { seats[0], seats[4], seats[1], seats[5] };
                bool led = false;
                foreach (var seat in tableA) {
                    var me = seat;
                    me.Script = line => {
                        if (line == "BID WHAT") {
                            // Only seats that are A bid 3; seats[5] bids 9, which ends round 4 at
                            // the bid.
                            return "BID " + me.Letter + (me.Letter != 'A' ? 0 : me == seats[5] ? 9 : 3);
                        } else if (line != "PLAY WHAT") {
                            return null;
                        } else if (me == seats[0] && !led) {
                            led = true;
                            return "PLAY A-1";
                        } else if (me == seats[4] && me.Letter == 'A') {
                            // In round 2, seats[4] as A plays the lowest id not in its hand.
                            return "PLAY A" + Enumerable.Range(0, 54).First(c => !me.Hand.Contains(c));
                        } else if (me == seats[4]) {
                            // In round 5, seats[4] as B answers with a pair of one rank below 13.
                            return "PLAY B" + string.Join(",", me.Hand.GroupBy(c => c / 4).First(g => g.Key < 13 && g.Count() > 1).Take(2));
                        } else if (me == seats[1]) {
                            // In round 3, seats[1] is A but answers with the letter B.
                            return "PLAY B" + me.Hand[0];
                        }
                        return null;
                    };
                }
                s.Seat(seats);
                s.Click("button_Start");
                Server.Until(() => s.Scores("A").Length == 5);
                Assert.Equal(new[] { "01_01\t0:6", "01_02\t6:0", "01_03\t0:6", "01_04\t3:0", "01_05\t6:0" }, s.Scores("A"));
                // 15 is five rounds times three seats, so this requires each round's GAMEOVER to
                // reach three of table A's four seats.
                Assert.Equal(15, tableA.Sum(seat => seat.Heard.Count(l => l.StartsWith("GAMEOVER"))));
            }
        }

        // Both tables get the same hand C: a bomb, a rocket and singles. C bids 2 and the others
        // pass; team 1's landlord plays it out, team 2's breaks a rule after its rocket.
        [Fact]
        public void PlayedRoundIsScoredBidTimesMultiplier() {
            using (var s = new Server()) {
                s.Pending(1, 1);
                // Seats that receive DEAL A wait on the gate, which holds both tables back until
                // hand C has been rewritten.
                var gate = new ManualResetEventSlim();
                var seats = Seat.Eight();
                foreach (var seat in seats) {
                    var me = seat;
                    me.Script = line => {
                        if (line.StartsWith("DEAL A")) {
                            gate.Wait(10000);
                        } else if (line == "BID WHAT") {
                            return "BID " + me.Letter + (me.Letter == 'C' ? 2 : 0);
                        } else if (line == "PLAY WHAT" && me.Letter != 'C') {
                            return "PLAY " + me.Letter + "-1";
                        } else if (line == "PLAY WHAT") {
                            // C plays the four and then the pair 52, 53 while each is still wholly
                            // in its hand; after that, play is null.
                            var play = new[] { new[] { 0, 1, 2, 3 }, new[] { 52, 53 } }.FirstOrDefault(p => p.All(me.Hand.Contains));
                            if (play == null && me.Team == "team2") {
                                // After its rocket, team2's landlord plays id 54, which no deal
                                // holds.
                                return "PLAY C54";
                            }
                            // Otherwise C plays its lowest id as a single and drops it from its
                            // hand.
                            play = play ?? new[] { me.Hand.Min() };
                            Array.ForEach(play, c => me.Hand.Remove(c));
                            return "PLAY C" + string.Join(",", play);
                        }
                        return null;
                    };
                }
                s.Seat(seats);
                s.Click("button_Start");
                // One DEAL A per table shows both tables are waiting before the shared deal is
                // changed.
                Server.Until(() => seats.Count(seat => seat.Heard.Any(l => l.StartsWith("DEAL A"))) == 2);
                var deal = s.Get<Array>("rmps").GetValue(0);
                // Hand C becomes four rank-0 cards, ids 52 and 53, and eleven singles: 17 ids.
                deal.GetType().GetProperty("Item").SetValue(deal, "0,1,2,3,52,53,4,8,12,16,20,24,28,32,36,40,44", new object[] { 2 });
                gate.Set();
                Server.Until(() => s.Get<Button>("button_Pending").Enabled);
                Assert.Equal(new[] { "01_01\t8:0" }, s.Scores("A"));
                Assert.Equal(new[] { "01_01\t9:0" }, s.Scores("B"));
                // The turn total adds the two tables: 8 + 9 = 17.
                Assert.Equal("round01\t17:0", Server.Log("Turn01/score.txt")[0]);
                // 17 is capped at 12 in the turn label.
                Assert.Equal("Turn1 Score 12:0", s.Get<Label>("label_turnscore").Text);
                Assert.Equal("Final Score 1:0", s.Get<Label>("label_finalscore").Text);
            }
        }

        // A seat that adds ",-1" to each play does not win before its cards are played.
        [Fact]
        public void HandIsEmptyOnlyWhenItsCardsArePlayed() {
            using (var s = new Server()) {
                s.Pending(1, 1);
                var seats = Seat.Eight();
                foreach (var seat in seats) {
                    var me = seat;
                    me.Script = line => {
                        if (line == "BID WHAT") {
                            // Only A bids, so A takes the three bottom cards and holds 20.
                            return "BID " + me.Letter + (me.Letter == 'A' ? 3 : 0);
                        } else if (line == "PLAY WHAT") {
                            string play = me.Stub(line);
                            return play.EndsWith("-1") ? play : play + ",-1";
                        }
                        return null;
                    };
                }
                s.Seat(seats);
                s.Click("button_Start");
                Server.Until(() => s.Scores("A").Length == 1);
                var log = Server.Log("Turn01/Table_A/01.pbn");
                // The last log line is "GAMEOVER " followed by the winner's letter, at index 9.
                char winner = log.Last()[9];
                // Substring(6) drops "PLAY X", and only ids of 0 or more count as cards.
                int played = log.Where(l => l.StartsWith("PLAY " + winner)).Sum(l => Ids(l.Substring(6)).Count(c => c >= 0));
                Assert.Equal("GAMEOVER " + winner, log.Last());
                // The winner must have played its whole hand: 17 + 3 = 20 cards for A, 17 for the
                // others.
                Assert.Equal(winner == 'A' ? 20 : 17, played);
            }
        }

        // At table A, seat A of round 1 answers NO DEAL and seat A of round 2 NO LEFTOVER.
        [Fact]
        public void ForfeitInDealingOrAtTheBottomCardsEndsTheRound() {
            using (var s = new Server()) {
                s.Pending(2, 1);
                var seats = Seat.Eight();
                bool refused = false;
                seats[0].Script = line => {
                    if (!line.StartsWith("DEAL A") || refused) {
                        return null;
                    }
                    refused = true;
                    seats[0].Stub(line);
                    return "NO DEAL";
                };
                // seats[4] is A in round 2; it bids 3 and refuses the bottom cards.
                seats[4].Script = line => line == "BID WHAT" ? "BID A3" : line.StartsWith("LEFTOVER") ? "NO LEFTOVER" : null;
                s.Seat(seats);
                s.Click("button_Start");
                Server.Until(() => s.Scores("A").Length == 2);
                Assert.Equal(new[] { "01_01\t0:3", "01_02\t3:0" }, s.Scores("A"));
                // Round 1 ends at the deal, before any BID is logged.
                Assert.DoesNotContain(Server.Log("Turn01/Table_A/01.pbn"), l => l.StartsWith("BID"));
                var second = Server.Log("Turn01/Table_A/02.pbn");
                Assert.StartsWith("DEAL A", second[0]);
                // Round 2 ends after bidding, before any PLAY.
                Assert.DoesNotContain(second, l => l.StartsWith("PLAY"));
            }
        }
    }
}
