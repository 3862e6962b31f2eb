/*
 * Pairs the rendered message text with its NLog level; both are set only by the constructor.
 */
namespace RALRARIX.Logging
{
    using NLog;

    public class LogMessage
    {
        public LogMessage(string message, LogLevel level)
        {
            this.Message = message;
            this.Level = level;
        }

        public string Message { get; private set; }

        public LogLevel Level { get; private set; }
    }
}
