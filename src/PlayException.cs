using System;

namespace GarneFen {
    /// <summary>
    /// Thrown when a play breaks the rules, so the round ends by forfeit.
    /// </summary>
    internal class PlayException : Exception {
        public PlayException() {
        }
    }
}
