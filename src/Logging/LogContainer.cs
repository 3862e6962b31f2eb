/*
 * Keeps logged messages in one process-wide observable collection, created once by the static
 * constructor, so listeners are notified as ExternalLogger appends entries.
 */
namespace RALRARIX.Logging
{
    using System.Collections.ObjectModel;

    public static class LogContainer
    { 
        static LogContainer()
        {
            Messages = new ObservableCollection<LogMessage>();
        }

        public static ObservableCollection<LogMessage> Messages { get; private set; }

        public static void AddMessage(LogMessage message)
        {
            Messages.Add(message);
        }
    }
}
