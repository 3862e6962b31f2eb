using System;
using System.Reflection;
using System.IO;
using NLog;
using Newtonsoft.Json;

namespace RALRARIX.VfrGpTools
{
    /// <summary>
    /// Trida pro snadny pristup ke konfiguracnimu souboru. Nastaveni se
    /// nacita pouze jednou jako staticka trida.
    /// </summary>
    public static class Config
    {
        private static NLog.Logger _logger;

        /// <summary>
        /// Vlastnost ConfigFile trídy odpovídá struktuře konfiguračního souboru.
        /// Toto lze předat uživateli v konzolové aplikaci pro ruční konfiguraci.
        /// </summary>
        public static ConfigFile ConfigFile { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        static Config()
        {
            _logger = LogManager.GetCurrentClassLogger();
            // If file is not found, throw an exception.
            string configFile = "vfrgp.config";
            _logger.Trace("Inicializuji konfiguracni soubor {0}...", configFile);
            // Runs once, on first use of Config. Any exception here, such as the missing file,
            // reaches callers wrapped in TypeInitializationException, and Config stays unusable
            // for the rest of the process.
            ConfigFile = TrySetConfigFromFile(configFile);
            // The file must contain folderForVfrFiles; if the key is absent the value is null and
            // this line throws.
            ConfigFile.folderForVfrFiles = ConfigFile.folderForVfrFiles.TrimEnd().TrimStart();
        }

        /// <summary>
        /// Deserializace konfiguračního souboru ve formátu JSON do struktury definované trídou
        /// ConfigFile. Pokud konfigurační soubor neexistuje, vyvolá se výjimka FileNotFoundException.
        /// </summary>
        /// <param name="configFilePath">Jméno konfiguračního souboru</param>
        private static ConfigFile TrySetConfigFromFile(string configFilePath)
        {
            // Konfigurační soubor leží v místě následujícím po spustitelném souboru.
            string assemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            // Resolved next to the assembly, not against the current working directory.
            string fileToOpen = Path.Combine(assemblyFolder, configFilePath);

            if (!File.Exists(fileToOpen))
            {
                throw new FileNotFoundException(string.Format("Nepodařilo se nalézt soubor {0}.", fileToOpen));
            }

            string jsonFileText;
            using (StreamReader sr = new StreamReader(@fileToOpen))
            {
                jsonFileText = sr.ReadToEnd();
            }

            return JsonConvert.DeserializeObject<ConfigFile>(jsonFileText);
        }

    }
}
