/*
 * Defines an ArcGIS geoprocessing tool that loads one VFR XML file into a file or SDE geodatabase.
 * ParameterInfo declares five parameters whose positions match the sc_parametersName values.
 * Validate first fills the derived output from the target workspace through UpdateParameters, then
 * runs the standard checks, and finally UpdateMessages adds file, type, version and workspace
 * checks that stop at the first error. Execute unpacks the values, refuses data already present or
 * dated differently from the geodatabase, and hands the import to Vfr2EsriManager. Execute reads
 * the full-text flag from m_Parameters, so Validate or UpdateParameters must have run first on the
 * same instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using RALRARIX.VfrGpTools.Logging;
using RALRARIX.Vfr2Esri;
using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.DataSourcesFile;
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using NLog;

namespace RALRARIX.VfrGpTools.Tools
{
    /// <summary>
    /// Created by VfrToolsFactory.GetFunction; each instance keeps its own m_Parameters between the
    /// Validate and Execute calls.
    /// </summary>
    public class VfrImportTool : IGPFunction2
    {
        /// <summary>
        /// Logger
        /// </summary>
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The type of VFR operation represented by this tool class
        /// </summary>
        private VfrOperationTypeEnum VFROPTYPE;

        /// <summary>
        /// The values 0 to 4 are used directly as indexes into the parameter arrays, so their order
        /// must match the order in which ParameterInfo adds the parameters; reorder one without the
        /// other and every get_Element call reads the wrong parameter.
        /// </summary>
        private enum sc_parametersName { inputXmlFile, targetWorkspace, skipInvalidFeatures, calcFtsFields, outWorkspace};
        /// <summary>
        /// Gives each index the parameter Name set in ParameterInfo; AddDependency on the output
        /// refers to these same names.
        /// </summary>
        private Dictionary<int, string> sc_parametersDict = new Dictionary<int, string>
        {
            {(int) sc_parametersName.inputXmlFile, "inputXmlFile"},
            {(int) sc_parametersName.targetWorkspace, "targetWorkspace"},
            {(int) sc_parametersName.skipInvalidFeatures, "skipInvalidFeatures"},
            {(int) sc_parametersName.calcFtsFields, "calcFtsFields"},
            {(int) sc_parametersName.outWorkspace, "outWorkspace"}
        };

        private String m_ToolName = "VfrImportTool";
        /// <summary>
        /// Relative to the assembly directory; MetadataFile joins the two.
        /// </summary>
        private String m_metadatafile = @"Tools\VfrImportTool.xml"; //xml file for tool metadata
        /// <summary>
        /// Null until Validate first runs; afterwards it holds either the definitions from
        /// ParameterInfo or the last values passed to UpdateParameters.
        /// </summary>
        private IArray m_Parameters = null;  //Array to hold all parameters
        private IGPUtilities m_GPUtilities;

        public VfrImportTool()
        {
            //Constructor for the class, which just creates an instance of the GPUtilities class.
            m_GPUtilities = new GPUtilitiesClass();
        }

        #region IGPFunction2 Implementation
        #region IGPFunction Implementation
        public string Name
        {
            // Must equal the tool name VfrToolsFactory lists, because FullName looks the tool up
            // by it.
            get { return m_ToolName; }
        }

        public string DisplayName
        {
            get { return "VFR Import"; }
        }
        /// <summary>
        /// Builds a fresh array on every read, in the order inputXmlFile, targetWorkspace,
        /// skipInvalidFeatures, calcFtsFields, outWorkspace, which is the order the
        /// sc_parametersName indexes assume.
        /// </summary>
        public IArray ParameterInfo
        {
            get
            {
                //Create a parameter array
                var parameterArray = new ArrayClass();

                //Create an input parameter
                IGPParameterEdit3 inputPrm = new GPParameterClass();
                //Data Type:DEFileType
                inputPrm.DataType = new DEFileTypeClass();
                // Value: DEFile
                inputPrm.Value = new DEFileClass();
                //Direction:Input/Output
                inputPrm.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                inputPrm.DisplayName = "Vstupní XML soubor";
                inputPrm.Name = sc_parametersDict[(int)sc_parametersName.inputXmlFile];
                //Parameter type:required
                inputPrm.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                //Add it
                parameterArray.Add(inputPrm);

                //Create an input parameter
                inputPrm = new GPParameterClass();
                //Data Type:DEWorkspaceType
                inputPrm.DataType = new DEWorkspaceType();
                //Direction:Input/Output
                inputPrm.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                inputPrm.DisplayName = "Cílová geodatabáze";
                inputPrm.Name = sc_parametersDict[(int)sc_parametersName.targetWorkspace];
                //Parameter type:required
                inputPrm.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                //Add it
                parameterArray.Add(inputPrm);

                //Create an input parameter
                inputPrm = new GPParameterClass();

                //Create Domain
                IGPCodedValueDomain skipInvalidCv = new GPCodedValueDomainClass();

                // The coded-value domain allows exactly two values, pairing true with
                // DO_SKIP_INVALID and false with NO_DO_SKIP_INVALID.
                IGPBoolean boolCodeSkip = new GPBooleanClass();
                boolCodeSkip.Value = true;
                IGPBoolean boolCodeAbort = new GPBooleanClass();
                boolCodeAbort.Value = false;

                skipInvalidCv.AddCode((IGPValue)boolCodeSkip, "DO_SKIP_INVALID");
                skipInvalidCv.AddCode((IGPValue)boolCodeAbort, "NO_DO_SKIP_INVALID");

                inputPrm.Domain = (IGPDomain)skipInvalidCv;

                inputPrm.DataType = new GPBooleanType();

                //Direction:Input/Output
                inputPrm.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;

                inputPrm.DisplayName = "Přeskakovat chybné prvky";
                inputPrm.Name = sc_parametersDict[(int)sc_parametersName.skipInvalidFeatures];
                //Parameter type:optional
                inputPrm.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                //Default value
                var defaultValueSkipInvalid = new GPBooleanClass();
                // Off by default, so invalid features are not skipped unless the user turns this
                // on.
                defaultValueSkipInvalid.Value = false;
                inputPrm.Value = defaultValueSkipInvalid as IGPValue;

                //Add it
                parameterArray.Add(inputPrm);

                //Create an input parameter
                inputPrm = new GPParameterClass();

                //Create Domain
                IGPCodedValueDomain calcFtsFieldsCv = new GPCodedValueDomainClass();

                // Same two-value boolean domain as above, with the full-text keywords.
                IGPBoolean boolCodeTrue = new GPBooleanClass();
                boolCodeTrue.Value = true;
                IGPBoolean boolCodeFalse = new GPBooleanClass();
                boolCodeFalse.Value = false;

                calcFtsFieldsCv.AddCode((IGPValue)boolCodeTrue, "DO_CALC_FTS_FIELDS");
                calcFtsFieldsCv.AddCode((IGPValue)boolCodeFalse, "NO_DO_CALC_FTS_FIELDS");

                inputPrm.Domain = (IGPDomain)calcFtsFieldsCv;

                inputPrm.DataType = new GPBooleanType();

                //Direction:Input/Output
                inputPrm.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;

                inputPrm.DisplayName = "Sestavit pole pro fulltextové vyhledávání";
                inputPrm.Name = sc_parametersDict[(int)sc_parametersName.calcFtsFields];
                //Parameter type:optional
                inputPrm.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                //Default value
                var defaultValueCalcFts = new GPBooleanClass();
                // Off by default; under a Basic license UpdateParameters disables the parameter,
                // so it stays false.
                defaultValueCalcFts.Value = false;
                inputPrm.Value = defaultValueCalcFts as IGPValue;

                //Add it
                parameterArray.Add(inputPrm);

                //Create an output parameter
                IGPParameterEdit3 outputPrm = new GPParameterClass();
                //Data Type:DEWorkspaceType
                outputPrm.DataType = new DEWorkspaceType();
                //Value: DEWorkspace
                outputPrm.Value = new DEWorkspaceClass();
                //Direction:Input/Output
                outputPrm.Direction = esriGPParameterDirection.esriGPParameterDirectionOutput;
                outputPrm.DisplayName = "Výsledná souborová geodatabáze";
                outputPrm.Name = sc_parametersDict[(int)sc_parametersName.outWorkspace];
                //Parameter type:derived
                outputPrm.ParameterType = esriGPParameterType.esriGPParameterTypeDerived;
                //add dependency to the input workspace
                outputPrm.AddDependency(sc_parametersDict[(int)sc_parametersName.targetWorkspace]);
                //Add it
                parameterArray.Add(outputPrm);

                return parameterArray;
            }
        }

        /// <summary>
        /// UpdateParameters runs before InternalValidate so that the derived output and the enabled
        /// state of calcFtsFields are set before checking. UpdateMessages runs last so its errors
        /// replace the generic messages for those parameters.
        /// </summary>
        public IGPMessages Validate(IArray paramvalues, bool updateValues, IGPEnvironmentManager envMgr)
        {
            // set the output workspace to be equal to the input workspace

            if (m_Parameters == null)
                m_Parameters = ParameterInfo;
            if (updateValues)
                UpdateParameters(paramvalues, envMgr);

            IGPMessages validateMessages = m_GPUtilities.InternalValidate(m_Parameters, paramvalues, updateValues, true, envMgr);
            UpdateMessages(paramvalues, envMgr, validateMessages);
            return validateMessages;
        }

        public void UpdateParameters(IArray paramvalues, IGPEnvironmentManager pEnvMgr)
        {
            // Stores the live values, so Execute later reads the user's current choices from
            // m_Parameters.
            m_Parameters = paramvalues;

            // Fetches the calcFtsFields parameter; it is disabled unless VfrImportToolLicense
            // reports Standard or Advanced.
            var skipInvalidFeatParam = m_Parameters.get_Element((int)sc_parametersName.calcFtsFields) as IGPParameterEdit3;

            if (VfrImportToolLicense.CurrentLicense != VfrImportToolLicense.LicenseLevel.Advanced &&
                VfrImportToolLicense.CurrentLicense != VfrImportToolLicense.LicenseLevel.Standard)
                skipInvalidFeatParam.Enabled = false;

            //set the derived output workspace (to be equal to the target workspace)
            var targetGDB = m_GPUtilities.UnpackGPValue((IGPParameter)m_Parameters.get_Element((int)sc_parametersName.targetWorkspace));
            IGPParameter3 dervParam = (IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.outWorkspace);

            // Copies the unpacked target workspace value into the derived outWorkspace parameter.
            m_GPUtilities.PackGPValue(targetGDB, dervParam);            
        }

        /// <summary>
        /// Checks run in a fixed order and each error returns at once, so the user sees only the
        /// first problem. The extension check only warns and lets later checks run. ReplaceError
        /// puts the message, with code 9999, on the message slot of the given parameter index.
        /// </summary>
        public void UpdateMessages(IArray paramvalues, IGPEnvironmentManager pEnvMgr, IGPMessages Messages)
        {
            var inputXmlName = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.inputXmlFile));
            var targetGDB = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.targetWorkspace));

            // File checks run only once an input file is chosen.
            if (!inputXmlName.IsEmpty())
            {
                String fileRealName = inputXmlName.GetAsText();

                if (!File.Exists(fileRealName))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999, String.Format("CHYBA: Soubor {0} neexistuje!", fileRealName));
                    return;
                }

                // test pripony
                if (Path.GetExtension(fileRealName).ToLowerInvariant() != ".xml")
                    Messages.ReplaceWarning((int)sc_parametersName.inputXmlFile, String.Format("VAROVANI: Soubor {0} nemá příponu XML", fileRealName));

                // ToolsHelper.GetVfrFileType reads the VFR type from the file; a null or empty
                // result means it is not recognised as VFR.
                String vfrFileType = ToolsHelper.GetVfrFileType(fileRealName);

                if (String.IsNullOrEmpty(vfrFileType))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999, "CHYBA: Nepodařilo se zjistit typ souboru Vfr. Ověřte, že vstupní XML souboru je opravdu typu Vfr.");
                    return;
                }

                // The accepted types depend on VFROPTYPE; the error message lists them, joined
                // with commas.
                if (!ToolsHelper.SupportedVfrFileTypes[VFROPTYPE].Contains(vfrFileType))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999, String.Format("CHYBA: Soubor typu {0} není nástrojem podporován. Podporované soubory: {1}.",
                        vfrFileType, String.Join(", ", ToolsHelper.SupportedVfrFileTypes[VFROPTYPE].ToArray())));
                    return;
                }

                // The expected version comes from Config.ConfigFile.VfrVersion and is named in the
                // message.
                if (!ToolsHelper.IsVfrVersionValid(fileRealName))
                {
                    Messages.ReplaceError((int)sc_parametersName.inputXmlFile, 9999, String.Format("CHYBA: Tato verze VFR souboru není podporována, zadejte prosím VFR soubor verze {0}." +
                        "Při použití nepodporované verze VFR může při běhu nástroje dojít k chybám.", Config.ConfigFile.VfrVersion));
                    return;
                }
            }

            // Workspace checks run only when both the file and the target are set.
            if (!inputXmlName.IsEmpty() && !targetGDB.IsEmpty())
            {
                String workspaceName = targetGDB.GetAsText();
                // The target must be a file geodatabase or an SDE workspace; anything else is
                // rejected.
                if (!ToolsHelper.IsValidFGDBWorkspace(workspaceName) && !ToolsHelper.IsValidSDEWorkspace(workspaceName))
                {
                    Messages.ReplaceError((int)sc_parametersName.targetWorkspace, 9999, String.Format("CHYBA: {0} neni geodatabaze!", workspaceName));
                    return;
                }

                // Checks the ArcGIS product actually initialized in the process, separately from
                // VfrImportToolLicense: a Basic product may write to a file geodatabase but not to
                // SDE.
                IAoInitialize aoInit = new AoInitializeClass();
                if (aoInit.InitializedProduct() == esriLicenseProductCode.esriLicenseProductCodeBasic && ToolsHelper.IsValidSDEWorkspace(workspaceName))
                {
                    Messages.ReplaceError((int)sc_parametersName.targetWorkspace, 9999, String.Format("CHYBA: S licencni urovni ArcGIS Desktop for Basic nelze pracovat v prostredi SDE geodatabaze!"));
                    return;
                }
            }
        }

        /// <summary>
        /// Any exception, including those thrown by the duplicate and date checks below, ends in
        /// the catch block, where it is logged as fatal and not rethrown.
        /// </summary>
        public void Execute(IArray paramvalues, ITrackCancel trackCancel, IGPEnvironmentManager envMgr, IGPMessages gpMessages)
        {
            // Cleared only when trackCancel is null, so the finally block doesn't call Hide when
            // no cancel tracker was given.
            bool hideStepProgressor = true;
            IStepProgressor stepProgr = null;
            var logHandler = new GpLogHandler(gpMessages);

            using (ComReleaser comReleaser = new ComReleaser())
            {
                try
                {
                    if (trackCancel == null)
                    {
                        //when the trackCancel is null, we can not use the progress dialog (during debugging for example)
                        hideStepProgressor = false;
                    }
                    else
                    {
                        //get the step progressor
                        stepProgr = trackCancel as IStepProgressor;
                        // Only reached with a non-null trackCancel, which is used as the step
                        // progressor for the status text.
                        stepProgr.Message = "Probiha prevod dat Vfr do Esri geodatabaze...";
                    }

                    var inputXmlFileValue = (IGPParameter)paramvalues.get_Element((int)sc_parametersName.inputXmlFile);
                    String inputXmlFileName = m_GPUtilities.UnpackGPValue(inputXmlFileValue).GetAsText();

                    //get the target workspace value
                    var targetWSPValue = (IGPParameter)paramvalues.get_Element((int)sc_parametersName.targetWorkspace);
                    String targetWSName = m_GPUtilities.UnpackGPValue(targetWSPValue).GetAsText();

                    var skipInvalidFeaturesParam = (IGPParameter3)paramvalues.get_Element((int)sc_parametersName.skipInvalidFeatures);
                    // The parameter's data type is GPBooleanType, so the unpacked value is read as
                    // IGPBoolean.
                    var skipInvalidFeatures = (m_GPUtilities.UnpackGPValue(skipInvalidFeaturesParam) as IGPBoolean).Value;

                    // Read from m_Parameters rather than paramvalues, so this is the value last
                    // stored by Validate or UpdateParameters.
                    var calcFtsFeatParam = (IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.calcFtsFields);
                    var calcFtsFeat = (m_GPUtilities.UnpackGPValue(calcFtsFeatParam) as IGPBoolean).Value;

                    var vfrManager = new Vfr2EsriManager(targetWSName, VFROPTYPE);

                    // The file type is read again here rather than carried over from
                    // UpdateMessages.
                    String vfrFileType = ToolsHelper.GetVfrFileType(inputXmlFileName);

                    // ST_UKSH is refused when StatAlreadyImported reports data, OB_UKSH when
                    // ObecAlreadyImported finds the code parsed from the file name, and ST_UVOH
                    // when VolebniOkrskyAlreadyImported reports data; other types skip this step.
                    if (vfrFileType == "ST_UKSH")
                    {
                        if (vfrManager.StatAlreadyImported())
                            throw new Exception(String.Format("Cilova geodatabaze jiz obsahuje prvky vyssich uzemnich celku!"));
                    }
                    else if (vfrFileType == "OB_UKSH")
                    {
                        // in case of obec we can extract kod obce from file name
                        String kodObce = ToolsHelper.GetKodObceFromFileName(inputXmlFileName);
                        // An empty kodObce, meaning none was found in the file name, skips the
                        // check and lets the import go ahead.
                        if (kodObce != String.Empty && vfrManager.ObecAlreadyImported(kodObce))
                            throw new Exception(String.Format("Cilova geodatabaze jiz obsahuje obec {0}!", kodObce));
                    }
                    else if (vfrFileType == "ST_UVOH")
                    {
                        if (vfrManager.VolebniOkrskyAlreadyImported())
                            throw new Exception(String.Format("Cilova geodatabaze jiz obsahuje Volebni okrsky!"));
                    }               

                    // The data date comes from the file name, not from the file contents.
                    var vfrDate = ToolsHelper.GetVfrDateFromFileName(inputXmlFileName);

                    if (vfrFileType == "OB_UKSH" || vfrFileType == "ST_UKSH")
                    {
                        // do not import older files										
                        var lastUpdateDate = vfrManager.GetLastUpdateDate();

                        // A geodatabase with no recorded date accepts any file. Otherwise the
                        // dates must be equal, so a file newer or older than the stored data stops
                        // the import. Types other than OB_UKSH and ST_UKSH skip this check.
                        if (lastUpdateDate.HasValue && lastUpdateDate != vfrDate)
                            throw new Exception(String.Format("Datum importovaneho souboru ({0}) neodpovida datu cilove geodatabaze ({1})!", vfrDate.Date.ToShortDateString(),
                                                          lastUpdateDate.Value.Date.ToShortDateString()));
                    }

                    // Set before Execute so the manager holds the same cancel tracker for the
                    // whole run.
                    vfrManager.TrackCancel = trackCancel;
                    vfrManager.Execute(inputXmlFileName, vfrDate, calcFtsFeat, false, skipInvalidFeatures, false, "");
                }
                catch (Exception err)
                {
                    // Logged and not rethrown, so the geoprocessing framework does not receive the
                    // exception.
                    _logger.Fatal("Pri zpracovani doslo k chybe. \n {0}", err.ToString());
                }
                finally
                {
                    if (hideStepProgressor)
                        stepProgr.Hide();

                    _logger.Debug("Proces byl ukoncen.");
                }
            }
        }

        /// <summary>
        /// Resolves through the factory by m_ToolName, so it is null if the factory's license level
        /// doesn't list this tool.
        /// </summary>
        public IName FullName
        {
            get
            {
                IGPFunctionFactory functionFactory = new VfrToolsFactory();
                // MSDN: All names must be qualified below and above the function level, combining the function name with the toolbox and alias names.
                return (IName)functionFactory.GetFunctionName(m_ToolName);
            }
        }

        public object GetRenderer(IGPParameter pParam)
        {
            // No custom renderer for any parameter.
            return null;
        }

        public int HelpContext
        {
            // No help topic.
            get { return 0; }
        }

        public string HelpFile
        {
            // No help file.
            get { return ""; }
        }

        public bool IsLicensed()
        {
            // Reports licensed unconditionally; license limits are applied by which tools the
            // factory lists and by the checks in UpdateParameters and UpdateMessages.
            return true;
        }

        public string MetadataFile
        {
            get
            {
                // Resolved against the folder of the loaded assembly, so the metadata XML must sit
                // in a Tools subfolder beside the DLL.
                var executingDir = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
                return Path.Combine(executingDir, m_metadatafile);
            }
        }

        public UID DialogCLSID
        {
            // Null keeps the default tool dialog.
            get { return null; }
        }
        #endregion

        #endregion //IGPFunction2 Implementation


    }
}
