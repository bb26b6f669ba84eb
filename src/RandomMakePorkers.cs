/*
 * Deals the integers 0 to 53 at random into three comma-separated strings of 17 distinct values
 * each, read through the indexer. The 3 values no string received go into Leftover in ascending
 * order. All the work runs in the constructor, which shares one static Random across instances.
 */
using System;
using System.ComponentModel;

namespace GarneFen {
    class RandomMakePorkers {
        [DefaultValue("")]
        public string this[int i] {
            get {
                return result[i];
            }
            set {
                result[i] = value;
            }
        }
        [DefaultValue("")]
        public string Leftover {
            get {
                return leftover;
            }
        }

        public RandomMakePorkers() {
            if (rand == null) {
                rand = new Random();
            }
            bool[] exist = new bool[54];
            for (int i = 0; i < 54; i++) {
                exist[i] = false;
            }
            for (int i = 0; i < 3; i++) {
                for (int j = 0; j < 17; j++) {
                    int t = rand.Next(54);
                    // Redraws until an unused value comes up; at most 50 are taken before any
                    // draw, so one is always free.
                    while (exist[t]) {
                        t = rand.Next(54);
                    }
                    exist[t] = true;
                    result[i] += t;
                    // A comma follows every value but the 17th, giving e.g. "5,40,...,12".
                    if (j < 16) {
                        result[i] += ",";
                    }
                }
            }
            int count = 0;
            for (int i = 0; i < 54; i++) {
                if (!exist[i]) {
                    count++;
                    leftover += i;
                    // Exactly 3 values remain, so commas follow only the first two.
                    if (count < 3) {
                        leftover += ",";
                    }
                }
            }
        }

        private static Random rand = null;
        private string[] result = {"", "", ""};
        private string leftover = "";
    }
}
