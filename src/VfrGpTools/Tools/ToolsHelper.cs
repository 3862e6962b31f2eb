/*
 * Checks workspace paths, reads single header elements from VFR XML files, builds and parses dated
 * VFR file names, downloads and unpacks compressed VFR files, and offers date, code-list and
 * folder utilities. The download path runs DownloadVfrFile, then GetDownloadUri to form the URL,
 * then WebClient to fetch the archive into the system temp folder, then ExtractCompressedFile to
 * dispatch to ExtractZip or ExtractGZip, and finally deletes the temporary archive. The base URL,
 * proxy settings, expected version and the extraction mode are read from the shared
 * Config.ConfigFile. Most failures are logged and reported as false, an empty string or a default
 * date rather than thrown.
 */
using ZipFile = Ionic.Zip.ZipFile;
using Ionic.Zip;
using Newtonsoft.Json;
using NLog;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

namespace RALRARIX.VfrGpTools.Tools
{
    public static class ToolsHelper
    {
        /// <summary>
        /// Extensions tried for download and accepted for extraction. GetDownloadUri indexes into
        /// this array by attempt number, and ExtractCompressedFile takes the gzip branch only when
        /// a second entry exists here.
        /// </summary>
        private static readonly string[] _supportedCompressions = new string[] { ".zip" };
        /// <summary>
        /// Czech culture used to parse the eight-digit date prefix of VFR file names. The second
        /// argument lets user overrides of that culture apply.
        /// </summary>
        private static readonly IFormatProvider DATE_TIME_FORMAT_PROVIDER =
            new CultureInfo("cs-CZ", true);
        private const string DATE_TIME_FORMAT_VFRFILENAME = "yyyyMMdd";

        #region FIELDS
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        private static ConfigFile ConfigFile => Config.ConfigFile;
        /// <summary>
        /// Read once, when the type is initialised, so Config.ConfigFile must be loaded before
        /// ToolsHelper is first touched. Later changes to the config URL are not picked up.
        /// </summary>
        private static string _vfrDownloadBasePath = ConfigFile.VfrDownloadUrl;
        /// <summary>
        /// Fallback extension that GetDownloadUri uses once the attempt index runs past
        /// _supportedCompressions.
        /// </summary>
        private const string _vfrDownloadCompression = ".zip";

        // Prefix jmena souboru VFR stazeneho pro celou obec s vymenou parcel
        private const string _downloadFilePrefixObec = "OB";

        // Prefix jmena souboru VFR stazeneho pro cely stat se zmenovou vetou
        private const string _downloadFilePrefixStat = "ST";

        // cast jmena souboru VFR stazeneho obsahujici datum (podle tohoto datumu je filtrovano stazeni z NEN)
        private const string _downloadFileDateFormat = "yyyyMMdd";
        #endregion

        #region PUBLIC METHODS

        /// <summary>
        /// Zjisteni, zda cesta k personalni file-geodatabazi existuje
        /// </summary>
        /// <param name="path">Cesta k personalni FGDB</param>
        /// <returns>True/false cesta GDB existuje a validni</returns>
        public static bool IsValidFGDBWorkspace(this string path)
        {
            // A null or empty path is rejected before any file system call.
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (!Directory.Exists(path))
            {
                return false;
            }
            // Both conditions are required: an existing directory whose extension is exactly
            // ".gdb". The comparison is case-sensitive, so ".GDB" fails.
            if (Path.GetExtension(path) == ".gdb")
            {
                return true;
            }
            return false;
        }

        public static bool IsValidSDEWorkspace(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            // Only the extension is checked, case-sensitively; unlike the .gdb check, the file
            // does not have to exist.
            if (Path.GetExtension(path) == ".sde")
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// Zjisteni zda adresar existuje
        /// </summary>
        /// <param name="path">Cesta k personalni FGDB</param>
        /// <returns>True/false cesta GDB existuje a validni</returns>
        public static bool IsValidDirectory(this string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }
            if (Directory.Exists(path))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Ziskani typu VFR souboru z extrahovane vety <vf:TypSouboru> 
        /// </summary>
        /// <param name="inFile">XML soubor</param>
        /// <returns>Typ VFR souboru</returns>
        public static String GetVfrFileType(string inFile)
        {
            // Stays empty when the element is missing or reading fails, so callers receive ""
            // rather than an exception.
            string vetaTypSouboru = "";

            try
            {
                using (var xr = new XmlTextReader(inFile))
                {
                    xr.MoveToContent();
                    while (xr.Read())
                    {
                        // The match is on the literal qualified name, so the element is found only
                        // when the file uses the "vf" prefix. The loop stops at the first
                        // occurrence.
                        if (xr.NodeType == XmlNodeType.Element && xr.Name == "vf:TypSouboru")
                        {
                            vetaTypSouboru = xr.ReadElementContentAsString();
                            break;
                        }

                    }
                }
            }
            catch (Exception exc)
            {
                // The error is swallowed after logging, and the method falls through to return an
                // empty string.
                _logger.Warn("Pri cteni souboru {0} doslo k chybe: {1}", inFile, exc.ToString());
            }
            return vetaTypSouboru;
        }

        /// <summary>
        /// Vraci datum ze jmena xml souboru.
        /// Format jmena souboru: <datum><_OB/_ST>_<kodobce/ZKSH/UVOH>_<UKSH>.xml
        /// </summary>
        /// <param name="inFile">Jmeno souboru s cestou</param>
        /// <returns>Datum souboru</returns>
        public static DateTime GetVfrDateFromFileName(this string inFile)
        {
            // A null or empty input skips parsing and returns default(DateTime), which is
            // DateTime.MinValue.
            DateTime dateVfr = new DateTime();
            string fileName = String.Empty;

            if (!String.IsNullOrEmpty(inFile))
            {
                // Both slash kinds are accepted, so Windows and forward-slash paths both work. The
                // date is always the first eight characters of the bare file name.
                int lastIndex = inFile.LastIndexOfAny(new[] { '\\', '/' });
                if (lastIndex == -1)
                {
                    // A name shorter than eight characters makes Substring throw
                    // ArgumentOutOfRangeException; it is not caught here.
                    fileName = inFile.Substring(0, 8);
                }
                else
                {
                    fileName = inFile.Substring(lastIndex + 1, 8);
                }
                // ParseExact throws FormatException unless those eight characters are digits
                // forming a valid yyyyMMdd date.
                dateVfr = DateTime.ParseExact(fileName, DATE_TIME_FORMAT_VFRFILENAME, DATE_TIME_FORMAT_PROVIDER);
            }
            return dateVfr;
        }

        /// <summary>
        /// Vytvori jmeno souboru stavoveho pro export z NEN dle zadaneho datumu
        /// </summary>
        /// <param name="kodObce">Kod obce ve ktere jsou parcely vymenovany</param>
        /// <param name="date">Datum, do ktereho je pozadovane stahnout vymenu parcel</param>
        /// <returns>Jmeno souboru pro stazeni</returns>
        public static string GetVfrFileNameStavovy(string kodObce, DateTime date)
        {
            // Produces "<yyyyMMdd>_OB_<kodObce>_UKSH.xml". GetVfrDateFromFileName reads the date
            // back from this prefix, and GetKodObceFromFileName reads the code from the third
            // underscore-separated part.
            return string.Format("{0}_{1}_{2}_{3}.xml", date.ToString(_downloadFileDateFormat), _downloadFilePrefixObec, kodObce, "UKSH");
        }

        /// <summary>
        /// Vytvori jmeno souboru zmenoveho pro export z NEN dle zadaneho datumu
        /// </summary>
        /// <param name="date">Datum, do ktereho je pozadovane stahnout ZKSH</param>
        /// <returns>Jmeno souboru pro stazeni</returns>
        public static string GetVfrFileNameZmenovy(this DateTime date)
        {
            // Produces "<yyyyMMdd>_ST_ZKSH.xml", with the same date prefix that
            // GetVfrDateFromFileName parses.
            return string.Format("{0}_{1}_{2}.xml", date.ToString(_downloadFileDateFormat), _downloadFilePrefixStat, "ZKSH");
        }

        /// <summary>
        /// Ziskani nazvu predchoziho souboru z XML souboru
        /// </summary>
        /// <param name="inFile">XML soubor</param>
        /// <returns>Nazev predchoziho souboru, pokud se nejedna UKSH vraci prazdny retezec</returns>
        public static String GetPreviousVfrFileName(this string inFile)
        {
            string vetaPredchoziSoubor = string.Empty;
            // This method has no try/catch, unlike GetVfrFileType, so a missing file or malformed
            // XML propagates to the caller. If the element is absent, the result is an empty
            // string.
            using (var xr = new XmlTextReader(inFile))
            {
                xr.MoveToContent();
                while (xr.Read())
                {
                    if (xr.NodeType == XmlNodeType.Element && xr.Name == "vf:PredchoziSoubor")
                    {
                        vetaPredchoziSoubor = xr.ReadElementContentAsString();
                        break;
                    }
                }
            }
            return vetaPredchoziSoubor;
        }

        /// <summary>
        /// Zjisteni, zda XML soubor má odpovídající verzi
        /// </summary>
        /// <param name="inFile">XML soubor k ověření</param>
        /// <returns>True pokud odpovídá požadované verzi, jinak False</returns>
        public static bool IsVfrVersionValid(this string inFile)
        {
            using (var xr = new XmlTextReader(inFile))
            {
                if (xr == null)
                {
                    _logger.Error("Nepodařilo se otevřít soubor XML pro načtení jeho verze!");
                    return false;
                }
                try
                {
                    xr.MoveToContent();
                    while (xr.Read())
                    {
                        if (xr.NodeType == XmlNodeType.Element)
                        {
                            if (xr.Name == "vf:VerzeVFR")
                            {
                                // Only the first vf:VerzeVFR element is compared, as an exact,
                                // case-sensitive string match against the configured version. A
                                // mismatch breaks out of the loop and returns false.
                                if (xr.ReadElementContentAsString() ==
                                    ConfigFile.VfrVersion)
                                {
                                    return true;
                                }
                                break;
                            }
                        }
                    }
                    return false;
                }
                catch (Exception e)
                {
                    // Any read or parse error counts as an invalid version, so callers cannot tell
                    // a bad file from a wrong version.
                    _logger.Warn(string.Format("Nepodařilo se ověřit verzi VFR, chyba: {0}", e.Message));
                    return false;
                }
            }
        }

        /// <summary>
        /// Stahne VFR soubor dle zadaneho jmena z NEN.
        /// </summary>
        /// <param name="vfrFileName">Soubor ke stazeni</param>
        /// <param name="localXMLFile">Cesta, kam bude xml soubor ulozen</param>
        /// <returns>Informace o uspechu operace</returns>
        public static bool DownloadVfrFile(string vfrFileName, string localXMLFile)
        {
            _logger.Info("Stahuji soubor {0}...", vfrFileName);
            // Declared outside the retry loop so that the finally block can delete whatever
            // archive the latest attempt wrote.
            string localCompressedFile = null;
            try
            {
                _logger.Trace("Vytvarim WebClient...");

                // nastaveni podporovanych protokolu TLS
                ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls |
                    SecurityProtocolType.Tls11 |
                    SecurityProtocolType.Tls12;

                Uri downloadUri;

                // Stahneme soubor s prvni dostupnou kompresi
                WebClient webClient = new WebClient();
                if (ConfigFile.Proxy.UseProxy)
                {
                    // SetProxy throws ArgumentException on incomplete settings. The outer catch
                    // turns that into a logged false return.
                    SetProxy(webClient);
                }
                // Counts failed attempts. It also selects the extension in GetDownloadUri: index 0
                // uses _supportedCompressions[0], and any index beyond the array falls back to
                // _vfrDownloadCompression.
                int compressionIndex = 0;

                // With three attempts and a ten-second pause after each of the first two failures,
                // a file that never downloads costs about twenty seconds before false is returned.
                int maxAttempts = 3;
                bool maxAttemptsCondition = true;

                while (maxAttemptsCondition)
                {
                    try
                    {
                        try
                        {
                            // A null Uri from GetDownloadUri, or a relative one, makes the
                            // Segments access below throw a non-WebException. That skips the
                            // retries and lands in the outer catch.
                            downloadUri = GetDownloadUri(vfrFileName, compressionIndex);

                            // stahovani probiha do systémového tempu - na konci stazeni a rozbaleni je
                            // stazene soubor odmazan
                            localCompressedFile = Path.Combine(Path.GetTempPath(), downloadUri.Segments[downloadUri.Segments.Length - 1]);
                            webClient.DownloadFile(downloadUri, localCompressedFile);
                            maxAttemptsCondition = false;
                            // The success message is logged only when a retry was needed; a
                            // first-try success stays quiet.
                            if (compressionIndex > 0)
                            {
                                _logger.Info("Stazeni souboru probehlo v poradku.");
                            }
                            // The extraction result becomes the method's result. The finally block
                            // runs after extraction, so the archive is still present while it is
                            // unpacked.
                            return ExtractCompressedFile(localXMLFile, localCompressedFile);
                        }
                        catch (WebException exc)
                        {
                            // Only WebException triggers a retry. Other exceptions go straight to
                            // the outer catch.
                            compressionIndex++;
                            if (compressionIndex >= maxAttempts)
                            {
                                maxAttemptsCondition = false;
                                // Rethrown on the third failure so that the outer catch logs the
                                // full error and returns false.
                                throw exc;
                            }
                            // 10 sec necham mezi pokusy
                            int waitTime = 10;
                            _logger.Info("Soubor se nepodařilo stáhnout, čekám {0}s a opakuji stahování ({1}. pokus)", waitTime, compressionIndex);
                            Thread.Sleep(waitTime * 1000);
                            continue;
                        }
                    }
                    finally
                    {
                        // vymazani stazeneho souboru z temp adresare, pokud existuje
                        try
                        {
                            // Runs after every attempt, whether it succeeded, returned or failed.
                            // Deleting the file is best-effort, and a failure here only logs a
                            // warning.
                            if (localCompressedFile != null && File.Exists(localCompressedFile))
                            {
                                File.Delete(localCompressedFile);
                            }
                        }
                        catch
                        {
                            _logger.Warn("Soubor {0} se nepodařilo smazat.", localCompressedFile);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Warn("Soubor {0} se nepodařilo stáhnout - buď neexistuje nebo při jeho stahování došlo k chybě. Původní chybová hláška: {1}",
                    vfrFileName, e.ToString());
                return false;
            }
            // Reached only if the loop exits without returning or throwing, which the current flow
            // does not do.
            return false;
        }

        private static void SetProxy(WebClient webClient)
        {
            _logger.Trace("Nastavuji proxy...");
            int port;
            // An empty or non-numeric configured port falls back to 8080.
            if (!int.TryParse(ConfigFile.Proxy.Port, out port))
            {
                port = 8080;
            }
            string username = ConfigFile.Proxy.Username;
            string password = ConfigFile.Proxy.Password;
            string uri = ConfigFile.Proxy.Uri;
            // Only empty strings are rejected here. The thrown ArgumentException propagates to
            // DownloadVfrFile's outer catch.
            if (username == string.Empty || password == string.Empty || uri == string.Empty)
            {
                throw new ArgumentException("Parametry proxy nebyly spravne nacteny");
            }
            _logger.Debug("Parametry proxy nastaveny, uri: {0}, port: {1}, username: {2}", uri, port, username);
            NetworkCredential myNetworkCredential = new NetworkCredential();
            IWebProxy wproxy = new WebProxy(uri, port);
            myNetworkCredential.UserName = username;
            myNetworkCredential.Password = password;
            wproxy.Credentials = myNetworkCredential;
            webClient.Proxy = wproxy;
            // Resolves a sample URI through the proxy purely for the trace log; it does not test
            // connectivity.
            _logger.Trace("Proxy nastavena: {0}", webClient.Proxy.GetProxy(new Uri("http://www.seznam.cz")));
        }


        private static Uri GetDownloadUri(String vfrFileName, int downloadCompressionIndex = -1)
        {
            Uri downloadUri;
            string absoluteUri;
            // The default of -1 and any index at or past the array length both select the fallback
            // extension. With one supported entry, index 0 uses the array and indexes 1 and 2 use
            // the fallback.
            if (downloadCompressionIndex > -1 && downloadCompressionIndex < _supportedCompressions.Length)
            {
                // The parts are concatenated without separators, so the configured base URL must
                // already end with the path separator expected before the file name.
                absoluteUri = _vfrDownloadBasePath + vfrFileName + _supportedCompressions[downloadCompressionIndex];
            }
            else
            {
                absoluteUri = _vfrDownloadBasePath + vfrFileName + _vfrDownloadCompression;
            }
            // When parsing fails, the method logs a warning and returns null instead of throwing.
            if (!Uri.TryCreate(absoluteUri, UriKind.RelativeOrAbsolute, out downloadUri))
            {
                _logger.Warn("Spatna URL" + absoluteUri);
            }
            return downloadUri;
        }

        public static bool ExtractCompressedFile(string localXmlFile, string localCompressedFile)
        {
            // Dispatch depends only on the file name's extension, compared case-sensitively, not
            // on the file's content.
            string compression = Path.GetExtension(localCompressedFile);
            if (compression == _supportedCompressions[0])
            {
                return ExtractZip(localXmlFile, localCompressedFile);
            }
            if (_supportedCompressions.Length > 1 && compression == _supportedCompressions[1])
            {
                return ExtractGZip(localXmlFile, localCompressedFile);
            }
            // An unknown extension is a logged error and a false result; nothing is thrown.
            string message = string.Format("Soubor {0} nema podporovanou kompresy, nelze jej zpracovat!", localCompressedFile);
            _logger.Error(message);
            return false;
        }

        private static bool ExtractZip(string localXmlFile, string localCompressedFile)
        {
            try
            {
                string targetDirectory = Path.GetDirectoryName(localXmlFile);
                string targetFileName = Path.GetFileName(localXmlFile);
                // Ensures a trailing separator, which the StartsWith check in the checked branch
                // depends on.
                if (!targetDirectory.EndsWith(Path.DirectorySeparatorChar.ToString()))
                {
                    targetDirectory += Path.DirectorySeparatorChar;
                }
                using (ZipFile zip = ZipFile.Read(localCompressedFile))
                {
                    foreach (ZipEntry entry in zip.Entries)
                    {
                        // With download checking off, every entry is extracted after the path
                        // check and then renamed to the requested XML file name.
                        if (!Config.ConfigFile.CheckDownloadedFile)
                        {
                            string fullTargetDirectory = Path.GetFullPath(targetDirectory);
                            // Rejects any entry whose resolved path leaves the target directory;
                            // for example, "../x.xml" resolves to the parent and fails. One
                            // rejected entry aborts the whole extraction.
                            if (!IsEntryInsideDirectory(fullTargetDirectory, entry.FileName))
                            {
                                _logger.Warn("Soubor v zip {0} neodpovida cestou cilovemu adresari {1}! Nelze jej rozbalit!", entry.FileName, fullTargetDirectory);
                                return false;
                            }
                            entry.Extract(fullTargetDirectory);
                            // File.Move does not overwrite, so an existing file at the target name
                            // makes it throw. The catch below then returns false.
                            File.Move(Path.Combine(fullTargetDirectory, entry.FileName), Path.Combine(fullTargetDirectory, targetFileName));
                            continue;
                        }
                        // With checking on, each entry's name must end with the requested file
                        // name, ignoring case. Any other entry aborts with false, so the archive
                        // may hold only the expected XML.
                        if (entry.FileName.EndsWith(targetFileName, StringComparison.OrdinalIgnoreCase))
                        {
                            string fullTargetDirectory = Path.GetFullPath(targetDirectory);
                            // This compares the normalised directory with the raw one, so it holds
                            // only when localXmlFile's directory is already an absolute,
                            // normalised path. A relative "out\" becomes a full path that does not
                            // start with "out\".
                            if (fullTargetDirectory.StartsWith(targetDirectory, StringComparison.Ordinal) &&
                                IsEntryInsideDirectory(fullTargetDirectory, entry.FileName))
                            {
                                // The file is extracted under its entry name, not renamed. The
                                // file lands on localXmlFile only when the entry name matches that
                                // name exactly.
                                entry.Extract(fullTargetDirectory);
                            }
                            else
                            {
                                _logger.Warn("Soubor v zip {0} neodpovida cestou cilovemu adresari {1}! Nelze jej rozbalit!", entry.FileName, fullTargetDirectory);
                                return false;
                            }
                        }
                        else
                        {
                            _logger.Warn("Soubor v zip {0} neodpovida cilovemu souboru! Nelze jej rozbalit!", entry.FileName);
                            return false;
                        }
                    }

                }
                return true;
            }
            catch
            {
                _logger.Warn("Soubor {0} se nepodařilo rozbalit.", localCompressedFile);
                return false;
            }
        }

        private static bool IsEntryInsideDirectory(string fullTargetDirectory, string entryName)
        {
            // Adds a trailing separator so that a sibling directory such as "dir2" cannot pass a
            // prefix check against "dir".
            string baseDirectory = fullTargetDirectory.EndsWith(Path.DirectorySeparatorChar.ToString())
                ? fullTargetDirectory
                : fullTargetDirectory + Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments before the comparison. If the entry name is
            // rooted, Path.Combine returns it unchanged, so it passes only if it already lies
            // inside the base directory.
            string fullEntryPath = Path.GetFullPath(Path.Combine(baseDirectory, entryName));
            return fullEntryPath.StartsWith(baseDirectory, StringComparison.OrdinalIgnoreCase);
        }

        private static bool ExtractGZip(string localXmlFile, string localCompressedFile)
        {
            try
            {
                // File.Create overwrites an existing target. The output stream wraps the inner
                // using blocks so that it is closed before any cleanup in the catch.
                using (Stream outputStream = File.Create(localXmlFile))
                {
                    using (Stream fileStream = File.OpenRead(localCompressedFile))
                    using (Stream gzipStream = new GZipStream(fileStream, CompressionMode.Decompress))
                    {
                        byte[] buffer = new byte[1024];
                        int read;
                        // The file is copied in 1024-byte chunks until Read returns 0 at the end
                        // of the decompressed stream.
                        while ((read = gzipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            outputStream.Write(buffer, 0, read);
                        }
                    }
                }
                return true;
            }
            catch
            {
                // Removes a partly written output so that a failed unpack leaves no truncated XML
                // behind.
                if (File.Exists(localXmlFile))
                {
                    File.Delete(localXmlFile);
                }
                _logger.Warn("Soubor {0} se nepodařilo rozbalit.", localCompressedFile);
                return false;
            }
        }

        /// <summary>
        /// Vraci zadane datum, pokud se jedna o posledni den mesice a nejde o dnesni den.
        /// Jinak vraci posledni den predchoziho mesice.
        /// (Stahovane soubory musi byt pouze z kompletniho mesice)
        /// </summary>
        /// <param name="currentDate"></param>
        /// <returns>Vraci DateTime dle podminek.</returns>
        public static DateTime GetLastDayInMonth(DateTime currentDate)
        {
            // Returns the input unchanged only when it is already the last day of its month and
            // its date is not today. Today is treated as an incomplete month even on its last day.
            if (currentDate.Day == DateTime.DaysInMonth(currentDate.Year, currentDate.Month) &&
                (DateTime.Now.Date != currentDate.Date))
            {
                return currentDate;
            }
            else
            {
                int month = currentDate.Month;
                int year = currentDate.Year;
                // In January the year rolls back. Month 1 becomes month 12 of the previous year,
                // and DaysInMonth then gives 31.
                if (month == 1)
                {
                    month = 12;
                    year--;
                }
                else month--;
                int lastDayInMonth = DateTime.DaysInMonth(year, month);
                // The result has no time part; the time of currentDate is dropped in this branch
                // but kept in the branch above.
                return new DateTime(year, month, lastDayInMonth);
            }
        }

        /// <summary>
        /// Vraci veskera data mezi dvema datumy. Pocatecni datum neni do seznamu pridano, koncove ano.
        /// </summary>
        /// <param name="beginDate">Prvni datum</param>
        /// <param name="endDate">Posledni datum</param>
        /// <returns></returns>
        public static IList<DateTime> GetAllDatesBetween(this DateTime beginDate, DateTime endDate)
        {
            // The comparison includes the time of day, while the loop below compares dates only.
            if (beginDate > endDate)
            {
                throw new Exception("Existující databáze je novější než změnová databáze.");
            }
            IList<DateTime> datesBetween = new List<DateTime>();

            // The loop runs until the day's date text equals the day after endDate, so times are
            // ignored and endDate is included. For example, an endDate three days after beginDate
            // yields three dates. Equal dates yield an empty list, because the first day already
            // matches the stop value.
            for (DateTime day = beginDate.AddDays(1); day.ToString("yyyyMMdd") != endDate.AddDays(1).ToString("yyyyMMdd"); day = day.AddDays(1))
            {
                datesBetween.Add(day);
            }
            return datesBetween;
        }

        /// <summary>
        /// Nacte kody obci ze souboru s kody obci oddelenych znakem noveho radku. Kody obci musi mit delku 6 znaku, jinak budou ignorovany.
        /// </summary>
        /// <param name="cestaTxt">Cesta k textovemu souboru s kody obci.</param>
        /// <returns></returns>
        public static List<String> GetKodyObci(string cestaTxt)
        {
            string line;
            // Opened before the try, so a missing file throws from the constructor without the
            // debug log.
            StreamReader sr = new StreamReader(cestaTxt);
            Regex rx = new Regex(@"\d{6}");
            List<String> kodyObci = new List<String>();
            try
            {
                while ((line = sr.ReadLine()) != null)
                {
                    line = line.Trim();
                    // The regex alone would accept six digits inside a longer line; the length
                    // check narrows this to lines that are exactly six digits after trimming. The
                    // non-short-circuit & evaluates both sides, which has no effect on the result.
                    if (rx.IsMatch(line) & (line.Length == 6))
                    {
                        kodyObci.Add(line);
                        continue;
                    }
                    // Invalid lines, blank ones included, are logged and skipped rather than
                    // failing the load.
                    _logger.Debug("{0} neni platny kod obce", line);
                }
            }
            catch
            {
                _logger.Debug("Chyba pri zpracovani souboru kodu obci.");
                // The error is logged at debug level and then rethrown unchanged; the finally
                // block still closes the reader.
                throw;
            }
            finally
            {
                sr.Close();
            }
            return kodyObci;
        }

        public static bool TryCreateRandomFolder(string destFolder, out string randomFolderPath)
        {
            // Set before the try, so the out value holds the intended path even when the method
            // returns false.
            randomFolderPath = Path.Combine(destFolder, Path.GetRandomFileName());
            try
            {
                Directory.CreateDirectory(randomFolderPath);
                return true;
            }
            catch (Exception e)
            {
                _logger.Error("Nepodarilo se vytvorit pracovni adresar v {0}. Chyba: {1}", destFolder, e.Message);
                return false;
            }
        }

        public static String GetKodObceFromFileName(string vfrFilePath)
        {
            // The third underscore-separated part is returned. "<date>_OB_<code>_UKSH.xml" gives
            // the code, but "<date>_ST_ZKSH.xml" gives "ZKSH.xml". Fewer than three parts gives an
            // empty string.
            string[] fileName = Path.GetFileName(vfrFilePath).Split('_');
            if (fileName.Count() > 2)
            {
                return fileName[2];
            }
            return string.Empty;
        }
        #endregion


        public const string VFRFILETYPE_OBUKSH = "OB_UKSH";
        public const string VFRFILETYPE_STUKSH = "ST_UKSH";
        public const string VFRFILETYPE_STZKSH = "ST_ZKSH";
        public const string VFRFILETYPE_STUVOH = "ST_UVOH";

        /// <summary>
        /// Maps each operation type to the file-type strings it accepts. These are the same values
        /// as the VFRFILETYPE_ constants above, written out as literals, so a change to either
        /// place must be made in both. The dictionary is public and mutable.
        /// </summary>
        public static Dictionary<Vfr2Esri.VfrOperationTypeEnum, List<string>> SupportedVfrFileTypes = new Dictionary<Vfr2Esri.VfrOperationTypeEnum, List<string>>()
        {
            { Vfr2Esri.VfrOperationTypeEnum.StavovyUkaz, new List<string>() { "OB_UKSH", "ST_UKSH", "ST_UVOH" } },
            { Vfr2Esri.VfrOperationTypeEnum.ZmenovaVeta, new List<string>() { "ST_ZKSH" } }
        };

    }



}
