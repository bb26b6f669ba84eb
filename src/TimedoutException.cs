/*
 * Signals that a wait ran out of time; MyStreamReader.ReadLine(int) throws it when no line is
 * ready within its timeout.
 */
using System;
using System.Runtime.Serialization;

namespace GarneFen {
    [Serializable]
    internal class TimedoutException : Exception {
        public TimedoutException() {
        }

        public TimedoutException(string message) : base(message) {
        }

        public TimedoutException(string message, Exception innerException) : base(message, innerException) {
        }

        protected TimedoutException(SerializationInfo info, StreamingContext context) : base(info, context) {
        }
    }
}
