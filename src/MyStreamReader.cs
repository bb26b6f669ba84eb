using System;
using System.IO;

namespace GarneFen {
    public class MyStreamReader : StreamReader {
        public MyStreamReader(Stream stream) : base(stream) {
        }

        private delegate string ReadLineDelegate();
        private ReadLineDelegate d;
        private IAsyncResult result;

        /// <summary>
        /// Waits up to timeoutms for a line. On timeout the read is left pending, and the next call
        /// waits on it, so its line is returned then and no two reads run at once.
        /// </summary>
        public string ReadLine(int timeoutms) {
            if (result == null) {
                d = new ReadLineDelegate(ReadLine);
                result = d.BeginInvoke(null, null);
            }
            result.AsyncWaitHandle.WaitOne(timeoutms);//timeout in milliseconds
            // IsCompleted is checked rather than the WaitOne result, so a read that finishes just
            // after the wait still returns its line.
            if (result.IsCompleted) {
                IAsyncResult done = result;
                result = null;
                string line = d.EndInvoke(done);
                done.AsyncWaitHandle.Close();
                return line;
            } else {
                // Raised when no line arrives within the timeout.
                throw new TimedoutException("Timed Out!");
            }
        }
    }

    public class MyStreamWriter : StreamWriter {
        public MyStreamWriter(Stream stream) : base(stream) {
        }

        public override void WriteLine(string value) {
            base.WriteLine(value);
        }
    }
}
