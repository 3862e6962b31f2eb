/*
 * Holds the settings that Config reads from the JSON config file with Newtonsoft.Json, with Proxy
 * nested under the "proxy" key. Each JsonProperty attribute maps a camelCase JSON key to its
 * property.
 */
using System;
using NLog;

namespace RALRARIX.VfrGpTools
{
    public class ConfigFile
    {
        [Newtonsoft.Json.JsonProperty("vfrVersion")]
        public string VfrVersion { get; set; }
        [Newtonsoft.Json.JsonProperty("keepVfrFiles")]
        public bool KeepVfrFiles { get; set; }
        /// <summary>
        /// The JSON must include this key: Config trims it right after loading, so a missing value
        /// (null) throws there.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("folderForVfrFiles")]
        public string folderForVfrFiles { get; set; }
        [Newtonsoft.Json.JsonProperty("vfrDownloadUrl")]
        public string VfrDownloadUrl { get; set; }
        /// <summary>
        /// Left null when the JSON has no "proxy" object.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("proxy")]
        public Proxy Proxy { get; set; }
        [Newtonsoft.Json.JsonProperty("checkDownloadedFile")]
        public bool CheckDownloadedFile { get; set; }
    }

    public class Proxy
    {
        [Newtonsoft.Json.JsonProperty("useProxy")]
        public bool UseProxy { get; set; }
        [Newtonsoft.Json.JsonProperty("uri")]
        public string Uri { get; set; }
        /// <summary>
        /// Kept as text, so a JSON number here would need converting by the reader.
        /// </summary>
        [Newtonsoft.Json.JsonProperty("port")]
        public string Port { get; set; }
        [Newtonsoft.Json.JsonProperty("username")]
        public string Username { get; set; }
        [Newtonsoft.Json.JsonProperty("password")]
        public string Password { get; set; }
    }
}
