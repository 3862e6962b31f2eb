/*
 * Forwards log entries to geoprocessing messages. It subscribes to the shared
 * LogContainer.Messages collection, and each LogMessage added there is passed on to the given
 * IGPMessages, with the log level deciding whether it becomes an error, a warning or a plain
 * message.
 */
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using ESRI.ArcGIS.Geodatabase;
using NLog;

namespace RALRARIX.VfrGpTools.Logging
{
    public class GpLogHandler
    {

        /// <summary>
        /// The shared collection the constructor subscribes to.
        /// </summary>
        private ObservableCollection<RALRARIX.Logging.LogMessage> collection;
        private IGPMessages _gpMessages;

        public GpLogHandler(IGPMessages gpMessages)
        {
            collection = RALRARIX.Logging.LogContainer.Messages;
            collection.CollectionChanged += HandleChange;
            _gpMessages = gpMessages;
        }

        private void HandleChange(object sender, NotifyCollectionChangedEventArgs e)
        {

            // Error and Fatal become errors with code 9999, and Warn becomes a warning. Info,
            // Debug and Trace become plain messages, and any other level is dropped.
            foreach (var item in e.NewItems)
            {
                var logMsg = item as RALRARIX.Logging.LogMessage;
                if (logMsg.Level == LogLevel.Error || logMsg.Level == LogLevel.Fatal)
                {
                    _gpMessages.AddError(9999,logMsg.Message);
                }
                else if (logMsg.Level == LogLevel.Warn)
                {
                    _gpMessages.AddWarning(logMsg.Message);
                }
                else if (logMsg.Level == LogLevel.Info || logMsg.Level == LogLevel.Debug ||
                         logMsg.Level == LogLevel.Trace)
                {
                    _gpMessages.AddMessage(logMsg.Message);
                }
            }
        }
    }
}
