/*
 * Defines the categories a play can fall into, and a record pairing one category with two integers
 * and an optional integer array. Each constructor fills more of these fields.
 */
namespace GarneFen {
    public enum PorksType {
        UNKNOWN,
        ONE,
        TWO,
        THREE,
        THREEWITHONE,
        THREEWITHTWO,
        FOUR,
        FOURWITHONE,
        FOURWITHTWO,
        SEQUENCE,
        SEQUENCETWO,
        SEQUENCETHREE,
        SEQUENCETHREEWITHONE,
        SEQUENCETHREEWITHTWO,
        ROCKET,
        ERROR
    }

    public class PlayPorksType {
        public PorksType type;
        public int pts, len;
        public int[] with;
        
        /// <summary>
        /// Only type is set, so pts and len stay 0 and with stays null.
        /// </summary>
        public PlayPorksType(PorksType type) {
            this.type = type;
        }

        public PlayPorksType(PorksType type, int pts, int len) {
            this.type = type;
            this.pts = pts;
            this.len = len;
        }

        public PlayPorksType(PorksType type, int pts, int len, int[] with) {
            this.type = type;
            this.pts = pts;
            this.len = len;
            this.with = with;
        }
    }
}
