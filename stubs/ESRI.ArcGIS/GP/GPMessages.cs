// Stand-in for ArcObjects (ESRI.ArcGIS.Geodatabase, GP messages).
// Validation messages are kept one per parameter (index = parameter index); a host reads them back
// with Count / GetMessage(i) (Type, ErrorCode, Description); MessageAdded lets a host print messages as they come.
using System;
using System.Collections.Generic;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriGPMessageType
    {
        esriGPMessageTypeEmpty,
        esriGPMessageTypeInformative,
        esriGPMessageTypeWarning,
        esriGPMessageTypeError,
        esriGPMessageTypeAbort
    }

    public interface IGPMessage
    {
        esriGPMessageType Type { get; }
        int ErrorCode { get; }
        string Description { get; }
    }

    public interface IGPMessages
    {
        int Count { get; }
        IGPMessage GetMessage(int index);
        void AddMessage(string description);
        void AddWarning(string description);
        void AddError(int errorCode, string description);
        void AddAbort(string description);
        void ReplaceError(int index, int errorCode, string description);
        void ReplaceWarning(int index, string description);
    }

    public class GPMessageClass : IGPMessage
    {
        /// <summary>
        /// ArcObjects creates GPMessageClass with no arguments and sets Type, ErrorCode and
        /// Description afterwards; here they are fixed at construction and read-only.
        /// </summary>
        public GPMessageClass(esriGPMessageType type, int errorCode, string description)
        {
            Type = type;
            ErrorCode = errorCode;
            Description = description;
        }

        public esriGPMessageType Type { get; }
        public int ErrorCode { get; }
        public string Description { get; }
    }

    public class GPMessagesClass : IGPMessages
    {
        private readonly List<IGPMessage> _messages = new List<IGPMessage>();

        /// <summary>
        /// ArcObjects' GPMessages has no such event; here Add raises it for each added message,
        /// padding included, while a replacement at an existing index does not.
        /// </summary>
        public event Action<IGPMessage> MessageAdded;

        public int Count
        {
            get { return _messages.Count; }
        }

        public IGPMessage GetMessage(int index)
        {
            return _messages[index];
        }

        public void AddMessage(string description)
        {
            Add(esriGPMessageType.esriGPMessageTypeInformative, 0, description);
        }

        public void AddWarning(string description)
        {
            Add(esriGPMessageType.esriGPMessageTypeWarning, 0, description);
        }

        public void AddError(int errorCode, string description)
        {
            Add(esriGPMessageType.esriGPMessageTypeError, errorCode, description);
        }

        public void AddAbort(string description)
        {
            Add(esriGPMessageType.esriGPMessageTypeAbort, 0, description);
        }

        public void ReplaceError(int index, int errorCode, string description)
        {
            Replace(index, new GPMessageClass(esriGPMessageType.esriGPMessageTypeError, errorCode, description));
        }

        public void ReplaceWarning(int index, string description)
        {
            Replace(index, new GPMessageClass(esriGPMessageType.esriGPMessageTypeWarning, 0, description));
        }

        internal void Add(esriGPMessageType type, int errorCode, string description)
        {
            var message = new GPMessageClass(type, errorCode, description);
            _messages.Add(message);
            MessageAdded?.Invoke(message);
        }

        private void Replace(int index, IGPMessage message)
        {
            while (_messages.Count <= index)
                Add(esriGPMessageType.esriGPMessageTypeEmpty, 0, "");
            _messages[index] = message;
        }
    }
}
