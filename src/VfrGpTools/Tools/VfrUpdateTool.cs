/*
 * Geoprocessing tool that applies a VFR update XML file to a target geodatabase. ParameterInfo
 * defines seven parameters in the order of sc_parametersName, and every other method reads
 * parameter values by indexing with that enum, so the two orders must stay equal. Validate runs
 * UpdateParameters when values may change, then internal validation, then UpdateMessages.
 * UpdateMessages checks the input file, the target geodatabase and the scratch folder, stopping at
 * the first error. Execute reads the values, checks that the file's date continues from the
 * geodatabase's last update and passes the work to Vfr2EsriManager, while a GpLogHandler copies
 * new LogContainer entries into the tool messages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;

using RALRARIX.VfrGpTools.Logging;
using RALRARIX.Vfr2Esri;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using NLog;

namespace RALRARIX.VfrGpTools.Tools
{
    #region GP Function

    /// <summary>
    /// The Guid and ProgId identify the class for COM registration. ClassInterfaceType.None exposes
    /// only the interfaces the class implements.
    /// </summary>
    [ComVisible(true)]
    [Guid("47a07ab5-e1c3-4daa-933c-42a65acf9d4e")]
    [ClassInterface(ClassInterfaceType.None)]
    [ProgId("VfrGpTools.VfrUpdateTool")]
    public class VfrUpdateTool : IGPFunction2
    {

        /// <summary>
        /// Each value is the zero-based index of its parameter in the array built by ParameterInfo.
        /// For example, scratchFolder = 2 is the third parameter added.
        /// </summary>
        private enum sc_parametersName : int
        {
            inputXmlFile,
            targetWorkspace,
            scratchFolder,
            updateBackup,
            skipInvalidFeatures,
            checkAttribsGdb,
            outputWorkspace
        }

        #region Private Fields

            private static Logger _logger = LogManager.GetCurrentClassLogger();
            private const VfrOperationTypeEnum VFROPTYPE = VfrOperationTypeEnum.Update;
            /// <summary>
            /// Holds the parameter array. It is filled from ParameterInfo on the first Validate
            /// call, and UpdateParameters replaces it with the live value array.
            /// </summary>
            private IArray m_Parameters;
            private IGPUtilities m_GPUtilities;
            /// <summary>
            /// Maps each enum index to the parameter Name set in ParameterInfo. outputWorkspace is
            /// named "outWorkspace", and the target name looked up here is also the dependency of
            /// the output parameter.
            /// </summary>
            private Dictionary<int,string> sc_parametersDict = new Dictionary<int, string>()
                                                               {
                                                                   {(int)sc_parametersName.inputXmlFile,"inputXmlFile"},
                                                                   {(int)sc_parametersName.targetWorkspace,"targetWorkspace"},
                                                                   {(int)sc_parametersName.scratchFolder,"scratchFolder"},
                                                                   {(int)sc_parametersName.updateBackup,"updateBackup"},
                                                                   {(int)sc_parametersName.skipInvalidFeatures,"skipInvalidFeatures"},
                                                                   {(int)sc_parametersName.checkAttribsGdb,"checkAttribsGdb"},
                                                                   {(int)sc_parametersName.outputWorkspace,"outWorkspace"}
                                                               };

            private string m_ToolName = "VfrUpdateTool";
            /// <summary>
            /// Relative to the assembly folder; MetadataFile combines the two.
            /// </summary>
            private string m_metadatafile = @"Tools\VfrUpdateTool.xml";

        #endregion

        #region Constructor

        public VfrUpdateTool()
        {
            // Used to unpack and pack parameter values and to run the standard validation.
            m_GPUtilities = new GPUtilitiesClass();
        }

        #endregion


        #region IGPFunction Members
        public string Name
        {
            get
            {
                return m_ToolName;
            }
        }
        public string DisplayName
        {
            get
            {
                return "VFR Update";
            }
        }

        /// <summary>
        /// Builds a new array on every get, so callers that need the same instances keep the
        /// result, as Validate does in m_Parameters.
        /// </summary>
        public IArray ParameterInfo
        {
            get
            {
                #region Input File

                // The order of the Add calls below defines the indices used everywhere else.
                var outputParameters = new ESRI.ArcGIS.esriSystem.Array();

                IGPParameterEdit3 param = new GPParameterClass();
                param.DataType = new DEFileTypeClass();
                // Starts the file parameter with an empty file value.
                param.Value = new DEFileClass();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Vstupní XML soubor";
                param.Name = sc_parametersDict[(int)sc_parametersName.inputXmlFile];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                outputParameters.Add(param);

                #endregion


                #region Target Geodatabase

                param = new GPParameterClass();
                param.DataType = new DEWorkspaceType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Cílová geodatabáze";
                param.Name = sc_parametersDict[(int)sc_parametersName.targetWorkspace];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                outputParameters.Add(param);

                #endregion

                #region Scratch Folder

                // Optional and added disabled; UpdateParameters decides later whether the user may
                // edit it.
                param = new GPParameterClass();
                param.DataType = new DEFolderType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Pracovní adresář";
                param.Name = sc_parametersDict[(int)sc_parametersName.scratchFolder];
                param.Enabled = true;
                param.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                param.Enabled = false;
                outputParameters.Add(param);

                #endregion

                #region Create Backup


                param = new GPParameterClass();
                // Coded domain giving the two boolean values the keyword strings that stand for
                // true and false.
                IGPCodedValueDomain cvDomain = new GPCodedValueDomainClass();
				IGPBoolean cvTrue = new GPBooleanClass() { Value = true };
                IGPBoolean cvFalse = new GPBooleanClass() { Value = false };
                
                cvDomain.AddCode((IGPValue)cvTrue, "DO_UPDATE_BACKUP");
                cvDomain.AddCode((IGPValue)cvFalse, "NO_DO_UPDATE_BACKUP");
                param.Domain = cvDomain as IGPDomain;

                param.DataType = new GPBooleanType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Zálohovat změnové prvky";
                param.Name = sc_parametersDict[(int)sc_parametersName.updateBackup];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                // Defaults to false, so the backup is off unless the user turns it on.
                var defaultValue = new GPBooleanClass();
                defaultValue.Value = false;
                param.Value = defaultValue as IGPValue;
                outputParameters.Add(param);

                #endregion

                #region Skip Invalid Features

                // Same layout as the backup flag, with its own keywords; Execute passes this flag
                // to the manager.
                param = new GPParameterClass();
                cvDomain = new GPCodedValueDomainClass();
                cvTrue = new GPBooleanClass() { Value = true };
                cvFalse = new GPBooleanClass() { Value = false };
                cvDomain.AddCode((IGPValue)cvTrue, "DO_SKIP_INVALID");
                cvDomain.AddCode((IGPValue)cvFalse, "NO_DO_SKIP_INVALID");
                param.Domain = cvDomain as IGPDomain;
                param.DataType = new GPBooleanType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Přeskakovat chybné prvky";
                param.Name = sc_parametersDict[(int)sc_parametersName.skipInvalidFeatures];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                defaultValue = new GPBooleanClass();
                defaultValue.Value = false;
                param.Value = defaultValue as IGPValue;
                outputParameters.Add(param);

                #endregion

                #region Check Target Geodatabase

                // Same layout again; Execute passes this flag to the manager as checkAttribs.
                param = new GPParameterClass();
                cvDomain = new GPCodedValueDomainClass();
                cvTrue = new GPBooleanClass() { Value = true };
                cvFalse = new GPBooleanClass() { Value = false };
                cvDomain.AddCode((IGPValue)cvTrue, "DO_CHECK_ATTRIBS_GDB");
                cvDomain.AddCode((IGPValue)cvFalse, "NO_DO_CHECK_ATTRIBS_GDB");
                param.Domain = cvDomain as IGPDomain;
                param.DataType = new GPBooleanType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                param.DisplayName = "Zkontrolovat atributy v cílové geodatabázi";
                param.Name = sc_parametersDict[(int)sc_parametersName.checkAttribsGdb];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                defaultValue = new GPBooleanClass();
                defaultValue.Value = false;
                param.Value = defaultValue as IGPValue;
                outputParameters.Add(param);

                #endregion

                #region Output GDB

                // Derived output parameter that depends on the target workspace. UpdateParameters
                // copies the target value into it, so the tool's output is the target geodatabase
                // itself.
                param = new GPParameterClass();
                param.DataType = new DEWorkspaceType();
                param.Direction = esriGPParameterDirection.esriGPParameterDirectionOutput;
                param.DisplayName = "Výsledná souborová geodatabáze";
                param.Name = sc_parametersDict[(int)sc_parametersName.outputWorkspace];
                param.ParameterType = esriGPParameterType.esriGPParameterTypeDerived;
                param.AddDependency(sc_parametersDict[(int)sc_parametersName.targetWorkspace]);
                outputParameters.Add(param);

                #endregion

                return outputParameters;

            }
        }

        /// <summary>
        /// Called by the framework during validation with the current values; updateValues tells
        /// whether UpdateParameters may change them.
        /// </summary>
        public IGPMessages Validate(IArray paramvalues, bool updateValues, IGPEnvironmentManager envMgr)
        {
            // Get the tool's input parameters (these are accessed as class variables in the other functions)
            if (m_Parameters == null)
                m_Parameters = ParameterInfo;
            // Runs before InternalValidate so that the scratch folder and output values it sets
            // are the ones validated.
            if (updateValues)
                UpdateParameters(paramvalues, envMgr);
            // Returns the message set that UpdateMessages then amends per parameter.
            IGPMessages validateMessages = m_GPUtilities.InternalValidate(m_Parameters, paramvalues, updateValues, true, envMgr);
            // Call specific validation method here or call custom methods
            UpdateMessages(paramvalues, envMgr, validateMessages);
            return validateMessages;
        }

        /// <summary>
        /// Sets the scratch folder state from the backup flag and copies the target workspace into
        /// the derived output.
        /// </summary>
        public void UpdateParameters(IArray paramvalues, IGPEnvironmentManager pEnvMgr)
        {
            // From here on, m_Parameters is the live value array, which later Validate calls pass
            // as the parameter definitions.
            m_Parameters = paramvalues;
            #region scratch Disable if updatebackup == false

            var p_scratch = (IGPParameterEdit3) m_Parameters.Element[(int)sc_parametersName.scratchFolder];
            var p_updbackup =
                (IGPParameter3) m_Parameters.Element[(int)sc_parametersName.updateBackup];

            // When backup is on, the scratchWorkspace environment decides the folder. If it is not
            // a valid directory, the user must enter one; otherwise its path is written into the
            // scratch value and the field is locked. When backup is off, the field is only
            // disabled and its value is kept.
            if (
                ((m_GPUtilities.UnpackGPValue(p_updbackup) as IGPBoolean).Value) ==
                true)
            {

                var v_scratch = m_GPUtilities.UnpackGPValue(p_scratch);
                // The environment value is read as text so it can be checked as a directory path.
                var v_scratchenv = pEnvMgr.FindEnvironment("scratchWorkspace").Value.GetAsText();

                if (!ToolsHelper.IsValidDirectory(v_scratchenv))
                {
                    p_scratch.Enabled = true;
                }
                else
                {
                    ((IDataElement)v_scratch).CatalogPath = v_scratchenv;
                    p_scratch.Enabled = false;
                }

            }
            else
            {
                p_scratch.Enabled = false;
            }

            #endregion

            #region Output Workspace
            
            // Unpacked value of the target workspace, to be copied into the output parameter.
            var p_targetGDB = m_GPUtilities.UnpackGPValue((IGPParameter)m_Parameters.Element[(int)sc_parametersName.targetWorkspace]);
            var p_outputGDB = (IGPParameter3)m_Parameters.Element[(int)sc_parametersName.outputWorkspace];
            // Packs the target value into the derived output parameter, so both name the same
            // workspace.
            m_GPUtilities.PackGPValue(p_targetGDB, p_outputGDB);

            #endregion
        }

        /// <summary>
        /// Checks run in a fixed order: file exists, XML extension, VFR type found, type supported,
        /// version supported, target is a geodatabase, license allows SDE, scratch folder. Each
        /// error replaces the message of its parameter and returns, so only the first failing check
        /// is reported. The extension check only warns and lets the checks continue.
        /// </summary>
        public void UpdateMessages(IArray paramvalues, IGPEnvironmentManager pEnvMgr, IGPMessages Messages)
        {
            var p_inputXml = m_GPUtilities.UnpackGPValue(paramvalues.Element[(int)sc_parametersName.inputXmlFile]);
            var p_targetGDB = m_GPUtilities.UnpackGPValue(paramvalues.Element[(int)sc_parametersName.targetWorkspace]);
            var p_scratch = m_GPUtilities.UnpackGPValue(paramvalues.Element[(int)sc_parametersName.scratchFolder]);
            var p_updbackup = (IGPParameter3)paramvalues.Element[(int)sc_parametersName.updateBackup];
            var v_updbackup = (m_GPUtilities.UnpackGPValue(p_updbackup) as IGPBoolean).Value;

            // Nothing is checked until an input file is given, and the geodatabase and scratch
            // checks also wait for a target value.
            if (!p_inputXml.IsEmpty())
            {
                // Check if input file exists
                var inputXmlFileName = p_inputXml.GetAsText();
                if (!File.Exists(inputXmlFileName))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999,
                        string.Format("CHYBA: Soubor {0} neexistuje!",inputXmlFileName));
                    return;
                }

                // Compared in lower case, so "data.XML" passes while "data.txt" gets a warning.
                if (Path.GetExtension(inputXmlFileName).ToLowerInvariant() != ".xml")
                {
                    Messages.ReplaceWarning((int)sc_parametersName.inputXmlFile, string.Format("VAROVANi: Soubor {0} nemá příponu XML", inputXmlFileName));
                }

                // Check the file type. Currently supporting only Update files.
                var vfrFileOperation = ToolsHelper.GetVfrFileType(inputXmlFileName);
                // A null or empty result means the file type could not be read, so the support
                // check below is skipped.
                if (string.IsNullOrEmpty(vfrFileOperation))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999, 
                        "CHYBA: Nepodařilo se zjistit typ souboru Vfr. Ověřte, že vstupní XML souboru je opravdu typu Vfr.");
                    return;
                }

                // The list of supported types for Update comes from ToolsHelper. The error text
                // joins them with ", ".
                if (!ToolsHelper.SupportedVfrFileTypes[VfrOperationTypeEnum.Update].Contains(vfrFileOperation))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 
                                          9999, 
                                          string.Format("CHYBA: Soubor typu {0} není nástrojem podporován. Podporované soubory: {1}.", 
                                                        vfrFileOperation, 
                                                        string.Join(", ", ToolsHelper.SupportedVfrFileTypes[VfrOperationTypeEnum.Update].ToArray())));
                    return;
                }

                // Checking the VfrVersion
                if (!ToolsHelper.IsVfrVersionValid(p_inputXml.GetAsText()))
                {
                    // The message names the supported version from Config.ConfigFile.VfrVersion.
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999,
                        string.Format(
                            "CHYBA: Tato verze VFR souboru není podporována, zadejte prosím VFR soubor verze {0}." +
                            "Při použití nepodporované verze VFR může při běhu nástroje dojít k chybám.", Config.ConfigFile.VfrVersion)); 
                    return;
                    
                }
                
                if (!p_targetGDB.IsEmpty())
                {
                    // Check for valid target gdb.
                    var targetGdbName = p_targetGDB.GetAsText();
                    // Accepts either a file geodatabase or an SDE workspace and rejects anything
                    // else.
                    if (!ToolsHelper.IsValidFGDBWorkspace(targetGdbName) && !ToolsHelper.IsValidSDEWorkspace(targetGdbName))
                    {
                        Messages.ReplaceError((int)sc_parametersName.targetWorkspace,9999,string.Format("CHYBA: {0} není geodatabáze!", targetGdbName));
                        return;
                    }

                    // Asks the initialized ArcGIS product for its license level. An SDE target is
                    // rejected at the Basic level.
                    if (((IAoInitialize)new AoInitializeClass()).InitializedProduct() == esriLicenseProductCode.esriLicenseProductCodeBasic && ToolsHelper.IsValidSDEWorkspace(targetGdbName))
                    {
                        Messages.ReplaceError((int)sc_parametersName.targetWorkspace, 9999,
                            String.Format("CHYBA: S licenční urovní ArcGIS Desktop for Basic nelze pracovat v prostředí SDE geodatabáze!"));
                        return;
                    }

                    // Check the scratch dir
                    if (v_updbackup)
                    {
                        // The scratch folder matters only when backup is on. Its CatalogPath may
                        // be the environment path that UpdateParameters copied in.
                        if (!p_scratch.IsEmpty())
                        {
                            var scratchName = ((IDataElement)p_scratch).CatalogPath;
                            if (!ToolsHelper.IsValidDirectory(scratchName))
                            {
                                Messages.ReplaceError((int)sc_parametersName.scratchFolder, 9999,string.Format("CHYBA: {0} neni platny adresar!", scratchName));
                                return;
                            }                            
                        }
                        else
                        {
                            // Make sure we have a scratch before running the system.
                            if (p_scratch.IsEmpty())
                            {
                                // With backup on, an empty scratch folder is an error.
                                Messages.ReplaceError((int)sc_parametersName.scratchFolder, 9999, 
                                    string.Format("CHYBA: Pracovní adresář není nastaven!"));
                                return;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs the update. The handler made below stays subscribed to LogContainer.Messages, so
        /// entries logged during the run also show up in gpMessages.
        /// </summary>
        public void Execute(IArray paramvalues, ITrackCancel trackCancel, IGPEnvironmentManager envMgr, IGPMessages gpMessages)
        {
            // Set to false when there is no trackCancel, so the finally block does not touch a
            // null progressor.
            bool showProgressor = true;
            IStepProgressor stepProgressor = null;

            // Add log handler to gpMessages
            GpLogHandler logHandler = new GpLogHandler(gpMessages);

            try
            {
                // Check the arguments so we can explain why we failed.
                if (trackCancel == null)
                    showProgressor = false;
                else
                {
                    // The cancel tracker is also used as the step progressor that shows the status
                    // text.
                    stepProgressor = (IStepProgressor)trackCancel;
                    stepProgressor.Message = "Probiha prevod dat Vfr do Esri geodatabaze...";
                }

                // Create parameters from input
                // Input VFR File
                IGPParameter inputParameter = (IGPParameter)paramvalues.Element[(int)sc_parametersName.inputXmlFile];
                // Each parameter is unpacked with the same enum indices used in validation.
                string inputXmlFileName = m_GPUtilities.UnpackGPValue(inputParameter).GetAsText();

                // target gdb name
                IGPParameter targetGdbParam = (IGPParameter)paramvalues.Element[(int)sc_parametersName.targetWorkspace];
                string targetGdbName = m_GPUtilities.UnpackGPValue(targetGdbParam).GetAsText();

                // scratch folder
                IGPParameter scratchFolderParam = (IGPParameter)paramvalues.Element[(int)sc_parametersName.scratchFolder];
                string scratchFolderName = m_GPUtilities.UnpackGPValue(scratchFolderParam).GetAsText();

                // update backup boolean
                IGPParameter3 p_updbackup = (IGPParameter3)paramvalues.Element[(int)sc_parametersName.updateBackup];
                // The three flags are read as IGPBoolean; ParameterInfo gives each a default of
                // false.
                bool updateBackup = (m_GPUtilities.UnpackGPValue(p_updbackup) as IGPBoolean).Value;

                // skip invalid features boolean
                IGPParameter3 p_skipInvalidFeatures = (IGPParameter3)paramvalues.Element[(int)sc_parametersName.skipInvalidFeatures];
                bool skipInvalidFeatures = (m_GPUtilities.UnpackGPValue(p_skipInvalidFeatures) as IGPBoolean).Value;

                // Check target gdb attributes
                IGPParameter3 p_checkAttribs = (IGPParameter3)paramvalues.Element[(int)sc_parametersName.checkAttribsGdb];
                var checkAttribs = (m_GPUtilities.UnpackGPValue(p_checkAttribs) as IGPBoolean).Value;

                // The file date comes from the file name, not from the file's contents.
                var vfrFileDate = ToolsHelper.GetVfrDateFromFileName(inputXmlFileName);

                // Vfr2Esri Manager
                Vfr2EsriManager v2e = new Vfr2EsriManager(targetGdbName, VfrOperationTypeEnum.Update);

                // Name of the VFR file this one follows. When it is null or empty, the date
                // continuity check is skipped.
                var previousVfrFileName = ToolsHelper.GetPreviousVfrFileName(inputXmlFileName);
	            
                if (!string.IsNullOrEmpty(previousVfrFileName))
                {
                    DateTime previousFileDate = ToolsHelper.GetVfrDateFromFileName(previousVfrFileName);
                    var targetGdbsDate = v2e.GetLastUpdateDate();
                    // Without a last update date, continuity cannot be checked, so the tool only
                    // warns and goes on.
                    if (!targetGdbsDate.HasValue)
                    {
                        _logger.Warn("Nepodarilo se zjistit posledni datum aktualizace, nelze provest kontrolu navaznosti tohoto souboru.");
                    }
                    else
                    {
                        // Full DateTime values are compared here, and only the date parts in the
                        // next check. If the geodatabase was last updated on day D, a file dated D
                        // or earlier stops the run. A later file whose predecessor is dated D
                        // passes quietly, and one whose predecessor is dated D-1 only gets a
                        // warning.
                        if (vfrFileDate <= targetGdbsDate )
                        {
	                        _logger.Error("Změnový soubor obsahuje změny staršího data než je poslední aktualizace v cílové geodatabázi ({0})", targetGdbsDate.Value.Date.ToShortDateString());
	                        // Ends without updating; the finally block still hides the progressor
	                        // and logs the end.
	                        return;
                        }

                        if (previousFileDate.Date != targetGdbsDate.Value.Date)
                        {
                            _logger.Warn("Datum aktualizace změnového souboru nenavazuje na datum poslední aktualizace geodatabáze {0}. Tento změnový soubor navazuje na datum {1}.", targetGdbsDate.Value.Date.ToShortDateString(), previousFileDate.Date.ToShortDateString());
                        }
                    }
                }

                // The manager gets the cancel tracker before Execute starts.
                v2e.TrackCancel = trackCancel;
                // The input file, its date and the three flags reach the manager in this order,
                // together with the scratch folder path.
                v2e.Execute(inputXmlFileName, vfrFileDate, false, checkAttribs, skipInvalidFeatures, updateBackup, scratchFolderName);

            }
            catch (Exception exc)
            {
                // Any exception is logged as Fatal and not rethrown, so Execute returns normally.
                // GpLogHandler turns Fatal entries into errors.
                _logger.Fatal("Pri zpracovani doslo k chybe. \n {0}", exc.ToString());
            }
            finally
            {
                // Only hides the progressor when one was taken from trackCancel.
                if (showProgressor)
                    stepProgressor.Hide();
                _logger.Debug("Proces byl ukoncen.");
            }
        }

        public ESRI.ArcGIS.esriSystem.IName FullName
        {
            get
            {
                IGPFunctionFactory functionFactory = new VfrToolsFactory();
                // Gets the tool's name object from the factory by m_ToolName.
                return (IName)functionFactory.GetFunctionName(m_ToolName);
            }
        }

        public object GetRenderer(IGPParameter pParam)
        {
            // No custom renderer is supplied for any parameter.
            return null;
        }

        public int HelpContext
        {
            get
            {
                // No help context or help file is given.
                return 0;
            }
        }

        public string HelpFile
        {
            get
            {
                return "";
            }
        }

        public bool IsLicensed()
        {
            // Always reports the tool as licensed. The license level is checked only for SDE
            // targets, in UpdateMessages.
            return true;
        }
        public string MetadataFile
        {
            get
            {
                // The metadata file is found next to the loaded assembly, wherever it is
                // installed.
                string strFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(strFolder, m_metadatafile);
            }
        }

        public UID DialogCLSID
        {
            get
            {
                // No custom dialog class is supplied.
                return null;
            }
        }
        #endregion

    }
    #endregion
}
