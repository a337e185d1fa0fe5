/*
 * Ranks log severities, numbered 0 (DEBUG) to 4 (FATAL) by order.
 */
namespace Tables4Act.Utilities {
    public enum LogLevel {
        DEBUG,
        INFO,
        WARNING,
        ERROR,
        FATAL
    }
}
