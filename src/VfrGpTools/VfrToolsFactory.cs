/*
 * Provides a COM-registered ArcGIS geoprocessing function factory that publishes the VFR tools
 * under one toolbox category. SupportedToolNames is computed once per instance from
 * VfrImportToolLicense. It decides which tool names GetFunctionNames lists, GetFunctionName
 * resolves and GetFunction instantiates; names outside that list yield null. CreateGPFunctionNames
 * builds each name object with a category, display name and description, and points it back to
 * this factory.
 */
using System;
using System.Collections.Generic;
using RALRARIX.VfrGpTools.Tools;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.Geoprocessing;
using ESRI.ArcGIS.ADF.CATIDs;
using ESRI.ArcGIS.esriSystem;
using System.Runtime.InteropServices;

namespace RALRARIX.VfrGpTools
{
    /// <summary>
    /// The fixed GUID is the factory's COM class id; CLSID returns it.
    /// </summary>
    [
        Guid("6BB865F0-CEDD-4B4F-83E5-542ACEFCCC62"),
        ComVisible(true)
    ]
    public class VfrToolsFactory : IGPFunctionFactory
    {
        /// <summary>
        /// The tool name strings below must match each tool's Name (VfrImportTool.Name returns
        /// VfrImportTool), because GetFunction and GetFunctionName compare against them.
        /// </summary>
        private const string toolFactoryName = "VfrTools";
        private const string toolFactoryAlias = "Nástroje VFR";
        private const string importToolName = "VfrImportTool";
        private const string updateToolName = "VfrUpdateTool";
        private const string batchImportToolName = "VfrBatchImportTool";
        private const string batchUpdateToolName = "VfrBatchUpdateTool";
        
        /// <summary>
        /// Null until SupportedToolNames is first read, then cached, so the license level is read
        /// only once per factory instance.
        /// </summary>
        private string[] _supportedToolNames;

        private IList<String> SupportedToolNames
        {
            get
            {
                if (_supportedToolNames == null)
                {
                    // Advanced lists four tools, Standard three (no batch update), and Basic or
                    // any other value only the single-file import.
                    switch (VfrImportToolLicense.CurrentLicense)
                    {
                        case VfrImportToolLicense.LicenseLevel.Advanced:
                            _supportedToolNames = new[] { importToolName, updateToolName, batchImportToolName, batchUpdateToolName };
                            break;
                        case VfrImportToolLicense.LicenseLevel.Standard:
                            _supportedToolNames = new[] { importToolName, updateToolName, batchImportToolName };
                            break;
                        case VfrImportToolLicense.LicenseLevel.Basic:
                            _supportedToolNames = new[] { importToolName };
                            break;
                        default:
                            _supportedToolNames = new[] { importToolName };
                            break;
                    }
                }
                return _supportedToolNames;
            }
        }

        /// <summary>
        /// Runs during COM registration and adds the factory to the geoprocessing function factory
        /// category, which is how ArcGIS discovers it; Unreg removes it.
        /// </summary>
        [ComRegisterFunction]
        static void Reg(string regKey)
        {
            GPFunctionFactories.Register(regKey);
        }

        [ComUnregisterFunction]
        static void Unreg(string regKey)
        {
            GPFunctionFactories.Unregister(regKey);
        }

        public string Name
        {
            get
            {
                return toolFactoryName;
            }
        }

        public string Alias
        {
            get
            {
                return toolFactoryAlias;
            }
        }

        public UID CLSID
        {
            get
            {
                UID clsidTest = new UIDClass();
                // Format B gives the GUID wrapped in braces.
                clsidTest.Value = this.GetType().GUID.ToString("B");
                return clsidTest;
            }
        }

        #region private methods

        /// <summary>
        /// Callers pass indexes from 0 to Count minus 1. Each name gets ArcView as its minimum
        /// product, the factory name as its category and this factory as its owner, so the
        /// framework comes back here to create the tool.
        /// </summary>
        private IGPFunctionName CreateGPFunctionNames(long index)
        {
            IGPFunctionName gpFunctionName = new GPFunctionNameClass();
            gpFunctionName.MinimumProduct = esriProductCode.esriProductCodeArcView;

            if (index <= (this.SupportedToolNames.Count))
            {
                IGPName gpName = (IGPName)gpFunctionName;
                gpName.Category = VfrToolsFactory.toolFactoryName;
                gpName.Factory = this;
                gpName.Name = this.SupportedToolNames[(int)index];
                
                // Sets a display name and description per tool; gpName.Name stays the internal
                // tool name.
                switch (SupportedToolNames[(int) index])
                {
                    case importToolName:
                        gpName.DisplayName = "VfrImport";
                        gpName.Description = "Importuje soubor VFR";
                        break;
                    case updateToolName:    
                        gpName.DisplayName = "VfrUpdate";
                        gpName.Description = "Aktualizuje záznamy dle změnového souboru VFR";
                        break;
                    case batchImportToolName:
                        gpName.DisplayName = "VfrBatchImport";
                        gpName.Description = "Hromadně importuje soubory VFR";
                        break;

                    case batchUpdateToolName:
                        gpName.DisplayName = "VfrBatchUpdate";
                        gpName.Description = "Automaticky aktualizuje dříve importovaná data VFR";
                        break;
                }                
            }
            return gpFunctionName;
        }


        #endregion private methods

        #region IGPFunctionFactory Members
        public IGPFunction GetFunction(string Name)
        {
            // A name missing from the license list gives null even when a tool class exists for
            // it, for example VfrBatchUpdateTool under Standard.
            if(this.SupportedToolNames.Contains(Name))
            {
                switch (Name)
                {
                    case importToolName:
                        return new VfrImportTool();
                    case updateToolName:
                        return new VfrUpdateTool();
                    case batchImportToolName:
                        return new VfrBatchImportTool();
                    case batchUpdateToolName:
                        return new VfrBatchUpdateTool();
                }
            }
            
            return null;
        }

        public IGPName GetFunctionName(string Name)
        {
            IGPFunctionName gpFunctionName = new GPFunctionNameClass();
            // Linear search over the license list; unknown or unlisted names return null.
            for (int i = 0; i < this.SupportedToolNames.Count; i++)
            {
                if (Name == this.SupportedToolNames[i])
                {
                    return (IGPName)this.CreateGPFunctionNames(i);
                }
            }

            return null;
        }

        public IEnumGPName GetFunctionNames()
        {
            // EnumGPNameClass is filled through IArray and returned as the enumeration, in
            // SupportedToolNames order.
            IArray gpNameArray = new EnumGPNameClass();
            for (int i = 0; i < this.SupportedToolNames.Count; i++)
            {
                gpNameArray.Add(this.CreateGPFunctionNames(i));
            }
            return (IEnumGPName)gpNameArray;
        }

        public IEnumGPEnvironment GetFunctionEnvironments()
        {
            // No custom geoprocessing environments.
            return null;
        }

        #endregion IGPFunctionFactory Members
    }
}
