using System;
using System.IO;

namespace GarneFen {
    public class MyStreamReader : StreamReader {
        public MyStreamReader(Stream stream) : base(stream) {
        }

        private delegate string ReadLineDelegate();

        /// <summary>
        /// Waits up to timeoutms for a line. On timeout the pending read is left running and is not
        /// cancelled, so it may still consume a line later.
        /// </summary>
        public string ReadLine(int timeoutms) {
            ReadLineDelegate d = new ReadLineDelegate(ReadLine);
            IAsyncResult result = d.BeginInvoke(null, null);
            result.AsyncWaitHandle.WaitOne(timeoutms);//timeout in milliseconds
            // IsCompleted is checked rather than the WaitOne result, so a read that finishes just
            // after the wait still returns its line.
            if (result.IsCompleted) {
                return d.EndInvoke(result);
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
