/*
 * An NLog target that renders each log event with its layout and appends the resulting text and
 * level, as a LogMessage, to the shared static LogContainer collection.
 */
namespace RALRARIX.Logging
{
    using NLog;
    using NLog.Targets;

    /// <summary>
    /// NLog configuration refers to this target by this name.
    /// </summary>
    [Target("ExternalLogger")]
    public sealed class ExternalLogger : TargetWithLayout
    {
        public ExternalLogger()
        {

        }

        protected override void Write(LogEventInfo logEvent)
        {
            LogMessage message = new LogMessage(this.Layout.Render(logEvent), logEvent.Level);
            this.SendTheMessage(message);
        }

        private void SendTheMessage(LogMessage message)
        {
            LogContainer.AddMessage(message);
        }
    }
}
