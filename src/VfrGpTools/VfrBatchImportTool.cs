/*
 * Imports VFR data into a geodatabase as an ArcGIS geoprocessing tool, driven by a text file of
 * codes that ToolsHelper.GetKodyObci reads. For each code, Execute downloads the file named by
 * GetVfrFileNameStavovy for the month-end of the chosen date and imports it through one
 * Vfr2EsriManager. If the update flag is on and no download failed, it then downloads the change
 * files for every date up to the chosen date and applies them in sequence, and each one must chain
 * to the date applied before it. ParameterInfo defines the parameters. Validate, UpdateParameters
 * and UpdateMessages keep m_Parameters and the dialog state in step, and Execute reads two flags
 * from m_Parameters. Failures are logged through NLog rather than thrown to the caller.
 */
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.esriSystem;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.IO;

using ESRI.ArcGIS.DataSourcesFile;
using RALRARIX.VfrGpTools.Tools;
using RALRARIX.Vfr2Esri;

namespace RALRARIX.VfrGpTools
{
    public class VfrBatchImportTool : IGPFunction2
    {
#pragma warning disable IDE0044 // Add readonly modifier
        /// <summary>
        /// Execute reports all of its progress, skips and failures through this logger and does not
        /// add them to gpMessages directly.
        /// </summary>
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
#pragma warning restore IDE0044 // Add readonly modifier
        /// <summary>
        /// Shared by the default value in ParameterInfo and the parsing in UpdateMessages and
        /// Execute, so changing it changes all three together; with cs-CZ, 5 March 2021 is written
        /// and read as "5.3.2021".
        /// </summary>
        private const string DATE_TIME_FORMAT = "d.M.yyyy";
        /// <summary>
        /// Category label that groups the keepVfrFiles and folderForVfrFiles parameters in the tool
        /// dialog.
        /// </summary>
        private const string CATEGORY_XML = "Zálohování změnových XML souborů";
        #region Members

#pragma warning disable IDE1006 // Naming Styles
        /// <summary>
        /// Each member's numeric value (0 to 10) is used as the index into the parameter arrays, so
        /// this order must match the order of parameters.Add in ParameterInfo: inputFile is 0,
        /// targetWorkspace is 1, and so on up to outputWorkspace at 10.
        /// </summary>
        private enum sc_parametersName
        {
            inputFile,
            targetWorkspace,
            scratchFolder,
            updateDate,
            update,
            updateBackup,
            skipInvalidFeatures,
            calcFtsFields,
            keepVfrFiles,
            folderForVfrFiles,
            outputWorkspace
        }
#pragma warning restore IDE1006 // Naming Styles


        /// <summary>
        /// Holds the parameter array. Validate fills it from ParameterInfo on its first call, and
        /// UpdateParameters replaces it with the live paramvalues. UpdateMessages and Execute read
        /// the update and calcFtsFields flags from it, so one of those two methods must have run
        /// before either of them.
        /// </summary>
        private IArray
          m_Parameters;
        private IGPUtilities
          m_GPUtilities;
        /// <summary>
        /// Fixed Czech culture, so date text is formatted and parsed the same way whatever the
        /// machine's regional settings are.
        /// </summary>
        private readonly IFormatProvider _dateTimeFormatProv = new System.Globalization.CultureInfo("cs-CZ", true);
        /// <summary>
        /// Maps each enum index to its own name, which becomes the parameter Name. Entries are
        /// looked up by key, so their order here does not matter. The outputWorkspace dependency
        /// relies on the targetWorkspace entry.
        /// </summary>
        private Dictionary<int, string> sc_parametersDict = new Dictionary<int, string>()
            { { (int)sc_parametersName.inputFile, sc_parametersName.inputFile.ToString() }
            , { (int)sc_parametersName.targetWorkspace, sc_parametersName.targetWorkspace.ToString() }
            , { (int)sc_parametersName.scratchFolder, sc_parametersName.scratchFolder.ToString() }
            , { (int)sc_parametersName.updateDate, sc_parametersName.updateDate.ToString() }
            , { (int)sc_parametersName.update, sc_parametersName.update.ToString() }
            , { (int)sc_parametersName.outputWorkspace, sc_parametersName.outputWorkspace.ToString() }
            , { (int)sc_parametersName.updateBackup, sc_parametersName.updateBackup.ToString() }
            , { (int)sc_parametersName.skipInvalidFeatures, sc_parametersName.skipInvalidFeatures.ToString() }
            , { (int)sc_parametersName.calcFtsFields, sc_parametersName.calcFtsFields.ToString() }
            , { (int)sc_parametersName.keepVfrFiles, sc_parametersName.keepVfrFiles.ToString() }
            , { (int)sc_parametersName.folderForVfrFiles, sc_parametersName.folderForVfrFiles.ToString() }
            };

        #endregion Members

        #region Constructors

        /// <summary>
        /// The GP utilities object is created once per tool instance and reused to unpack and pack
        /// parameter values in every method below.
        /// </summary>
        public VfrBatchImportTool()
        {
            m_GPUtilities = new GPUtilitiesClass();
        }
        #endregion Constructors


        #region IGPFunction2 Members

        /// <summary>
        /// vraci nazev nastroje
        /// </summary>
        public string Name
        {
            // The same name is passed to VfrToolsFactory in FullName, so it must match the name
            // the factory registers.
            get { return m_ToolName; }
        }

        /// <summary>
        /// vraci uzivatelsky popis nastroje
        /// </summary>
        public string DisplayName
        {
            get { return "VFR Batch Import"; }
        }

        /// <summary>
        /// vraci parametry nastroje
        /// </summary>
        public IArray ParameterInfo
        {
            get
            {
                // Builds a fresh set of parameter objects on every access. The array order fixes
                // each parameter's index, which must agree with sc_parametersName.
                IArray parameters = new ArrayClass();

                // A required file input; UpdateMessages rejects it if the file does not exist and
                // warns if it lacks a .txt extension.
                IGPParameterEdit3 inputFileParam = new GPParameterClass();
                inputFileParam.DataType = new DEFileTypeClass();
                inputFileParam.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                inputFileParam.DisplayName = "Vstupní soubor seznamu kódů obcí";
                inputFileParam.Name = sc_parametersDict[(int)sc_parametersName.inputFile];
                inputFileParam.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                parameters.Add(inputFileParam);

                // Required target workspace, accepted by UpdateMessages only if ToolsHelper
                // recognises it as a file or SDE geodatabase.
                IGPParameterEdit3 geodatabaseParam = new GPParameterClass();
                geodatabaseParam.DataType = new DEWorkspaceTypeClass();
                geodatabaseParam.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                geodatabaseParam.DisplayName = "Cílová geodatabáze";
                geodatabaseParam.Name = sc_parametersDict[(int)sc_parametersName.targetWorkspace];
                geodatabaseParam.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                parameters.Add(geodatabaseParam);

                // pracovni adresare
                IGPParameterEdit3 scratchWorkspaceParam = new GPParameterClass();
                // Starts disabled. UpdateParameters enables it only when the scratchWorkspace
                // environment is not a valid directory; otherwise it fills the parameter from that
                // environment.
                scratchWorkspaceParam.DataType = new DEFolderTypeClass();
                scratchWorkspaceParam.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                scratchWorkspaceParam.DisplayName = "Pracovní adresář";
                scratchWorkspaceParam.Name = sc_parametersDict[(int)sc_parametersName.scratchFolder];
                scratchWorkspaceParam.ParameterType = esriGPParameterType.esriGPParameterTypeRequired;
                scratchWorkspaceParam.Enabled = false;
                parameters.Add(scratchWorkspaceParam);

                // Optional date text, prefilled with today's date in DATE_TIME_FORMAT. Execute
                // falls back to DateTime.Now when it is empty and stops with a logged error when
                // it cannot be parsed.
                IGPParameterEdit3 updateDateParam = new GPParameterClass();
                updateDateParam.DataType = new GPStringTypeClass();
                IGPString stringHodnota = new GPStringClass() as IGPString;
                stringHodnota.Value = DateTime.Now.ToString(DATE_TIME_FORMAT, _dateTimeFormatProv);
                updateDateParam.Value = stringHodnota as IGPValue;
                updateDateParam.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                updateDateParam.DisplayName = "Datum souboru VFR";
                updateDateParam.Name = sc_parametersDict[(int)sc_parametersName.updateDate];
                updateDateParam.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                parameters.Add(updateDateParam);

                // The update flag; UpdateParameters disables it unless the license level is
                // Advanced, but Execute still reads its value.
                IGPParameterEdit3 updateParameter = new GPParameterClass();


                // update
                IGPCodedValueDomain updateDomain = new GPCodedValueDomainClass();
                IGPBoolean doAktualizovat = new GPBooleanClass();
                doAktualizovat.Value = true;
                IGPBoolean neAktualizovat = new GPBooleanClass();
                neAktualizovat.Value = false;
                // The coded-value domain gives the two boolean values the keyword names shown
                // here; the same pattern repeats for each flag below.
                updateDomain.AddCode((IGPValue)doAktualizovat, "DO_UPDATE");
                updateDomain.AddCode((IGPValue)neAktualizovat, "NO_DO_UPDATE");

                updateParameter.Domain = (IGPDomain)updateDomain;
                updateParameter.DataType = new GPBooleanTypeClass();
                updateParameter.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                updateParameter.DisplayName = "Aktualizovat k zadanému datu (pouze pokud import proběhne bez chyb)";
                updateParameter.Name = sc_parametersDict[(int)sc_parametersName.update];
                updateParameter.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;

                // Default is false, so until the user turns updating on, UpdateParameters keeps
                // updateDate, updateBackup and keepVfrFiles disabled.
                IGPBoolean doUpdate = new GPBooleanClass();
                doUpdate.Value = false;

                updateParameter.Value = doUpdate as IGPValue;
                parameters.Add(updateParameter);

                // Backup flag; Execute passes it to the update manager only when the update flag
                // is also true.
                IGPParameterEdit3 updateBackupParameter = new GPParameterClass();

                // backup
                IGPCodedValueDomain updateBackupDomain = new GPCodedValueDomainClass();
                IGPBoolean doBackup = new GPBooleanClass();
                doBackup.Value = true;
                IGPBoolean noBackup = new GPBooleanClass();
                noBackup.Value = false;
                updateBackupDomain.AddCode((IGPValue)doBackup, "DO_UPDATE_BACKUP");
                updateBackupDomain.AddCode((IGPValue)noBackup, "NO_DO_UPDATE_BACKUP");

                updateBackupParameter.Domain = (IGPDomain)updateBackupDomain;
                updateBackupParameter.DataType = new GPBooleanTypeClass();
                updateBackupParameter.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                updateBackupParameter.DisplayName = "Zálohovat změnové prvky";
                updateBackupParameter.Name = sc_parametersDict[(int)sc_parametersName.updateBackup];
                updateBackupParameter.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                IGPBoolean updateBackupValue = new GPBooleanClass();
                updateBackupValue.Value = false;
                updateBackupParameter.Value = updateBackupValue as IGPValue;
                parameters.Add(updateBackupParameter);

                // Flag passed unchanged to every importManager and updateManager Execute call;
                // default false.
                IGPParameterEdit3 skipInvalidParameter = new GPParameterClass();

                // skip invalid
                IGPCodedValueDomain skipInvalidDomain = new GPCodedValueDomainClass();
                IGPBoolean skipInvalid = new GPBooleanClass();
                skipInvalid.Value = true;
                IGPBoolean dontSkipInvalid = new GPBooleanClass();
                dontSkipInvalid.Value = false;
                skipInvalidDomain.AddCode((IGPValue)skipInvalid, "DO_SKIP_INVALID");
                skipInvalidDomain.AddCode((IGPValue)dontSkipInvalid, "NO_DO_SKIP_INVALID");

                skipInvalidParameter.Domain = (IGPDomain)skipInvalidDomain;
                skipInvalidParameter.DataType = new GPBooleanTypeClass();
                skipInvalidParameter.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                skipInvalidParameter.DisplayName = "Přeskakovat chybné prvky";
                skipInvalidParameter.Name = sc_parametersDict[(int)sc_parametersName.skipInvalidFeatures];
                skipInvalidParameter.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                IGPBoolean skipInvalidValue = new GPBooleanClass();
                skipInvalidValue.Value = false;
                skipInvalidParameter.Value = skipInvalidValue as IGPValue;
                parameters.Add(skipInvalidParameter);

                // FTS flag, default false; UpdateParameters disables it below Standard and
                // Advanced license levels, and Execute reads it from m_Parameters.
                IGPParameterEdit3 buildFtsFieldsParameter = new GPParameterClass();

                // BuildFtsFields
                IGPCodedValueDomain buildFtsFieldsDomain = new GPCodedValueDomainClass();
                IGPBoolean buildFtsFields = new GPBooleanClass();
                buildFtsFields.Value = true;
                IGPBoolean dontBuildFtsFields = new GPBooleanClass();
                dontBuildFtsFields.Value = false;
                buildFtsFieldsDomain.AddCode((IGPValue)buildFtsFields, "DO_CALC_FTS_FIELDS");
                buildFtsFieldsDomain.AddCode((IGPValue)dontBuildFtsFields, "NO_DO_CALC_FTS_FIELDS");

                buildFtsFieldsParameter.Domain = (IGPDomain)buildFtsFieldsDomain;
                buildFtsFieldsParameter.DataType = new GPBooleanTypeClass();
                buildFtsFieldsParameter.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                buildFtsFieldsParameter.DisplayName = "Sestavit pole pro fulltextové vyhledávání";
                buildFtsFieldsParameter.Name = sc_parametersDict[(int)sc_parametersName.calcFtsFields];
                buildFtsFieldsParameter.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                IGPBoolean buildFtsFieldsValue = new GPBooleanClass();
                buildFtsFieldsValue.Value = false;
                buildFtsFieldsParameter.Value = buildFtsFieldsValue as IGPValue;
                parameters.Add(buildFtsFieldsParameter);

                // Keep-files flag, default false. When it and the update flag are both true in
                // Execute, it overrides the configured KeepVfrFiles and allows copying change
                // files to the folder below.
                IGPParameterEdit3 keepVfrFilesParameter = new GPParameterClass();

                // keepVfrFiles
                IGPCodedValueDomain keepVfrFilesDomain = new GPCodedValueDomainClass();
                IGPBoolean keepVfrFiles = new GPBooleanClass();
                keepVfrFiles.Value = true;
                IGPBoolean dontkeepVfrFiles = new GPBooleanClass();
                dontkeepVfrFiles.Value = false;
                keepVfrFilesDomain.AddCode((IGPValue)keepVfrFiles, "KEEP_FILES");
                keepVfrFilesDomain.AddCode((IGPValue)dontkeepVfrFiles, "DONT_KEEP_FILES");

                keepVfrFilesParameter.Domain = (IGPDomain)keepVfrFilesDomain;
                keepVfrFilesParameter.DataType = new GPBooleanTypeClass();
                keepVfrFilesParameter.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                keepVfrFilesParameter.DisplayName = "Ponechat stažené XML soubory";
                keepVfrFilesParameter.Name = sc_parametersDict[(int)sc_parametersName.keepVfrFiles];
                keepVfrFilesParameter.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                keepVfrFilesParameter.Category = CATEGORY_XML;
                IGPBoolean keepVfrFilesValue = new GPBooleanClass();
                keepVfrFilesValue.Value = false;
                keepVfrFilesParameter.Value = keepVfrFilesValue as IGPValue;
                parameters.Add(keepVfrFilesParameter);

                // Starts disabled. UpdateParameters enables it only while keepVfrFiles is true,
                // and Execute uses it only if it is non-empty.
                IGPParameterEdit3 folderForVfrFileParam = new GPParameterClass();
                folderForVfrFileParam.DataType = new DEFolderTypeClass();
                folderForVfrFileParam.Direction = esriGPParameterDirection.esriGPParameterDirectionInput;
                folderForVfrFileParam.DisplayName = "Odkládací adresář";
                folderForVfrFileParam.Name = sc_parametersDict[(int)sc_parametersName.folderForVfrFiles];
                folderForVfrFileParam.ParameterType = esriGPParameterType.esriGPParameterTypeOptional;
                folderForVfrFileParam.Enabled = false;
                folderForVfrFileParam.Category = CATEGORY_XML;
                parameters.Add(folderForVfrFileParam);

                // Derived output with an empty workspace value; UpdateParameters copies the target
                // workspace value into it, and the dependency on targetWorkspace links the two.
                IGPParameterEdit3 outputWorkspaceParam = new GPParameterClass();
                outputWorkspaceParam.DataType = new DEWorkspaceTypeClass();
                outputWorkspaceParam.Value = new DEWorkspaceClass();
                outputWorkspaceParam.Direction = esriGPParameterDirection.esriGPParameterDirectionOutput;
                outputWorkspaceParam.DisplayName = "Výsledná souborová geodatabáze";
                outputWorkspaceParam.Name = sc_parametersDict[(int)sc_parametersName.outputWorkspace];
                outputWorkspaceParam.ParameterType = esriGPParameterType.esriGPParameterTypeDerived;


                outputWorkspaceParam.AddDependency(sc_parametersDict[(int)sc_parametersName.targetWorkspace]);
                parameters.Add(outputWorkspaceParam);

                return parameters;
            }
        }

        /// <summary>
        /// validuje vstupni data
        /// </summary>
        public IGPMessages Validate(IArray paramvalues, bool updateValues, IGPEnvironmentManager envMgr)
        {
            // The first call has no parameter state yet, so it uses the parameter definitions.
            // Custom checks in UpdateMessages run after InternalValidate so they can replace its
            // messages per index.
            if (m_Parameters == null)
                m_Parameters = ParameterInfo;
            if (updateValues)
                UpdateParameters(paramvalues, envMgr);
            IGPMessages validateMessages = m_GPUtilities.InternalValidate(m_Parameters, paramvalues, updateValues, true, envMgr);
            UpdateMessages(paramvalues, envMgr, validateMessages);
            return validateMessages;
        }

        /// <summary>
        /// Aktualizace parametru gp nastroje
        /// </summary>
        /// <param name="paramvalues">pole hodnot parametru</param>
        /// <param name="pEnvMgr">Geoprocesing environment manager</param>
        public void UpdateParameters(IArray paramvalues, IGPEnvironmentManager pEnvMgr)
        {
            // Replacing m_Parameters here makes the later reads in UpdateMessages and Execute see
            // the values the user has currently entered.
            m_Parameters = paramvalues;
            IGPParameterEdit3 scratchParam = ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.scratchFolder));

            IGPValue scratchValue = m_GPUtilities.UnpackGPValue(scratchParam);
            // When the scratchWorkspace environment is a valid directory it is written into the
            // scratch parameter, which is then locked; otherwise the user must supply a folder.
            string scratchEnv = pEnvMgr.FindEnvironment("scratchWorkspace").Value.GetAsText();

            if (!ToolsHelper.IsValidDirectory(scratchEnv))
            {
                scratchParam.Enabled = true;
            }
            else
            {
                ((IDataElement)scratchValue).CatalogPath = scratchEnv;
                scratchParam.Enabled = false;
            }

            IGPParameterEdit3 buildFtsFieldsParameter = ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.calcFtsFields));
            // The FTS option is turned off below Standard; nothing here turns it back on, so it
            // stays as ParameterInfo created it at higher levels.
            if (VfrImportToolLicense.CurrentLicense != VfrImportToolLicense.LicenseLevel.Advanced &&
                VfrImportToolLicense.CurrentLicense != VfrImportToolLicense.LicenseLevel.Standard)
            {
                buildFtsFieldsParameter.Enabled = false;
            }

            // The update flag drives the next three Enabled states: updateDate, updateBackup and
            // keepVfrFiles follow its value, and folderForVfrFiles follows keepVfrFiles. With
            // update false (the default) all four are disabled.
            IGPParameter3 updateVfrParameter3 = ((IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.update));
            if (VfrImportToolLicense.CurrentLicense != VfrImportToolLicense.LicenseLevel.Advanced)
            {
                ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.update)).Enabled = false;
            }

            ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.updateDate)).Enabled = (m_GPUtilities.UnpackGPValue(updateVfrParameter3) as IGPBoolean).Value;
            ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.updateBackup)).Enabled = (m_GPUtilities.UnpackGPValue(updateVfrParameter3) as IGPBoolean).Value;

            // keepVfrFiles is enabled only when updating, and its own value then decides whether
            // the storage folder can be edited.
            IGPParameterEdit3 keepVfrFilesParameter = ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.keepVfrFiles));
            keepVfrFilesParameter.Enabled = (m_GPUtilities.UnpackGPValue(updateVfrParameter3) as IGPBoolean).Value;
            ((IGPParameterEdit3)m_Parameters.get_Element((int)sc_parametersName.folderForVfrFiles)).Enabled = (m_GPUtilities.UnpackGPValue(keepVfrFilesParameter) as IGPBoolean).Value;

            // Copies the target workspace value into the derived output parameter so the result of
            // the tool points at the same geodatabase.
            IGPValue outputInputWorkspace = m_GPUtilities.UnpackGPValue((IGPParameter)m_Parameters.get_Element((int)sc_parametersName.targetWorkspace));
            IGPParameter3 outputWorkspaceParam = ((IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.outputWorkspace));
            m_GPUtilities.PackGPValue(outputInputWorkspace, outputWorkspaceParam);
        }

        /// <summary>
        /// upozorneni na chyby v parametrech
        /// </summary>
        public void UpdateMessages(IArray paramvalues, IGPEnvironmentManager pEnvMgr, IGPMessages Messages)
        {
            // Runs the checks in a fixed order and returns after the first error, so at most one
            // error from this method is shown per validation pass. Nothing is checked until an
            // input file is given, and the date, scratch and folder checks run only once a
            // workspace is also given.
            IGPValue inputFile = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.inputFile));
            IGPValue inputWorkspace = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.targetWorkspace));
            IGPValue inputWorkspaceScratch = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.scratchFolder));
            IGPValue inputDate = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.updateDate));
            // Reads the update flag from m_Parameters rather than paramvalues, so it depends on
            // Validate having set that field.
            IGPParameter3 updateVfrParameter3 = ((IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.update));
            IGPParameter3 backupParameter3 = ((IGPParameter3)paramvalues.get_Element((int)sc_parametersName.updateBackup));
            bool doVfrUpdate = (m_GPUtilities.UnpackGPValue(updateVfrParameter3) as IGPBoolean).Value;
            bool doBackupChanged = (m_GPUtilities.UnpackGPValue(backupParameter3) as IGPBoolean).Value;

            IGPValue pathToFolder = m_GPUtilities.UnpackGPValue((IGPParameter)paramvalues.get_Element((int)sc_parametersName.folderForVfrFiles));

            if (!inputFile.IsEmpty())
            {
                string sFile = inputFile.GetAsText();
                //esli fajl ne sushestvuet
                if (!File.Exists(sFile))
                {
                    // Error code 9999 is used for every error here except the storage-folder
                    // check, which uses 9998.
                    Messages.ReplaceError((int)sc_parametersName.inputFile, 9999, "CHYBA: Soubor " + sFile + " neexistuje!");
                    return;
                }

                // The extension check ignores case, so "LIST.TXT" passes; "list.csv" only produces
                // a warning and does not block the run.
                if (Path.GetExtension(sFile).ToLowerInvariant() != ".txt")
                {
                    Messages.ReplaceWarning((int)sc_parametersName.inputFile, "VAROVANI: Soubor " + sFile + " nemá příponu TXT");
                }

                if (!inputWorkspace.IsEmpty())
                {
                    string sGeodatabase = inputWorkspace.GetAsText();
                    //esli fajl ne geodatabaze
                    if (!ToolsHelper.IsValidFGDBWorkspace(sGeodatabase) && !ToolsHelper.IsValidSDEWorkspace(sGeodatabase))
                    {
                        Messages.ReplaceError((int)sc_parametersName.targetWorkspace, 9999, "CHYBA: " + sGeodatabase + " neni geodatabaze!");
                        return;
                    }

                    // s licenci Basic je import do SDE nemozny
                    if ((new AoInitializeClass()).InitializedProduct() == esriLicenseProductCode.esriLicenseProductCodeBasic &&
                        ToolsHelper.IsValidSDEWorkspace(sGeodatabase))
                    {
                        Messages.ReplaceError(1, 9999, "CHYBA: S licencni urovni ArcGIS Desktop for Basic nelze pracovat v prostredi SDE geodatabaze!");
                        return;
                    }


                    if (!inputDate.IsEmpty())
                    {
                        DateTime dt;
                        // Uses the same format and culture as Execute, so a date that passes here
                        // also parses there.
                        bool bDateParse = DateTime.TryParseExact(inputDate.GetAsText(), DATE_TIME_FORMAT, _dateTimeFormatProv, System.Globalization.DateTimeStyles.None, out dt);
                        if (bDateParse)
                        {
                            // Example: "31.12.2011" parses but is rejected here, while "1.1.2012"
                            // is accepted.
                            if (dt.Year < 2012)
                            {
                                Messages.ReplaceError((int)sc_parametersName.updateDate, 9999, "CHYBA: Rok zadaného data " + dt.Date + " je starší jak 2012.");
                                return;
                            }
                        }
                        else
                        {
                            // Text that does not match DATE_TIME_FORMAT, for example "2021-03-05",
                            // ends up here.
                            Messages.ReplaceError((int)sc_parametersName.updateDate, 9999, "CHYBA: Zadané datum není platné.");
                            return;
                        }
                    }


                    // Only checks a value that is present; an empty scratch parameter is left to
                    // the required-parameter check in InternalValidate.
                    if (!inputWorkspaceScratch.IsEmpty())
                    {
                        string sPath = inputWorkspaceScratch.GetAsText();
                        if (!ToolsHelper.IsValidDirectory(sPath))
                        {
                            Messages.ReplaceError((int)sc_parametersName.scratchFolder, 9999, "CHYBA: " + sPath + " neni platny adresar!");
                            return;
                        }
                    }

                    // kontrola vystupniho adresare pro VFR
                    if (null != pathToFolder && !pathToFolder.IsEmpty())
                    {
                        string pathToFolderString = pathToFolder.GetAsText();
                        if (!ToolsHelper.IsValidDirectory(pathToFolderString))
                        {
                            Messages.ReplaceError((int)sc_parametersName.folderForVfrFiles, 9998, "CHYBA: Odkládací adresář pro XML soubory " + pathToFolderString + " není platný adresář!");
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// GP nastroj
        /// </summary>
        /// <param name="paramvalues">vstupni parametry nastroje</param>
        /// <param name="trackCancel">zarizeni pro oznameni na pozadi</param>
        /// <param name="envMgr">Geoprocessing environment manager</param>
        /// <param name="gpMessages">zarizeni pro upozorneni na chyby</param>

        public void Execute(IArray paramvalues, ITrackCancel trackCancel, IGPEnvironmentManager envMgr, IGPMessages gpMessages)
        {
            // Configuration values are the defaults; only the update branch below can override
            // them from parameters.
            var pathToFolder = Config.ConfigFile.folderForVfrFiles;
            var keepVfrFiles = Config.ConfigFile.KeepVfrFiles;
            bool showProgressor = true;
            IStepProgressor stepPro = null;
            var logHandler = new Logging.GpLogHandler(gpMessages);
            var failed = new List<string>();
            // Characters that Trim removes from both ends of a failed name. Trim matches single
            // characters in any order, not a suffix, so any run of these letters at either end is
            // stripped.
            char[] trimExtension = { '_', 'U', 'K', 'S', 'H', '.', 'x', 'm', 'l' };
            bool doUpdate = false;
            try
            {
                // Without a cancel tracker there is no progressor to update or hide in the finally
                // block. Otherwise the tracker is cast to IStepProgressor, and an object that does
                // not support it throws InvalidCastException, which the outer catch logs.
                if (trackCancel == null)
                {
                    showProgressor = false;
                }
                else
                {
                    stepPro = (IStepProgressor)trackCancel;//use the trackCancel to create a new stepProgressor
                    stepPro.Message = "Probiha prevod dat Vfr do Esri geodatabaze...";
                }

                IGPParameter inputFileParam = (IGPParameter)paramvalues.get_Element((int)sc_parametersName.inputFile);
                IGPValue inputFileValue = m_GPUtilities.UnpackGPValue(inputFileParam);
                string sInputFile = inputFileValue.GetAsText();

                IGPParameter outputWorkspaceParam = (IGPParameter)paramvalues.get_Element((int)sc_parametersName.targetWorkspace);
                IGPValue outputWorkspaceValue = m_GPUtilities.UnpackGPValue(outputWorkspaceParam);
                string sOutputWorkspace = outputWorkspaceValue.GetAsText();


                IGPParameter scratchWorkspaceParam = (IGPParameter)paramvalues.get_Element((int)sc_parametersName.scratchFolder);
                IGPValue scratchWorkspaceValue = m_GPUtilities.UnpackGPValue(scratchWorkspaceParam);
                string sScratchWorkspace = scratchWorkspaceValue.GetAsText();

                IGPParameter3 updateDateParameter = ((IGPParameter3)paramvalues.get_Element((int)sc_parametersName.updateDate));
                IGPValue updatedDateValue = m_GPUtilities.UnpackGPValue(updateDateParameter);
                // Defaults to now when the date parameter is empty. An unparseable date logs an
                // error and returns without touching the geodatabase; the finally block still
                // runs.
                DateTime updateDate = DateTime.Now;
                if (!updatedDateValue.IsEmpty())
                {
                    if (!DateTime.TryParseExact(updatedDateValue.GetAsText(), DATE_TIME_FORMAT, _dateTimeFormatProv, System.Globalization.DateTimeStyles.None, out updateDate))
                    {
                        _logger.Error("Zadané datum není platné.");
                        return;
                    }
                }

                // Taken from m_Parameters, as are the FTS flag below, so Validate or
                // UpdateParameters must have run on this instance first.
                IGPParameter3 updateVfrParameter3 = ((IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.update));
                doUpdate = (m_GPUtilities.UnpackGPValue(updateVfrParameter3) as IGPBoolean).Value;
                _logger.Trace("Execute: doUpdate {0}, isDisable {1}", doUpdate, updateVfrParameter3.Enabled);

                IGPParameter3 backupParameter3 = ((IGPParameter3)paramvalues.get_Element((int)sc_parametersName.updateBackup));
                // Backup is forced off unless updating, whatever the backup parameter holds.
                var doBackupChanged = doUpdate && (m_GPUtilities.UnpackGPValue(backupParameter3) as IGPBoolean).Value;
                _logger.Trace("Execute: doBackup {0}, isDisable {1}", doBackupChanged, backupParameter3.Enabled);

                IGPParameter3 skipInvalidParameter3 = ((IGPParameter3)paramvalues.get_Element((int)sc_parametersName.skipInvalidFeatures));
                bool doSkipInvalid = (m_GPUtilities.UnpackGPValue(skipInvalidParameter3) as IGPBoolean).Value;
                _logger.Trace("Execute: writeSkipGeom {0}, isDisable {1}, hodnota sama {2}", doSkipInvalid, skipInvalidParameter3.Enabled, (m_GPUtilities.UnpackGPValue(skipInvalidParameter3) as IGPBoolean).Value);

                IGPParameter3 buildFtsFieldsParameter3 = ((IGPParameter3)m_Parameters.get_Element((int)sc_parametersName.calcFtsFields));
                bool buildFtsFields = (m_GPUtilities.UnpackGPValue(buildFtsFieldsParameter3) as IGPBoolean).Value;

                IGPParameter3 keepVfrFilesParameter3 = ((IGPParameter3)paramvalues.get_Element((int)sc_parametersName.keepVfrFiles));
                var keepVfrFilesParamValue = (m_GPUtilities.UnpackGPValue(keepVfrFilesParameter3) as IGPBoolean).Value;

                // если обновление то
                // если указано скачивать и сохранять, то ставим флаг о сохранении файлов
                // и считываем имя папки если она указана
                if (doUpdate)
                {
                    // Only when updating with the keep flag on does the parameter replace the
                    // configured keep setting and storage folder; an empty folder parameter keeps
                    // the configured path.
                    if (keepVfrFilesParamValue)
                    {
                        keepVfrFiles = keepVfrFilesParamValue;
                        IGPParameterEdit3 folderForVfrFileParam = ((IGPParameterEdit3)paramvalues.get_Element((int)sc_parametersName.folderForVfrFiles));
                        IGPValue folderForVfrFilesValue = m_GPUtilities.UnpackGPValue(folderForVfrFileParam);
                        if (null != folderForVfrFilesValue)
                        {
                            string tempFolder = folderForVfrFilesValue.GetAsText();
                            if (!string.IsNullOrEmpty(tempFolder))
                            {
                                pathToFolder = tempFolder;
                            }
                        }
                    }
                }

                // Both phases start from this date: the state files are requested for it, and the
                // change-file chain is checked against it as the first previous date.
                var lastImportDate = ToolsHelper.GetLastDayInMonth(updateDate);
                var obci = ToolsHelper.GetKodyObci(sInputFile);
                // An input file with no usable codes fails the run before any folder is created or
                // any download is made; the outer catch logs the message.
                if (obci.Count == 0)
                    throw new Exception($"Vstupní soubor {sInputFile} neobsahuje žádné platné kódy obcí - import nebyl proveden!");

                // If no folder can be created, the import loop is skipped without a message and
                // failed stays empty, so it does not block the update phase.
                if (ToolsHelper.TryCreateRandomFolder(sScratchWorkspace, out string scratchFolder))
                {
                    try
                    {
                        // One manager in full-download-and-import mode handles every code in turn
                        // and shares the cancel tracker.
                        var importManager = new Vfr2EsriManager(sOutputWorkspace, VfrOperationTypeEnum.FullDownloadAndImport);
                        importManager.TrackCancel = trackCancel;
                        foreach (var obecKod in obci)
                        {
                            // Codes already present are skipped and are not counted as failures,
                            // so they do not block the update phase.
                            if (importManager.ObecAlreadyImported(obecKod))
                            {
                                _logger.Warn("Obec {0} jiz v cilove geodatabazi exisuje, vynechavam ji...", obecKod);
                                continue;
                            }

                            // Checks for cancellation before each download; the exception is
                            // caught by the outer handler, and the finally blocks still clean up.
                            if (trackCancel != null && !trackCancel.Continue())
                                throw new OperationCanceledException();
                            var fileName = ToolsHelper.GetVfrFileNameStavovy(obecKod, lastImportDate);
                            var filePath = Path.Combine(scratchFolder, fileName);
                            var importDate = ToolsHelper.GetVfrDateFromFileName(filePath);

                            // A failed download does not stop the loop; the code is recorded and
                            // the remaining codes are still imported.
                            if (ToolsHelper.DownloadVfrFile(fileName, filePath))
                            {
                                // An unsupported version stops the whole run. The finally below
                                // still deletes the folder unless files are kept, and the update
                                // phase is never reached.
                                if (!ToolsHelper.IsVfrVersionValid(filePath))
                                {
                                    _logger.Error("Tato verze VFR souboru není podporována, zadejte prosím VFR soubor verze {0}. Při použití nepodporované verze VFR může při běhu nástroje dojít k chybám.", Config.ConfigFile.VfrVersion);
                                    return;
                                }
                                // Unlike the update call below, the sixth and seventh arguments
                                // are fixed to false and an empty string here, where the update
                                // call passes doBackupChanged and the scratch workspace path.
                                importManager.Execute(filePath, importDate, buildFtsFields, false, doSkipInvalid, false, "");
                            }
                            else
                            {
                                // Takes 14 characters from index 12 of the generated name, then
                                // trims trimExtension characters, to build the reported entry.
                                // This relies on the name being at least 26 characters long.
                                fileName = fileName.Substring(12, 14);
                                failed.Add(fileName.Trim(trimExtension));
                            }
                        }
                    }
                    finally
                    {
                        // The state files are only ever deleted or left in the scratch folder;
                        // they are never copied to pathToFolder.
                        if (!keepVfrFiles)
                        {
                            try
                            {
                                Directory.Delete(scratchFolder, true);
                            }
                            catch (Exception ex)
                            {
                                _logger.Warn("Nepodarilo se odstranit adresar {0}. Chyba: {1}.", scratchFolder, ex.Message);
                            }
                        }
                    }
                }

                // Created whether or not an update will run; it is used only in the block below.
                var updateManager = new Vfr2EsriManager(sOutputWorkspace, VfrOperationTypeEnum.AdditionalUpdate);

                // Updating needs every download above to have succeeded and its own new scratch
                // folder. If any code failed, the finally block logs that the update was not done.
                if (failed.Count == 0 & doUpdate && ToolsHelper.TryCreateRandomFolder(sScratchWorkspace, out string updateFolder))
                {
                    try
                    {
                        // previousDate starts at lastImportDate and moves forward only after a
                        // successful apply. Each change file must name that date as its
                        // predecessor.
                        var importDates = ToolsHelper.GetAllDatesBetween(lastImportDate, updateDate);
                        DateTime previousDate = lastImportDate;
                        foreach (var importDate in importDates)
                        {
                            if (trackCancel != null && !trackCancel.Continue())
                                throw new OperationCanceledException();
                            _logger.Info("Zpracovávám aktualizaci {0}:", importDate.ToString("dd.MM.yyyy"));
                            var attributeUpdateFile = ToolsHelper.GetVfrFileNameZmenovy(importDate);
                            var updateFilePath = Path.Combine(updateFolder, attributeUpdateFile);
                            ToolsHelper.GetVfrDateFromFileName(updateFilePath);

                            // A change file that fails to download is skipped without an error,
                            // but previousDate does not advance, so the next file's chain check
                            // fails and stops the run.
                            if (ToolsHelper.DownloadVfrFile(attributeUpdateFile, updateFilePath))
                            {
                                if (!ToolsHelper.IsVfrVersionValid(updateFilePath))
                                {
                                    _logger.Error("Tato verze VFR souboru není podporována, zadejte prosím VFR soubor verze {0}. Při použití nepodporované verze VFR může při běhu nástroje dojít k chybám.", Config.ConfigFile.VfrVersion);
                                    return;
                                }

                                // zmenovy soubor musi navazovat na datum predchozi aktualizace
                                var vfrPrevFileName = ToolsHelper.GetPreviousVfrFileName(updateFilePath);
                                var expectedDate = ToolsHelper.GetVfrDateFromFileName(vfrPrevFileName);
                                // Example: starting from D0, the file for D1 names D0 and is
                                // applied, so previousDate becomes D1. If D2 cannot be downloaded,
                                // the D3 file names D2, which does not equal D1, so the run logs
                                // this error and stops.
                                if (previousDate.Date != expectedDate.Date)
                                {
                                    _logger.Error("Datum aktualizace změnového souboru nenavazuje na datum poslední aktualizace geodatabáze {0}. Tento změnový soubor navazuje na datum {1}.", previousDate.Date.ToShortDateString(), expectedDate.Date.ToShortDateString());
                                    return;
                                }

                                // Each change file is applied with the chosen backup flag and the
                                // scratch workspace path before the chain advances to its date.
                                updateManager.Execute(updateFilePath, importDate, buildFtsFields, false, doSkipInvalid, doBackupChanged, sScratchWorkspace);
                                previousDate = importDate;


                                // An applied change file is copied to the storage folder only if
                                // no file with that name is already there, so earlier copies are
                                // never replaced. A missing folder only produces a warning.
                                if (keepVfrFiles && !string.IsNullOrEmpty(pathToFolder))
                                {
                                    if (Directory.Exists(pathToFolder))
                                    {
                                        var fullPath = Path.Combine(updateFolder, attributeUpdateFile);
                                        var filesInFolder = Path.Combine(pathToFolder, Path.GetFileName(fullPath));
                                        if (!File.Exists(filesInFolder))
                                        {
                                            File.Copy(fullPath, Path.Combine(pathToFolder, Path.GetFileName(fullPath)), true);
                                        }
                                    }
                                    else
                                    {
                                        _logger.Warn("Cesta k odkládacímu adresáři {0} neexistuje.", pathToFolder);
                                    }
                                }
                            }
                        }
                    }
                    finally
                    {
                        // The update folder is removed when files are not kept, and also when a
                        // storage folder is set, since applied files were copied there. It stays
                        // only when files are kept with no storage folder.
                        if (!keepVfrFiles || !string.IsNullOrEmpty(pathToFolder))
                        {
                            try
                            {
                                Directory.Delete(updateFolder, true);
                            }
                            catch (Exception ex)
                            {
                                _logger.Warn("Nepodarilo se odstranit adresar {0}. Chyba: {1}.", updateFolder, ex.Message);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure in the run, including cancellation and the empty-code error, ends
                // here as a logged fatal message; nothing is rethrown to the geoprocessing
                // framework.
                _logger.Fatal("Pri zpracovani doslo k chybe. \n {0}", ex.ToString());
            }
            finally
            {
                // stepPro is set exactly when showProgressor stays true, so Hide is never called
                // on null.
                if (showProgressor)
                    stepPro.Hide();

                // Lists each code whose state file could not be downloaded, as shortened at the
                // failure site.
                if (failed.Count > 0)
                {
                    _logger.Error("Nepodařilo se zpracovat následující obce:");
                    for (int i = 0; i < failed.Count; i++)
                    {
                        _logger.Error(failed[i]);
                    }
                }

                // Explains why the update phase did not run; it is logged only when updating was
                // requested.
                if (doUpdate && failed.Count > 0)
                    _logger.Error("Nepodařilo se naimportovat všechny zadané obce. Aktualizace dat nebude provedena.");

                _logger.Debug("Proces byl ukoncen.");
            }
        }

        public IName FullName
        {
            get
            {
                // Resolves the tool's name object through the tool factory, using the same
                // m_ToolName that Name returns.
                IGPFunctionFactory functionFactory = new VfrToolsFactory();
                return (IName)functionFactory.GetFunctionName(m_ToolName);
            }
        }

        public object GetRenderer(IGPParameter pParam)
        {
            // Returning null leaves every parameter with the default renderer.
            return null;
        }

        public int HelpContext
        {
            // No help topic is linked; HelpFile is empty as well.
            get { return 0; }
        }
        public string HelpFile
        {
            get { return ""; }
        }

        /// <summary>
        /// overi licenci
        /// </summary>
        public bool IsLicensed()
        {
            // Always reports the tool as licensed; license levels are enforced instead by enabling
            // or disabling parameters in UpdateParameters and by the Basic/SDE check in
            // UpdateMessages.
            return true;
        }

        public string MetadataFile
        {
            // Resolved against the directory of the running assembly, so for an assembly in folder
            // X the metadata is X\Tools\VfrBatchImportTool.xml.
            get { return System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location), m_metadatafile); }
        }

        public UID DialogCLSID
        {
            // With no custom dialog class, the standard geoprocessing dialog is used.
            get { return null; }
        }
        #endregion IGPFunction2 Members

        /// <summary>
        /// The tool's registered name, returned by Name and used by FullName to look the tool up in
        /// VfrToolsFactory.
        /// </summary>
        string m_ToolName = "VfrBatchImportTool";

        /// <summary>
        /// Path relative to the assembly directory, combined with it in MetadataFile.
        /// </summary>
        string m_metadatafile = @"Tools\VfrBatchImportTool.xml";
    }
}
