using NLog;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace RALRARIX.DotNet2Esri
{
    /// <summary>
    /// Pomocná třída obsahující konfigurační parametry DotNet2Esri.
    /// </summary>
    public static class Config
    {
        /// <summary>
        /// Objekt určený pro logování zpráv
        /// </summary>
        private static Logger _logger;

        #region Properties
        /// <summary>
        /// DotNet2Esri configuration file
        /// </summary>
        public static ConfigFile ConfigFile { get; set; }

        /// <summary>
        /// List of spatial relation operations supported for the spatial checks
        /// </summary>
        public static List<SpatialRelOperationEnum> SupportedSpatialCheckRelations { get; set; }

        /// <summary>
        /// List of check methods supported for the spatial checks
        /// </summary>
        public static List<CheckMethodEnum> SupportedCheckMethods { get; set; }
        #endregion


        #region Constructor
        /// <summary>
        /// A static constructor runs once, on first access to Config. If it throws, for example
        /// when the file is missing, every later access to Config fails with
        /// TypeInitializationException.
        /// </summary>
        static Config()
        {
            // Inicializace loggeru
            _logger = LogManager.GetCurrentClassLogger();
        
            // Načtu dotnet2esri konfigurační soubor
            String configFilePath = "dotnet2esri.config";
            _logger.Trace("Inicializuji konfiguracni soubor {0}...", configFilePath);
            ConfigFile = TrySetConfigFromFile(configFilePath);

            // Config strings are checked against these lists. A relation added here also needs a
            // branch in DoSpatialCheck, otherwise no target dataset is picked for it.
            SupportedSpatialCheckRelations = new List<SpatialRelOperationEnum> 
            {
                SpatialRelOperationEnum.WITHIN,
                SpatialRelOperationEnum.CONTAINS
            };
            SupportedCheckMethods= new List<CheckMethodEnum>
            {
                CheckMethodEnum.ADD,
                CheckMethodEnum.VALIDATE
            };
        }

        /// <summary>
        /// The file is looked up next to the executing assembly, not in the current working
        /// directory.
        /// </summary>
        private static ConfigFile TrySetConfigFromFile(string configFilePath)
        {
            // Načtu cestu k adresáři .net dll...
            string pathPrefix = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            string configFileFullPath = Path.Combine(pathPrefix, configFilePath);

            if (!File.Exists(configFileFullPath))
            {
                throw new FileNotFoundException(String.Format("Nepodařilo se nalézt soubor {0}.", configFileFullPath));
            }

            // Načtu obsah celého souboru do stringu...
            string configFileContent;
            using (StreamReader reader = new StreamReader(configFileFullPath))
            {
                configFileContent = reader.ReadToEnd();
            }

            // nechám objekt ConfigFile naparsovat soubor formátu JSON do korektní náležité struktury hodnot.
            return JsonConvert.DeserializeObject<ConfigFile>(configFileContent);
        }
        #endregion
    }


    /// <summary>
    /// Struktura obsahující obsah konfiguračního souboru aplikace myšlena pro JSON parser NewtonSoft.Json pro .NET
    /// </summary>
    public class ConfigFile
    {
        private Import _import;
        private Update _update;

        /// <summary>
        /// If the key is missing from the JSON, this stays false.
        /// </summary>
        [JsonProperty("skipNullPolygons")]
        public bool SkipNullPolygons { get; set; }

        [JsonProperty("import")]
        public Import Import
        {
            get { return _import; }
            set { _import = value; }
        }

        /// <summary>
        /// The manager constructor reads Update.ArchiveDatasets without a null check, so the
        /// "update" section has to be present even for import-only runs.
        /// </summary>
        [JsonProperty("update")]
        public Update Update
        {
            get { return _update; }
            set { _update = value; }
        }

        /// <summary>
        /// If the key is missing from the JSON, this stays null.
        /// </summary>
        [JsonProperty("featureClassesToSkip")]
        public List<String> FeatureClassesToSkip { get; set; }
    }

    /// <summary>
    /// Třída reprezentující objekt konfigurace importu
    /// </summary>
    public class Import
    {

    }

    /// <summary>
    /// Třída reprezentující objekt konfigurace pro prostorové kontroly 
    /// </summary>
    public class Update
    {
        /// <summary>
        /// Prostorové kontroly.
        /// </summary>
        [JsonProperty("spatialChecks")]
        public List<SpatialCheck> SpatialChecks { get; set; }

        /// <summary>
        /// When null or empty, the manager opens no archive workspace and deletes run without one.
        /// </summary>
        [JsonProperty("archiveDatasets")]
        public List<String> ArchiveDatasets { get; set; }
    }


    /// <summary>
    /// Třída reprezentující konfiguraci pro prostorovou kontrolu.
    /// </summary>
    public class SpatialCheck
    {
        /// <summary>
        /// Compared case-insensitively with the feature name of the current batch.
        /// </summary>
        [JsonProperty("featureToCheck")]
        public string VfrFeatureToCheck { get; set; }

        /// <summary>
        /// Must match a CheckMethodEnum name, ignoring case. Other values only produce log lines
        /// and change nothing.
        /// </summary>
        [JsonProperty("checkMethod")]
        public String CheckMethod { get; set; }

        /// <summary>
        /// Upper-cased and compared with SpatialRelOperationEnum names. An unsupported value makes
        /// DoSpatialCheck log an error and return null.
        /// </summary>
        [JsonProperty("spatialRelOp")]
        public String SpatialRelationOper { get; set; }

        /// <summary>
        /// Resolved by name in the feature-type container of the feature being checked.
        /// </summary>
        [JsonProperty("featureToCheckAgainst")]
        public String FeatureToCheckAgainst { get; set; }
    }
}
