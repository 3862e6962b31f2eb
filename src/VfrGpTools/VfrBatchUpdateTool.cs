/*
 * Exposes an ArcGIS geoprocessing tool that brings a target geodatabase up to date by applying
 * daily VFR change files, one day after another, from the last date recorded in the database.
 * ParameterInfo defines nine parameters. The enum index of each must match its position in the
 * array, because every later method reads values by that index. During editing the framework calls
 * Validate, which runs UpdateParameters, the framework's internal validation and then
 * UpdateMessages. Execute reads the same indexes, downloads each day's file into a temporary
 * folder, checks that it follows on from the previous day and hands it to the converter. The
 * Installer class at the end registers the assembly on install and unregisters it on uninstall.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration.Install;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Reflection;
using RALRARIX.InstallUtils;
using RALRARIX.Vfr2Esri;
using RALRARIX.VfrGpTools.Logging;
using RALRARIX.VfrGpTools.Tools;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using NLog;

namespace RALRARIX.VfrGpTools
{
    /// <summary>
    /// Implements IGPFunction2, so geoprocessing drives the tool through ParameterInfo, Validate,
    /// Execute and the metadata properties. m_Parameters is the only state kept between calls.
    /// </summary>
    public class VfrBatchUpdateTool : IGPFunction2
    {
        /// <summary>
        /// Each member's integer value is the parameter's position in the array built by
        /// ParameterInfo. For example, folderForVfrFiles is 7 and matches param7, and
        /// outputWorkspace is 8 and matches param8. Reordering members or parameters without
        /// changing the other makes every get_Element call read the wrong parameter.
        /// </summary>
        private enum sc_parametersName
        {
            targetWorkspace,
            scratchFolder,
            updateDate,
            updateBackup,
            skipInvalidFeatures,
            checkAttribsGdb,
            keepVfrFiles,
            folderForVfrFiles,
            outputWorkspace,
        }
        
       /// <summary>
       /// One pattern serves three uses: the default date value, the check in UpdateMessages and
       /// the parse in Execute. For example, 5 March 2020 is written and read as "5.3.2020". If the
       /// three used different patterns, the default value would fail its own validation.
       /// </summary>
       private const string DATE_TIME_FORMAT = "d.M.yyyy";

        #region "Constants"

        private const VfrOperationTypeEnum VFROPTYPE = VfrOperationTypeEnum.Update; // 1 ... Update

        /// <summary>
        /// Used as the Category of the keepVfrFiles and folderForVfrFiles parameters, so the dialog
        /// shows those two in one group.
        /// </summary>
        private const string CATEGORY_XML = "Zálohování změnových XML souborů";

        #endregion "Constants"

        /// <summary>
        /// Czech culture, with user overrides allowed, used both to format and to parse the update
        /// date, so the default text and the parsed text follow the same rules.
        /// </summary>
        private readonly IFormatProvider _dateTimeFormatProv = new CultureInfo("cs-CZ", true);

        /// <summary>
        /// Maps each enum index to the parameter Name. The entry order differs from the enum, but
        /// lookups go by key, so only the key-to-name pairs matter. AddDependency on the output
        /// parameter refers to the target parameter by this name.
        /// </summary>
        private Dictionary<int, string> sc_parametersDict = new Dictionary<int, string>
                                                            {
                                                                {(int) sc_parametersName.targetWorkspace, "targetWorkspace" },
                                                                {(int) sc_parametersName.scratchFolder, "scratchFolder" },
                                                                {(int) sc_parametersName.updateDate, "updateDate" },
                                                                {(int) sc_parametersName.outputWorkspace, "outputWorkspace" },
                                                                {(int) sc_parametersName.updateBackup, "updateBackup" },
                                                                {(int) sc_parametersName.skipInvalidFeatures, "skipInvalidFeatures"},
                                                                {(int) sc_parametersName.checkAttribsGdb, "checkAttribsGdb"},
                                                                {(int) sc_parametersName.keepVfrFiles, "keepVfrFiles"},
                                                                {(int) sc_parametersName.folderForVfrFiles, "folderForVfrFiles"},
                                                            };

        private string m_ToolName = "VfrBatchUpdateTool";

        /// <summary>
        /// Stays null until the first Validate call. Validate then fills it from ParameterInfo, and
        /// UpdateParameters later replaces it with the framework's current values array.
        /// </summary>
        private IArray m_Parameters;

        /// <summary>
        /// A path relative to the assembly directory; MetadataFile joins the two.
        /// </summary>
        private string m_metadatafile = @"Tools\VfrBatchUpdateTool.xml";

        /// <summary>
        /// Used to unpack and pack parameter values and to run the framework's own validation. It
        /// is created once per tool instance.
        /// </summary>
        private IGPUtilities m_GPUtilities;

        private static Logger _logger = LogManager.GetCurrentClassLogger();

        public VfrBatchUpdateTool()
        {
            m_GPUtilities = new GPUtilitiesClass();
        }

        public string Name => m_ToolName;

        public string DisplayName => "VFR Batch Update";

        /// <summary>
        /// Each get builds a new array, so callers never share parameter objects. Boolean options
        /// default to false and the date defaults to today's date. Scratch folder and folder for
        /// VFR files start disabled, and UpdateParameters turns them on when needed.
        /// </summary>
        public IArray ParameterInfo
        {
            get
            {
                // Parameters must be added in the order of sc_parametersName, because the index
                // doubles as the lookup key everywhere else.
                IArray Params = new ESRI.ArcGIS.esriSystem.ArrayClass();

                // Target Workspace
                IGPParameterEdit3 param0 = new GPParameterClass
                {
                    DataType = new DEWorkspaceTypeClass(),
                    Direction = esriGPParameterDirection.esriGPParameterDirectionInput,
                    DisplayName = "Cílová geodatabáze",
                    Name = sc_parametersDict[(int) sc_parametersName.targetWorkspace],
                    ParameterType = esriGPParameterType.esriGPParameterTypeRequired
                };

                // Index 0 is the only required input the user must always choose. The output
                // parameter copies its value later on.
                Params.Add(param0);

                // Scratch Workspace
                IGPParameterEdit3 param1 = new GPParameterClass
                {
                    DataType = new DEFolderTypeClass(),
                    Direction = esriGPParameterDirection.esriGPParameterDirectionInput,
                    DisplayName = "Pracovní adresář",
                    Name = sc_parametersDict[(int) sc_parametersName.scratchFolder],
                    ParameterType = esriGPParameterType.esriGPParameterTypeRequired,
                    Enabled = false
                };

                // Disabled by default. UpdateParameters fills it from the scratchWorkspace
                // environment, or enables it for manual entry when that setting is not a valid
                // directory.
                Params.Add(param1);

                // Date
                IGPParameterEdit3 param2 = new GPParameterClass
                {
                    DataType = new GPStringTypeClass()
                };
                // Evaluated each time ParameterInfo is read, so the default is the date on which
                // the dialog is built. Because the parameter is optional, an emptied value makes
                // Execute fall back to the current time.
                IGPString param2Value = new GPStringClass {Value = DateTime.Now.ToString(DATE_TIME_FORMAT, _dateTimeFormatProv) };
                param2.Value = param2Value as IGPValue;
                param2.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param2.DisplayName = "Datum aktualizace";
                param2.Name = sc_parametersDict[(int) sc_parametersName.updateDate];
                param2.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;

                Params.Add(param2);

                // Backup
                IGPParameterEdit3 param3 = new GPParameterClass();
                // Each boolean parameter gets its own two-code domain, so the true and false
                // values each carry a name of their own for this parameter.
                IGPCodedValueDomain boolDomain = new GPCodedValueDomainClass();
                IGPBoolean trueValue = new GPBooleanClass()
                {
                    Value = true
                };
                IGPBoolean falseValue = new GPBooleanClass()
                {
                    Value = false
                };

                boolDomain.AddCode(trueValue as IGPValue, "DO_UPDATE_BACKUP");
                boolDomain.AddCode(falseValue as IGPValue, "NO_DO_UPDATE_BACKUP");
                param3.Domain = boolDomain as IGPDomain;
                param3.DataType = new GPBooleanTypeClass();
                param3.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param3.DisplayName = "Zálohovat změnové prvky";
                param3.Name = sc_parametersDict[(int) sc_parametersName.updateBackup];
                param3.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;

                // Sets the default before the parameter is added. Execute casts the unpacked value
                // to IGPBoolean without a null check, so every boolean parameter needs a value.
                IGPBoolean param3Value = new GPBooleanClass {Value = false};
                param3.Value = param3Value as IGPValue;

                Params.Add(param3);

                // Skip invalid features
                IGPParameterEdit3 param4 = new GPParameterClass();
                IGPCodedValueDomain boolDomain4 = new GPCodedValueDomainClass();
                IGPBoolean trueValue4 = new GPBooleanClass()
                {
                    Value = true
                };
                IGPBoolean falseValue4 = new GPBooleanClass()
                {
                    Value = false
                };

                // Execute passes this flag to the converter as writeSkipGeom.
                boolDomain4.AddCode(trueValue4 as IGPValue, "DO_SKIP_INVALID");
                boolDomain4.AddCode(falseValue4 as IGPValue, "NO_DO_SKIP_INVALID");
                param4.Domain = boolDomain4 as IGPDomain;
                param4.DataType = new GPBooleanTypeClass();
                param4.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param4.DisplayName = "Přeskakovat chybné prvky";
                param4.Name = sc_parametersDict[(int) sc_parametersName.skipInvalidFeatures];
                param4.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;

                IGPBoolean param4Value = new GPBooleanClass {Value = false };
                param4.Value = param4Value as IGPValue;

                Params.Add(param4);

                // check attribs gdb
                IGPParameterEdit3 param5 = new GPParameterClass();
                IGPCodedValueDomain boolDomain5 = new GPCodedValueDomainClass();
                IGPBoolean trueValue5 = new GPBooleanClass()
                {
                    Value = true
                };
                IGPBoolean falseValue5 = new GPBooleanClass()
                {
                    Value = false
                };

                // Execute passes this flag to the converter as checkAttribsGdbValue.
                boolDomain5.AddCode(trueValue5 as IGPValue, "DO_CHECK_ATTRIBS_GDB");
                boolDomain5.AddCode(falseValue5 as IGPValue, "NO_DO_CHECK_ATTRIBS_GDB");
                param5.Domain = boolDomain5 as IGPDomain;
                param5.DataType = new GPBooleanTypeClass();
                param5.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param5.DisplayName = "Zkontrolovat atributy v cílové geodatabázi";
                param5.Name = sc_parametersDict[(int) sc_parametersName.checkAttribsGdb];
                param5.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;

                IGPBoolean param5Value = new GPBooleanClass { Value = false };
                param5.Value = param5Value as IGPValue;

                Params.Add(param5);

                // Keep Vfr Files
                IGPParameterEdit3 param6 = new GPParameterClass();
                IGPCodedValueDomain boolDomain6 = new GPCodedValueDomainClass();
                IGPBoolean trueValue6 = new GPBooleanClass()
                {
                    Value = true
                };
                IGPBoolean falseValue6 = new GPBooleanClass()
                {
                    Value = false
                };

                // When true, this overrides the KeepVfrFiles setting from the config file in
                // Execute, and UpdateParameters enables the folder parameter that follows.
                boolDomain6.AddCode(trueValue6 as IGPValue, "KEEP_FILES");
                boolDomain6.AddCode(falseValue6 as IGPValue, "DONT_KEEP_FILES");
                param6.Domain = boolDomain6 as IGPDomain;
                param6.DataType = new GPBooleanTypeClass();
                param6.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param6.DisplayName = "Ponechat stažené XML soubory";
                param6.Name = sc_parametersDict[(int) sc_parametersName.keepVfrFiles];
                param6.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                // Puts this option in the same group as the folder parameter that depends on it.
                param6.Category = CATEGORY_XML;

                IGPBoolean param6Value = new GPBooleanClass { Value = false };
                param6.Value = param6Value as IGPValue;

                Params.Add(param6);

                // Folder for vfr files
                IGPParameterEdit3 param7 = new GPParameterClass
                {
                    DataType = new DEFolderTypeClass(),
                    Direction = esriGPParameterDirection.esriGPParameterDirectionInput,
                    DisplayName = "Odkládací adresář",
                    Name = sc_parametersDict[(int) sc_parametersName.folderForVfrFiles],
                    ParameterType = esriGPParameterType.esriGPParameterTypeOptional,
                    Enabled = false,
                    Category = CATEGORY_XML
                };
                // Optional, and used only when keepVfrFiles is true. Left empty, Execute keeps the
                // folder path from the config file.
                Params.Add(param7);

                // Output Geodatabase
                IGPParameterEdit3 param8 = new GPParameterClass
                {
                    DataType = new DEWorkspaceTypeClass(),
                    Value = new DEWorkspaceClass(),
                    Direction = esriGPParameterDirection.esriGPParameterDirectionOutput,
                    DisplayName = "Výsledná souborová geodatabáze",
                    Name = sc_parametersDict[(int) sc_parametersName.outputWorkspace],
                    ParameterType = esriGPParameterType.esriGPParameterTypeDerived
                };
                // A derived output whose value UpdateParameters copies from the target workspace,
                // so the tool reports the updated geodatabase as its result.
                param8.AddDependency(sc_parametersDict[(int) sc_parametersName.targetWorkspace]);
                Params.Add(param8);

                // The array length is nine, and that length is what indexes 0 to 8 in
                // sc_parametersName rely on.
                return Params;
            }
        }

        /// <summary>
        /// Calls must run in this order: refresh enabled states and the derived output first, then
        /// the framework's type and required-value checks, then the tool's own checks, which
        /// replace messages per parameter.
        /// </summary>
        public IGPMessages Validate(IArray paramvalues, bool updateValues, IGPEnvironmentManager envMgr)
        {
            // The first call on a fresh instance has no parameter array yet, so it builds one from
            // the definitions.
            if (m_Parameters == null)
                m_Parameters = ParameterInfo;
            // Enabled states and the output value change only when the framework asks for updated
            // values.
            if (updateValues)
                UpdateParameters(paramvalues, envMgr);
            // Checks types and required values against m_Parameters. After UpdateParameters has
            // run, that is the same array as paramvalues.
            IGPMessages validateMessages = m_GPUtilities.InternalValidate(m_Parameters, paramvalues, updateValues, true, envMgr);
            // Runs after InternalValidate so that ReplaceError can overwrite the message for a
            // specific parameter index.
            UpdateMessages(paramvalues, envMgr, validateMessages);
            return validateMessages;
        }

        /// <summary>
        /// Keeps the caller's array, so later reads in Validate use the live values rather than the
        /// defaults.
        /// </summary>
        public void UpdateParameters(IArray paramvalues, IGPEnvironmentManager pEnvMgr)
        {
            m_Parameters = paramvalues;

            // The cast to IGPParameterEdit3 is needed to change Enabled.
            var scratchParam = (IGPParameterEdit3) m_Parameters.get_Element((int) sc_parametersName.scratchFolder);
            IGPValue scratchValue = m_GPUtilities.UnpackGPValue(scratchParam);
            // Reads the scratchWorkspace setting from the geoprocessing environment as text.
            string scratchWorkspace = pEnvMgr.FindEnvironment("scratchWorkspace").Value.GetAsText();
            // An invalid or unset environment value leaves the folder for the user to fill in. A
            // valid one is written into the parameter and locked, so the environment takes
            // precedence.
            if (!scratchWorkspace.IsValidDirectory())
            {
                scratchParam.Enabled = true;
            }
            else
            {
                ((IDataElement) scratchValue).CatalogPath = scratchWorkspace;
                // Disabled because the value now comes from the environment.
                scratchParam.Enabled = false;
            }
            // The folder for VFR files is editable only while keepVfrFiles is true. This runs on
            // every update, so unticking the box disables the folder parameter again.
            IGPParameter3 keepVfr = m_Parameters.get_Element((int) sc_parametersName.keepVfrFiles) as IGPParameter3;
            ((IGPParameterEdit3) m_Parameters.get_Element((int) sc_parametersName.folderForVfrFiles)).Enabled =
                ((IGPBoolean) m_GPUtilities.UnpackGPValue(keepVfr)).Value;

            // Copies the target workspace value into the derived output parameter.
            IGPValue targetWorkspaceValue = m_GPUtilities.UnpackGPValue(m_Parameters.get_Element((int) sc_parametersName.targetWorkspace) as IGPParameter);
            var outputWorkspaceParam = m_Parameters.get_Element((int) sc_parametersName.outputWorkspace) as IGPParameter3;
            // After this call the output and the target hold the same workspace.
            m_GPUtilities.PackGPValue(targetWorkspaceValue, outputWorkspaceParam);

        }

        /// <summary>
        /// Each check runs only while a target workspace is set, and the first failure replaces
        /// that parameter's message and returns, so at most one tool error is reported per pass.
        /// </summary>
        public void UpdateMessages(IArray paramvalues, IGPEnvironmentManager pEnvMgr, IGPMessages Messages)
        {
            // Values are read straight from paramvalues by enum index.
            IGPValue targetGDB = m_GPUtilities.UnpackGPValue(paramvalues.get_Element((int) sc_parametersName.targetWorkspace)); // Workspace
            IGPValue dirParam = m_GPUtilities.UnpackGPValue(paramvalues.get_Element((int) sc_parametersName.scratchFolder)); // Folder
            IGPValue sDate = m_GPUtilities.UnpackGPValue(paramvalues.get_Element((int) sc_parametersName.updateDate)); // Date

            // With no target chosen, nothing here is checked and the required-value message from
            // InternalValidate stands.
            if (!targetGDB.IsEmpty())
            {
                string gdbName = targetGDB.GetAsText();
                // The target must be either a file geodatabase or an SDE workspace. Anything else
                // stops all further checks.
                if (!gdbName.IsValidFGDBWorkspace() && !gdbName.IsValidSDEWorkspace())
                {
                    Messages.ReplaceError((int) sc_parametersName.targetWorkspace, 9999,
                        $"CHYBA: {gdbName} neni geodatabaze!");
                    return;
                }
                // Asks the running ArcGIS license which product level is initialized.
                var initlicense = new AoInitializeClass();
                esriLicenseProductCode prodcode = initlicense.InitializedProduct();
                // Only the combination of a Basic license and an SDE target is rejected. A file
                // geodatabase passes at any license level.
                if (prodcode == esriLicenseProductCode.esriLicenseProductCodeBasic && gdbName.IsValidSDEWorkspace())
                {
                    Messages.ReplaceError((int) sc_parametersName.targetWorkspace, 9999,
                        $"CHYBA: S licencni urovni ArcGIS Desktop for Basic nelze pracovat v prostredi SDE geodatabaze!");
                    return;
                }
                // A non-empty scratch folder must exist as a directory. An empty one is reported
                // by the branch that follows.
                if (!dirParam.IsEmpty())
                {
                    string dirName = dirParam.GetAsText();
                    if (!dirName.IsValidDirectory())
                    {
                        Messages.ReplaceError((int) sc_parametersName.scratchFolder, 9999,
                            $"CHYBA: {dirName} neni platny adresar!");
                        return;
                    }
                }
                // kontrola zadani adresare
                else if (dirParam.IsEmpty())
                {
                    Messages.ReplaceError((int) sc_parametersName.scratchFolder, 9999,
                        $"CHYBA: Pracovní adresář není nastaven!");
                    return;
                }
                // kontrola data
                if (!sDate.IsEmpty())
                {
                    // An empty date passes, and Execute then uses the current time.
                    DateTime newTime;
                    // The text must match DATE_TIME_FORMAT exactly under the Czech provider. For
                    // example, "5.3.2020" parses, while "2020-03-05" fails and gives the
                    // invalid-date error.
                    if (DateTime.TryParseExact(sDate.GetAsText(), DATE_TIME_FORMAT, _dateTimeFormatProv,
                            DateTimeStyles.None, out newTime))
                    {

                        // A parsed year below 2012 is rejected. For example, "31.12.2011" fails
                        // here, while "1.1.2012" passes.
                        if (newTime.Year < 2012)
                        {
                            Messages.ReplaceError((int) sc_parametersName.updateDate, 9999,
                                string.Format($@"CHYBA: Rok zadaného data {newTime.Date} je starší jak 2012."));
                            return;
                        }
                    }
                    else
                    {
                        Messages.ReplaceError((int) sc_parametersName.updateDate, 9999,
                            "CHYBA: Zadané datum není platné.");
                        return;
                    }
                }

                // kontrola adresare pro stahovani vfr souboru
                IGPValue sFolder = m_GPUtilities.UnpackGPValue(paramvalues.get_Element((int) sc_parametersName.folderForVfrFiles)); // folderForVfrFiles
                // The folder for VFR files is checked only when it has a value. It uses message
                // code 9998 where the other checks use 9999.
                if (sFolder != null && !sFolder.IsEmpty())
                {
                    string dirName = sFolder.GetAsText();
                    if (!dirName.IsValidDirectory())
                    {
                        Messages.ReplaceError((int) sc_parametersName.folderForVfrFiles, 9998,
                            $"CHYBA: Odkládací adresář pro XML soubory {dirName} není platný adresář!");
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the parameters by enum index and asks the converter for the last update date in
        /// the geodatabase. It then applies one change file per day up to the requested date.
        /// Cancellation ends as an abort message, and other exceptions are logged rather than
        /// rethrown.
        /// </summary>
        public void Execute(IArray paramvalues, ITrackCancel trackCancel, IGPEnvironmentManager envMgr,
            IGPMessages gpMessages)
        {
            _logger.Trace("Execute begin");

            // Config file values are the defaults. The keepVfrFiles parameter can override both of
            // them below.
            string vfrFolderPath = Config.ConfigFile.folderForVfrFiles;
            bool keepVfrLocalFiles = Config.ConfigFile.KeepVfrFiles;
            // Records whether a progressor exists, so the outer finally hides it only when one was
            // obtained from trackCancel.
            bool progressorExists = true;

            IStepProgressor pStepProgressor = null;
            var loghandler = new GpLogHandler(gpMessages);

            try
            {
                // progress bar
                if (trackCancel == null)
                {
                    progressorExists = false;
                }
                else
                {
                    // Assumes the cancel tracker also implements IStepProgressor. A failing cast
                    // lands in the generic catch.
                    pStepProgressor = (IStepProgressor) trackCancel;
                    pStepProgressor.Message = "Probiha prevod dat Vfr do Esri geodatabaze...";
                }

                _logger.Trace("Begin zpracovani parametru...");

                IGPParameter targetWsParam = (IGPParameter) paramvalues.get_Element((int) sc_parametersName.targetWorkspace);
                // The scratch folder read next is where the random temporary download folder is
                // created.
                string targetWs = m_GPUtilities.UnpackGPValue(targetWsParam).GetAsText();

                IGPParameter scratchFolderParam = (IGPParameter) paramvalues.get_Element((int) sc_parametersName.scratchFolder);
                string scratchFolder = m_GPUtilities.UnpackGPValue(scratchFolderParam).GetAsText();

                // date 
                IGPParameter3 updDateParam = (IGPParameter3) paramvalues.get_Element((int) sc_parametersName.updateDate);
                IGPValue sDate = m_GPUtilities.UnpackGPValue(updDateParam);

                // backup
                IGPParameter3 updBackupParam = (IGPParameter3) paramvalues.get_Element((int) sc_parametersName.updateBackup);
                bool doBackup = ((IGPBoolean) m_GPUtilities.UnpackGPValue(updBackupParam)).Value;
                _logger.Trace($"Execute: doBackup {doBackup}, isDisable {updBackupParam.Enabled}");
                // skip features with lack of geometry
                IGPParameter3 skipInvalidFeaturesParam = (IGPParameter3) paramvalues.get_Element((int) sc_parametersName.skipInvalidFeatures);
                bool writeSkipGeom = ((IGPBoolean) m_GPUtilities.UnpackGPValue(skipInvalidFeaturesParam)).Value;
                _logger.Trace($"Execute: writeSkipGeom {writeSkipGeom}, isDisable {skipInvalidFeaturesParam.Enabled}");

                // check attribs GDB
                IGPParameter3 checkAttribsGdbParam = (IGPParameter3) paramvalues.get_Element((int) sc_parametersName.checkAttribsGdb);
                bool checkAttribsGdbValue = ((IGPBoolean) m_GPUtilities.UnpackGPValue(checkAttribsGdbParam)).Value;

                // folder for VFR files
                IGPParameter3 keepVfrParam = (IGPParameter3) paramvalues.get_Element((int) sc_parametersName.keepVfrFiles);
                bool keepVfrParamValue = ((IGPBoolean) m_GPUtilities.UnpackGPValue(keepVfrParam)).Value;

                // The parameter can only switch keeping on. When it is false, the config file's
                // KeepVfrFiles and folder stay in force. A non-empty folder parameter replaces the
                // config folder.
                if (keepVfrParamValue)
                {
                    keepVfrLocalFiles = keepVfrParamValue;
                    IGPParameterEdit3 folderForVfrParam = (IGPParameterEdit3) paramvalues.get_Element((int) sc_parametersName.folderForVfrFiles);
                    IGPValue folderForVfrFiles = m_GPUtilities.UnpackGPValue(folderForVfrParam);
                    if (folderForVfrFiles != null)
                    {
                        string folderValue = folderForVfrFiles.GetAsText();
                        if (!string.IsNullOrEmpty(folderValue))
                        {
                            vfrFolderPath = folderValue;
                        }
                    }
                }
                // The target date defaults to now. Because && short-circuits, TryParseExact runs
                // only for a non-empty value, and a failed parse ends Execute before any work
                // starts.
                DateTime updDate = DateTime.Now;
                if (!sDate.IsEmpty() && !DateTime.TryParseExact(sDate.GetAsText(), DATE_TIME_FORMAT, _dateTimeFormatProv,
                        DateTimeStyles.None, out updDate))
                {
                    _logger.Error("Zadané datum není platné.");
                    return;
                }

                // Create a Converter object and set the properties
                var converter = new Vfr2EsriManager(targetWs, VFROPTYPE);
                // Hands the converter the same cancel tracker this loop polls.
                converter.TrackCancel = trackCancel;

                // Asks the converter for the last update date in the geodatabase. Updating starts
                // from that date.
                var lastDateInDb = converter.GetLastUpdateDate();
                // Without a stored last date there is nothing to continue from. The exception goes
                // to the generic catch and is logged as fatal.
                if (!lastDateInDb.HasValue)
                {
                    throw new Exception(
                        "Nepodarilo se zjistit posledni datum z tabulky VfrMetadata, nelze provest update.");
                }

                string tempVfrPath;
                // If the temporary folder cannot be created, the whole update is skipped and
                // Execute returns normally.
                if (ToolsHelper.TryCreateRandomFolder(scratchFolder, out tempVfrPath))
                {
                    try
                    {
                        // GetAllDatesBetween decides which days are processed. The loop relies
                        // only on the list's order and count.
                        IList<DateTime> dates = lastDateInDb.Value.GetAllDatesBetween(updDate);

                        // pokud jsou v databazi aktualni data
                        if (dates.Count == 0)
                        {
                            // With no dates, nothing is downloaded, but the inner finally still
                            // runs for the temporary folder.
                            _logger.Warn("Databaze je aktualni k zadanemu datu.");
                            return;
                        }

                        // Tracks the last day actually applied. Each file's predecessor date must
                        // equal it, which keeps the chain unbroken.
                        DateTime lastValidVfrDate = lastDateInDb.Value;
                        // stahneme a zpracujeme postupne vsechny dny
                        foreach (DateTime date in dates)
                        {
                            // is user canceled process
                            if (trackCancel != null)
                            {
                                // Cancellation is checked once per day, before its download, so a
                                // day already handed to the converter is not interrupted here.
                                if (!trackCancel.Continue())
                                {
                                    throw new OperationCanceledException();
                                }
                            }
                            _logger.Info("Zpracovávám aktualizaci {0}:", date.ToString("dd.MM.yyyy"));

                            // Builds the day's change-file name, which is used both for the
                            // download and for the local path in the temporary folder.
                            string fileName = date.GetVfrFileNameZmenovy();
                            string vfrFilePath = Path.Combine(tempVfrPath, fileName);
                            vfrFilePath.GetVfrDateFromFileName();

                            // A failed download skips that day silently and does not advance
                            // lastValidVfrDate.
                            if (ToolsHelper.DownloadVfrFile(fileName, vfrFilePath))
                            {
                                // An unsupported file version stops all remaining days. Days
                                // already applied stay in the geodatabase.
                                if (!vfrFilePath.IsVfrVersionValid())
                                {
                                    _logger.Error("Tato verze VFR souboru není podporována, zadejte prosím VFR soubor verze {0}. Při použití nepodporované verze VFR může při běhu nástroje dojít k chybám.", Config.ConfigFile.VfrVersion);
                                    return;
                                }

                                // Derives the date of the file this one follows from its own file
                                // name.
                                var previousVfrDate = vfrFilePath.GetPreviousVfrFileName().GetVfrDateFromFileName();

                                // Compares calendar dates only. For example, with lastValidVfrDate
                                // 4.3.2020, a file whose predecessor is dated 3.3.2020 stops the
                                // run, leaving that day and all later days unapplied.
                                if (lastValidVfrDate.Date != previousVfrDate.Date)
                                {
                                    _logger.Error("Datum aktualizace změnového souboru nenavazuje na datum poslední aktualizace geodatabáze {0}. Tento změnový soubor navazuje na datum {1}.", lastValidVfrDate.Date.ToShortDateString(), previousVfrDate.Date.ToShortDateString());
                                    return;
                                }

                                // The third argument is always false for this tool. The remaining
                                // arguments come from the parameters, and the scratch folder is
                                // passed through as given.
                                converter.Execute(vfrFilePath, date, false, checkAttribsGdbValue, writeSkipGeom, doBackup,
                                    scratchFolder);
                                // Advances only after a successful converter call, so the next
                                // day's predecessor check is made against this day.
                                lastValidVfrDate = date;
                                if (keepVfrLocalFiles && !string.IsNullOrEmpty(vfrFolderPath))
                                {
                                    if (Directory.Exists(vfrFolderPath))
                                    {
                                        string localPath = Path.Combine(tempVfrPath, fileName);
                                        // Copies only when no file of that name exists in the
                                        // target folder yet, so copies already kept there are
                                        // never replaced.
                                        if (!File.Exists(Path.Combine(vfrFolderPath, Path.GetFileName(localPath))))
                                        {
                                            File.Copy(localPath, Path.Combine(vfrFolderPath, Path.GetFileName(localPath)), true);
                                        }
                                    }
                                    else
                                    {
                                        _logger.Warn("Cesta k odkládacímu adresáři {0} neexistuje.", vfrFolderPath);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // smazeme docasny adresar
                        if (!keepVfrLocalFiles || !string.IsNullOrEmpty(vfrFolderPath))
                        {
                            try
                            {
                                Directory.Delete(tempVfrPath, true);
                            }
                            catch (Exception ex)
                            {
                                _logger.Warn("Nepodarilo se odstranit adresar {0}. Chyba: {1}.", tempVfrPath, ex.Message);
                            }
                        }
                    }
                }
                // Reached both after the loop finishes and when the temporary folder could not be
                // created.
                return;
            }
            catch (OperationCanceledException)
            {
                // The inner finally has already run for the temporary folder by the time this
                // abort message is added.
                gpMessages.AddAbort("Operace byla zrusena uzivatelem.");
                return;
            }
            catch (Exception e)
            {
                // Any other failure is only logged. No error message is added to gpMessages here.
                _logger.Fatal("Pri zpracovani doslo k chybe. \n {0}", e.ToString());
            }
            finally
            {
                // Runs on every exit path, including early returns.
                if (progressorExists)
                {
                    pStepProgressor.Hide();
                }
                _logger.Debug("Proces byl ukoncen.");
            }
        }

        /// <summary>
        /// Resolves the tool's name object through the tool factory, using m_ToolName as the key,
        /// so the factory has to know that name.
        /// </summary>
        public IName FullName
        {
            get
            {
                IGPFunctionFactory functionFactory = new VfrToolsFactory();
                return (IName) functionFactory.GetFunctionName(m_ToolName);
            }
        }

        /// <summary>
        /// Returning null tells the framework to use its default rendering for every parameter.
        /// </summary>
        public object GetRenderer(IGPParameter pParam)
        {
            return null;
        }

        /// <summary>
        /// Zero, together with the empty help file below, gives the tool no help topic of its own.
        /// </summary>
        public int HelpContext => 0;
        public string HelpFile => "";

        /// <summary>
        /// Always reports the tool as licensed. The Basic-license limit on SDE targets is enforced
        /// in UpdateMessages instead.
        /// </summary>
        public bool IsLicensed()
        {
            return true;
        }

        public string MetadataFile
        {
            get
            {
                // Resolved against the directory of the loaded assembly, so the metadata XML must
                // be deployed beside the DLL in its Tools subfolder.
                string exePath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(exePath, m_metadatafile);
            }
        }

        public UID DialogCLSID => null;
    }

    /// <summary>
    /// RunInstaller(true) lets .NET installer tooling find and run this class when the assembly is
    /// installed or uninstalled.
    /// </summary>
    [RunInstaller(true)]
    public class Installer : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components = null;

        public Installer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the base install first, then passes the assembly's own path to DesktopInstaller.
        /// </summary>
        public override void Install(System.Collections.IDictionary stateSaver)
        {
            base.Install(stateSaver);
            DesktopInstaller.Install(this.GetType().Assembly.Location);
        }

        /// <summary>
        /// Mirrors Install: the base step first, then DesktopInstaller with the same assembly path.
        /// </summary>
        public override void Uninstall(System.Collections.IDictionary savedState)
        {
            base.Uninstall(savedState);
            DesktopInstaller.Uninstall(this.GetType().Assembly.Location);
        }

        /// <summary>
        /// Disposes the component container only on an explicit dispose and when
        /// InitializeComponent created one.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Creates the container that Dispose later releases.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }

        #endregion
    }
}
