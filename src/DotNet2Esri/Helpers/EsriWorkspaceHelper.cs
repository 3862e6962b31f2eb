using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using RALRARIX.VFR.GdbFeature;
using RALRARIX.VFR.GdbFeature.Attributes;
using RALRARIX.DotNet2Esri.Workspace;

using ESRI.ArcGIS.ADF;
using ESRI.ArcGIS.ADF.Connection.Local;
using ESRI.ArcGIS.Geometry;
using ESRI.ArcGIS.Geodatabase;
using ESRI.ArcGIS.esriSystem;

namespace RALRARIX.DotNet2Esri.Helpers
{
  /// <summary>
  /// Staticka trida zajistujici hlavne praci s datovy modelem a workspacey
  /// </summary>
  public static class EsriWorkspaceHelper
  {
    private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

    /// <summary>
    /// Vytvori fgdb workspace
    /// </summary>
    /// <param name="path">cesta k adresari, kde se vytvori gdb</param>
    /// <param name="wName">nazev workspace (automaticky pridava .gdb)</param>
    /// <returns></returns>
    public static IWorkspace CreateFGDBWorkspace(string path, string wName)
    {
      // Example: path "C:\data" and name "out" give "C:\data\out.gdb". An existing geodatabase at
      // that place is deleted with all its contents before creation.
      string wPath = Path.Combine(path, wName) + ".gdb";

      if (Directory.Exists(wPath))
      {
        Directory.Delete(wPath, true);
      }

      // The factory receives the name without the extension, and the returned name is opened right
      // away.
      return (((IWorkspaceFactory)new ESRI.ArcGIS.DataSourcesGDB.
          FileGDBWorkspaceFactoryClass()).Create(path, wName, null, 0) as IName).Open() as IWorkspace;
    }

    ///Zalozeno na helpru z ESRI:
    /// http://help.arcgis.com/en/arcgisdesktop/10.0/help/index.html#/Accessing_an_existing_workspace/00010000071s000000/
    /// Dalsi informace:
    /// http://gis.stackexchange.com/questions/6475/why-do-i-get-an-error-opening-fgdb-workspaces-with-a-webservice-and-arcgis-10-1
    /// http://forums.arcgis.com/threads/77836-IPropertySet-vs-IPropertyBag

    ///In addition to opening existing workspaces in a dedicated workspace factory, 
    ///you can also open existing personal geodatabases, file geodatabases, SDE database connection files, 
    ///and ArcSDE connections from disk using OpenFromFile on the IWorkspaceFactory interface. 
    ///The OpenFromFile method accepts a string argument for the path and name of the file on disk, 
    ///as well as a Long that can be used to optionally accept a parent window handle. 
    ///OpenFromFile can be used from all dedicated workspace factories, 
    ///including the shape workspace factory, 
    ///the personal geodatabase workspace factory, the SDE workspace factory, and the coverage workspace factory.
    public static IWorkspace GetWorkspaceFromFile(string workspaceFilePath)
    {
      // Only the extension of the path decides the factory. A ".gdb" path must be a folder and a
      // ".sde" path must be a file.
      if (string.IsNullOrEmpty(workspaceFilePath))
      {
        throw new ArgumentNullException("workspaceFileRelativePath");
      }

      #region inicializace promennych

      _logger.Info("Oteviram geodatabazi {0}...", workspaceFilePath);

      IWorkspace workspace = null;
      string workspaceFactoryType = string.Empty;

      #endregion

      // The extension comparison is case-sensitive. Any other extension leaves the factory type
      // empty, and the method returns null.
      if (Path.GetExtension(workspaceFilePath) == ".gdb")
      {
        if (!Directory.Exists(workspaceFilePath))
        {
          throw new FileNotFoundException(string.Format("Nepodařilo se nalézt souborovou gdb {0}.", workspaceFilePath));
        }
        
        workspaceFactoryType = "esriDataSourcesGDB.FileGDBWorkspaceFactory";
      }
      else if (Path.GetExtension(workspaceFilePath) == ".sde")
      {
        ///Mela by se rucne upravit cesta do Active Runtime, vypada to totiz, ze nacita i gdb workspaces
        ///z Pro 1.2, i kdyz v Pro je nainstalovany Runtime 2.0 a Active Runtime je nastaven PRO 20.

        if (!Path.IsPathRooted(workspaceFilePath) && workspaceFilePath.Contains("Database Connections"))///nacita soubor sde relativne
        {
          ///Ziskani cesty z runtime manageru:
          ///http://help.arcgis.com/en/arcgisdesktop/10.0/help/index.html#/Use_the_ArcGIS_runtime_with_Visual_Studio_NET/003500000016000000/
          ///Jako Active Runtime je nastaveno v nastaveni projektu
          string version = ESRI.ArcGIS.RuntimeManager.ActiveRuntime.Version;
          string appDataPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
          // Only the segment after the first separator is kept. "Database Connections\a.sde"
          // becomes "a.sde", placed under AppData\ESRI\Desktop{version}\ArcCatalog.
          string rootedPath = workspaceFilePath.Split(Path.DirectorySeparatorChar)[1];

          workspaceFilePath = Path.Combine(appDataPath, string.Format(@"ESRI\Desktop{0}\ArcCatalog\{1}", version, rootedPath));
        }

        if (!System.IO.File.Exists(workspaceFilePath))
        {
          throw new System.IO.FileNotFoundException(string.Format("Nepodařilo se nalézt sde soubor připojení {0}.", workspaceFilePath));
        }

        workspaceFactoryType = "esriDataSourcesGDB.SdeWorkspaceFactory";
      }
      
      if (!string.IsNullOrEmpty(workspaceFactoryType))
      {
        workspace = (workspaceFactoryType == "esriDataSourcesGDB.FileGDBWorkspaceFactory" ? (IWorkspaceFactory)new ESRI.ArcGIS.DataSourcesGDB.FileGDBWorkspaceFactoryClass()
             : new ESRI.ArcGIS.DataSourcesGDB.SdeWorkspaceFactoryClass()).OpenFromFile(workspaceFilePath, 0);

      }

      return workspace;
    }

    ///Doporucuje se pouzit ITableWorkspace2, ale ta nenahrava datasety ze souborove gdb

    ///IFeatureWorkspace a ITableWorkspace
    ///ITableWorkspace lze otevrit jen datove sady pro tabulky
    ///IFeatureWorkspace lze otvrit i datove sady pro tabulky, ale kvuli zpetne kompatibilite je naopak lepsi pouzit ITableWorkspace.
    ///Pravdepodobne se mam pri otvirani datovych sad pouzivat teto tridy, z duvodu pouziti a pristupu ke vsem tabulkam:
    ///http://www.codeproject.com/Articles/23019/GIS-with-ArcGIS-Part-4-Mastering-Databases-3-Organi
    ///http://forums.arcgis.com/threads/33307-ITableWorkspace-vs.-IFeatureWorkspace-Which-to-use!
    public static IDataset GetDatasetByName(IWorkspace workspace, string datasetName, esriDatasetType datasetType = esriDatasetType.esriDTAny)
    {
      IDataset dataset = null;

      // A null workspace or an empty name returns null without searching.
      if (workspace != null && !string.IsNullOrEmpty(datasetName))
      {
        IEnumDatasetName enumDataset = workspace.get_DatasetNames(datasetType);

        IDatasetName datasetNm = null;

        while ((datasetNm = enumDataset.Next()) != null)
        {
          // Matches the exact name, or the part after the last dot ignoring case, so "owner.ROADS"
          // is found by "roads". The first match in enumeration order is opened.
          if (datasetNm.Name == datasetName ||
            (datasetNm.Name.Contains(".") && datasetNm.Name.Substring(datasetNm.Name.LastIndexOf(".") + 1).ToUpper() == datasetName.ToUpper()))
          {
            // Names that do not implement IName are passed over, and the search continues.
            if (datasetNm is ESRI.ArcGIS.esriSystem.IName)
            {
              dataset = (datasetNm as ESRI.ArcGIS.esriSystem.IName).Open() as IDataset;
              break;
            }
          }
        }
      }

      return dataset;
    }

    /// <summary>
    /// Najde datovou sadu dle zadaneho typu geometrie
    /// </summary>
    /// <param name="workspace">workspace ktera obsahuje feature dataset</param>
    /// <param name="fcFeatureType">typ gdbFeatury</param>
    /// <param name="geomType">typ geometrie</param>
    /// <returns></returns>
    public static IDataset GetFeatureOutDataset(IWorkspace workspace, Type type, esriGeometryType geomType)
    {
      // With several names, the last one whose shape type equals geomType wins, and tables or
      // missing datasets never match. With a single name, geomType is not checked. An empty name
      // list throws on index 0.
      List<string> datasetNames = GdbFeatureHelper.GetOutDatasetNames(type);
      IDataset dataset = null;

      if (datasetNames.Count > 1)
      {
        foreach (string dsName in datasetNames)
        {
          IDataset ds = GetDatasetByName(workspace, dsName, esriDatasetType.esriDTAny);

          if ((ds as IFeatureClass)?.ShapeType == geomType)
          {
            dataset = ds;
          }
        }
      }
      else
      {
        dataset = GetDatasetByName(workspace, datasetNames[0], esriDatasetType.esriDTAny);
      }

      return dataset;
    }

    /// <summary>
    /// Konvertuje typ pole na typ dle Esri Enumierace
    /// </summary>
    /// <param name="fieldType">typ pole dle definice v datovem modelu VFR</param>
    /// <returns></returns>
    public static esriFieldType FieldType2EsriFieldType(string fieldType)
    {
      // Type names are matched case-sensitively. An unknown name throws ArgumentException.
      switch (fieldType)
      {
        case "Date":
          return esriFieldType.esriFieldTypeDate;

        case "Double":
          return esriFieldType.esriFieldTypeDouble;

        case "Geometry":
          return esriFieldType.esriFieldTypeGeometry;

        case "LongInt":
          return esriFieldType.esriFieldTypeInteger;

        case "ShortInt":
          return esriFieldType.esriFieldTypeSmallInteger;

        case "String":
          return esriFieldType.esriFieldTypeString;

        case "Float":
          return esriFieldType.esriFieldTypeSingle;

        default:
          throw new ArgumentException(string.Format("Datovy typ {0} pole neni podporovan.", fieldType.ToString()));
      }
    }

    /// <summary>
    /// Vrati seznam ID z predaneho seznamu tak, ze existuji v datove sade.
    /// </summary>
    /// <param name="dataset">datova sada</param>
    /// <param name="idsToCompare">seznam ID pro porovani</param>
    /// <param name="idFieldName">nazev pole podle ktereho se porovnava</param>
    /// <returns></returns>
    public static List<long> GetExistingIds(IDataset dataset, List<long> idsToCompare, string idFieldName)
    {
      List<long> existingIds = new List<long>();

      // An empty input returns an empty list without touching the dataset.
      if (idsToCompare.Count == 0)
      {
        return existingIds;
      }

      ///Pokud je prvku moc, je potreba je rozdelit na kousky, pro zleposeni vykonnosti

      List<List<long>> idsToCompareList = new List<List<long>>();

      // Chunks of 1000 ids keep each IN list bounded; 2001 ids run three queries of 1000, 1000 and
      // 1.
      if (idsToCompare.Count <= 1000)
      {
        idsToCompareList.Add(idsToCompare);
      }
      else
      {
        int takeCount = 1000;
        
        for (int i = 0; i < idsToCompare.Count; i += takeCount)
        {
          idsToCompareList.Add(idsToCompare.Skip(i).Take(takeCount).ToList());
        }
      }

      foreach (List<long> compareIdList in idsToCompareList)
      {
        IQueryFilter queryFilter =
          new QueryFilterClass() { WhereClause = string.Format("{0} IN ({1})", idFieldName, string.Join(",", compareIdList.Select(id => id.ToString()).ToArray())) };
          
        queryFilter.SubFields = idFieldName;

        using ComReleaser comReleaser = new ComReleaser();
        // The using declaration sits inside the loop, so the cursor of each chunk is released at
        // the end of its iteration.
        ICursor cursor = ((ITable)dataset).Search(queryFilter, true);
        comReleaser.ManageLifetime(cursor);

        IRow row = null;

        while ((row = cursor.NextRow()) != null)
        {
          int valueIndex = row.Fields.FindField(idFieldName);
          object valueObject = row.get_Value(valueIndex);

          // Ids missing from the dataset are absent from the result. The output follows cursor
          // order, not input order.
          existingIds.Add(Convert.ToInt64(valueObject)); //prevadi napr. na int64                
        }
      }

      return existingIds;
    }

    /// <summary>
    /// Case-insensitive lookup that returns the stored spelling, or String.Empty if the dataset has
    /// no such field.
    /// </summary>
    public static string GetDbFieldName(IDataset dataset, string fieldName)
    {
      string dbFieldName = string.Empty;
      IFields fields = ((ITable)dataset).Fields;

      for (int i = 0; i < fields.FieldCount; i++)
      {
        string newFieldName = fields.get_Field(i).Name;

        if (newFieldName.ToLower() == fieldName.ToLower())
        {
          dbFieldName = newFieldName;
          break;
        }
      }

      return dbFieldName;
    }

    /// <summary>
    /// Vytvori instanci geodatabazoveho pole podle definice v atributu saveFeature.
    /// </summary>
    /// <param name="fieldInfo">atribut saveFeature, ktery popisuje pole</param>
    /// <returns></returns>
    public static IField CreateField(FieldInfoAttribute fieldInfo, IWorkspaceDomains workspaceDomains)
    {
      FieldClass newField = new FieldClass();

      IFieldEdit fieldEdit = (IFieldEdit)newField;
      fieldEdit.Name = fieldInfo.Name;
      fieldEdit.Type = FieldType2EsriFieldType(fieldInfo.FieldType);
      // Zero or negative lengths become 0.
      fieldEdit.Length = fieldInfo.Length > 0 ? fieldInfo.Length : 0;
      fieldEdit.IsNullable = fieldInfo.IsNullable;
      fieldEdit.Required = false;

      if (fieldInfo.Alias != null)
      {
        fieldEdit.AliasName = fieldInfo.Alias;
      }

      // A domain is attached only when it exists and its field type equals the type of the new
      // field. Otherwise the field is created without one.
      if (workspaceDomains != null && fieldInfo.DomainName != null)
      {
        IDomain domain = workspaceDomains.get_DomainByName(fieldInfo.DomainName);

        if (domain != null)
        {
          if (fieldEdit.Type == domain.FieldType)
          {
            fieldEdit.Domain = domain;
          }
        }
      }

      return newField;
    }

    /// <summary>
    /// Prida existujici pole do existujici dataset
    /// </summary>
    /// <param name="objectClass">datova sada na kterou se ma pole pridat</param>
    /// <param name="field">pole ktere se ma do objektove tridy pridat</param>
    /// <returns>pridala se dana vlastnost</returns>
    public static bool TryAddField(IObjectClass objectClass, IField field)
    {
      // Returns false both when the field already exists and when adding it fails. Failures are
      // logged, not thrown.
      var retVal = false;

      _logger.Info(string.Format("Přidávám atribut {0}...", field.Name));

      ///Pokud objectClass neobsahuje field s danym jmenem, tak se prida.
      if (objectClass.FindField(field.Name) == -1)
      {
        ISchemaLock schemaLock = (ISchemaLock)objectClass;

        try
        {
          schemaLock.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);

          objectClass.AddField(field);
          retVal = true;

          _logger.Info(string.Format("Atribut {0} byl úspěšně přidán.", field.Name));
        }
        catch (Exception)
        {
          _logger.Error(string.Format("Nepodařilo se přidat atribut {0}, nelze získat zámek, tento atribut bude při aktualizaci vynechán.", field.Name));
        }
        finally
        {
          // Runs after success and failure alike, returning the class to a shared lock.
          schemaLock.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
        }
      }

      return retVal;
    }

    /// <summary>
    /// Vytvori geodatovou oblast v zadanem workspace
    /// http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/index.html#//000100000414000000
    /// </summary>
    /// <param name="workspace">workspace, kam se vytvori feature dataset</param>
    /// <param name="esriDatasetDef">definice feature datasetu, ktera se ma vytvorit</param>
    public static void CreateFeatureClass(IWorkspace workspace, EsriDatasetDef esriDatasetDef)
    {
      #region inicializace promennych

      IList<FieldInfoAttribute> saveFeaturesAttribs = esriDatasetDef.FieldsAttribs;

      IWorkspace2 workspace2 = workspace as IWorkspace2;
      IFeatureWorkspace featureWorkspace = workspace2 as IFeatureWorkspace;
      string fcName = esriDatasetDef.DatasetName;

      // An existing feature class is kept as it is, without comparing its fields to the
      // definition.
      if (workspace2.get_NameExists(esriDatasetType.esriDTFeatureClass, fcName))
      {
        return;
      }

      IFeatureClassDescription fcDescription = new FeatureClassDescriptionClass();
      IObjectClassDescription objectClassDescription = (IObjectClassDescription)fcDescription;
      IFields fields = objectClassDescription.RequiredFields;
      IFieldsEdit fieldsEdit = (IFieldsEdit)fields;
      IWorkspaceDomains workspaceDomains = (IWorkspaceDomains)workspace;

      #endregion

      foreach (FieldInfoAttribute saveFeaturesAttrib in saveFeaturesAttribs)
      {
        // Geometry attributes are skipped because the shape field already comes from
        // RequiredFields and is configured below.
        if (FieldType2EsriFieldType(saveFeaturesAttrib.FieldType) != esriFieldType.esriFieldTypeGeometry)
        {
          IField fld = CreateField(saveFeaturesAttrib, workspaceDomains);
          fieldsEdit.AddField(fld);
        }
      }

      int shapeIndex = fields.FindField(fcDescription.ShapeFieldName);
      IGeometryDefEdit geomDefEdit = (IGeometryDefEdit)fields.get_Field(shapeIndex).GeometryDef;
      geomDefEdit.GeometryType = esriDatasetDef.EsriGeometryType;
      geomDefEdit.set_GridSize(0, 0);

      //Vytvoreni geometrie
      ISpatialReferenceFactory3 spatialRefFactory = new SpatialReferenceEnvironmentClass();
      // Every feature class gets this same spatial reference code, whatever the definition holds.
      geomDefEdit.SpatialReference = spatialRefFactory.CreateSpatialReference(5514);

      //Validace poli
      ///http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/index.html#/How_to_validate_fields_for_a_table_in_ArcObjects/00010000036s000000/
      ///http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/?id=483
      //Validace a vytvoreni tabulky
      FieldCheckerClass fieldChecker = new FieldCheckerClass();
      IEnumFieldError enumFieldError = null;
      IFields validatedFields = null;
      fieldChecker.ValidateWorkspace = workspace;
      // The checker may rename fields to suit the workspace, and the validated set is what gets
      // created. Any reported error aborts creation.
      fieldChecker.Validate(fields, out enumFieldError, out validatedFields);

      if (enumFieldError != null)
        throw new Exception(string.Format("Pri validaci poli doslo k chybe. Nelze vytvorit tridu prvku {0}.", fcName));

      IFeatureClass featureClass =
        featureWorkspace.CreateFeatureClass(fcName, validatedFields, objectClassDescription.InstanceCLSID, objectClassDescription.ClassExtensionCLSID, esriFeatureType.esriFTSimple, fcDescription.ShapeFieldName, "");

      /// Alias vytvorene tridy prvku
      IClassSchemaEdit3 featureClassSchemaEdit = (IClassSchemaEdit3)featureClass;
      // The alias can only be set after creation, through the schema-edit interface.
      featureClassSchemaEdit.AlterAliasName(esriDatasetDef.DatasetAliasName);
    }

    /// <summary>
    /// Vytvori tabulku v zadanem workspace
    /// http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/index.html#//000100000411000000
    /// </summary>
    /// <param name="workspace">workspace, kam se ma tabulka vytvorit</param>
    /// <param name="esriDatasetDef">definice feature datasetu, ktera se ma vytvorit</param>
    public static void CreateTable(IWorkspace workspace, EsriDatasetDef esriDatasetDef)
    {
      IList<FieldInfoAttribute> fieldsAttribs = esriDatasetDef.FieldsAttribs;
      IWorkspace2 workspace2 = workspace as IWorkspace2;
      IFeatureWorkspace featureWorkspace = workspace2 as IFeatureWorkspace;
      string tabName = esriDatasetDef.DatasetName;

      // An existing table is left unchanged.
      if (workspace2.get_NameExists(esriDatasetType.esriDTTable, tabName))
      {
        return;
      }

      UID classExtentionUID = new UIDClass();
      // This UID is passed as the instance class id of the new table.
      classExtentionUID.Value = "esriGeoDatabase.Object";
      IObjectClassDescription objectClassDesc = new ObjectClassDescriptionClass();
      IFields fields = objectClassDesc.RequiredFields;
      IFieldsEdit fieldsEdit = (IFieldsEdit)fields;
      IWorkspaceDomains workspaceDomains = (IWorkspaceDomains)workspace;

      foreach (FieldInfoAttribute saveFeaturesAttrib in fieldsAttribs)
      {
        if (!(saveFeaturesAttrib.FieldType == "Geometry"))
        {
          IField fld = CreateField(saveFeaturesAttrib, workspaceDomains);
          fieldsEdit.AddField(fld);
        }
      }

      //Validace poli
      ///http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/index.html#/How_to_validate_fields_for_a_table_in_ArcObjects/00010000036s000000/
      ///http://help.arcgis.com/en/sdk/10.0/arcobjects_net/conceptualhelp/?id=483
      //Validace a vytvoreni tabulky
      FieldCheckerClass fieldChecker = new FieldCheckerClass();
      IEnumFieldError enumFieldError = null;
      IFields validatedFields = null;
      fieldChecker.ValidateWorkspace = workspace;
      fieldChecker.Validate(fields, out enumFieldError, out validatedFields);

      if (enumFieldError != null)
        throw new Exception(string.Format("Pri validaci poli doslo k chybe. Nelze vytvorit tabulku {0}.", tabName));

      ITable table = featureWorkspace.CreateTable(tabName, validatedFields, classExtentionUID, null, "");

      /// Alias vytvorene tridy prvku
      IClassSchemaEdit3 featureClassSchemaEdit = (IClassSchemaEdit3)table;
      featureClassSchemaEdit.AlterAliasName(esriDatasetDef.DatasetAliasName);
    }

    public static void CreateRelationshipClass(IWorkspace workspace, IDataset originDataset, IDataset destDataset, string relDatasetName, string originPrimaryKey, string destForeignKey, esriRelCardinality relCardinality)
    {
      try
      {
        if (string.IsNullOrEmpty(relDatasetName))
        {
          // Example: destination "x.B" and origin "x.A" give "R_B_A". A null dataset makes this
          // throw into the catch below.
          relDatasetName = string.Format("R_{0}_{1}", GetDbShortName(destDataset.BrowseName, 1), GetDbShortName(originDataset.BrowseName, 1));
        }

        IFeatureWorkspace featureWorkspace = workspace as IFeatureWorkspace;

        // Created only if no relationship class of that name exists and both datasets are set.
        if (GetDatasetByName(workspace, relDatasetName, esriDatasetType.esriDTRelationshipClass) == null &&
          originDataset != null && destDataset != null)
        {
          featureWorkspace.CreateRelationshipClass(relDatasetName, originDataset as IObjectClass, destDataset as IObjectClass,
              destDataset.BrowseName, originDataset.BrowseName, relCardinality, esriRelNotification.esriRelNotificationNone, false, false, null,
              originPrimaryKey, "", destForeignKey, "");
        }
      }
      catch (Exception)
      {
        // Any failure is logged and swallowed, so callers continue without this relationship
        // class.
        _logger.Warn("Nepodarilo se vytvorit relacni tridu {0}, vynechavam ji.", relDatasetName);
      }
    }

    public static void DeleteAllRelClasses(IWorkspace workspace)
    {
      IEnumDataset enumDataset = workspace.get_Datasets(esriDatasetType.esriDTRelationshipClass);
      IDataset dataset = null;

      // Stops at the first class that cannot be deleted. Classes deleted before it stay deleted.
      while ((dataset = enumDataset.Next()) != null)
      {
        if (dataset.CanDelete())
        {
          dataset.Delete();
        }
        else
        {
          throw new Exception(string.Format("Nepodarilo se smazat relacni tridu {0}." +
            " Relacni tridy je potreba smazat, aby proces aktualizace probehl spravne." +
            "Relacni tridy budou pod dokonceni aktualizace opet vytvoreny." +
            " Zkuste relacni tridu smazat rucne.", dataset.Name));
        }
      }
    }

    /// <summary>
    /// Prida Coded Value Doamin s danym jmenem do workspacu, pouze pokud obsahuje kody a jejich popisy
    /// </summary>
    /// <param name="workspace"></param>
    /// <param name="codedValueDomain"></param>
    public static void AddCodedValueDomain(IWorkspace workspace, GdbCodedValDomain codedValueDomain)
    {
      // If a domain with this name already exists, it is left as it is, codes included, and the
      // codes built here are not used.
      IWorkspaceDomains workspaceDomains = (IWorkspaceDomains)workspace;
      ICodedValueDomain valueDomain = new CodedValueDomainClass();

      foreach (KeyValuePair<int, string> kvpair in codedValueDomain.CodesDescriptions)
      {
        valueDomain.AddCode(kvpair.Key, kvpair.Value);
      }

      IDomain domain = valueDomain as IDomain;

      domain.Name = codedValueDomain.Name.ToString();
      domain.Description = codedValueDomain.Description;
      // Because of the small integer type, CreateField attaches these domains only to ShortInt
      // fields.
      domain.FieldType = esriFieldType.esriFieldTypeSmallInteger;
      domain.SplitPolicy = esriSplitPolicyType.esriSPTDefaultValue;
      domain.MergePolicy = esriMergePolicyType.esriMPTDefaultValue;

      if (workspaceDomains.get_DomainByName(codedValueDomain.Name.ToString()) == null)
      {
        workspaceDomains.AddDomain(domain);
      }
    }

    public static string GetBackupDatasetName(string datasetName, string postfix)
    {
      // Example: "T" and "B" give "T_B".
      return string.Format("{0}_{1}", datasetName, postfix);
    }

    public static string GetArchiveDatasetName(string datasetName)
    {
      return string.Format("{0}_ARCH", datasetName);
    }

    /// <summary>
    /// vrati poslednich n casti nazvu, kde delici je "."
    /// </summary>
    /// <param name="name"></param>
    /// <param name="partsFromEnd"></param>
    /// <returns></returns>
    public static string GetDbShortName(string name, int partsFromEnd)
    {
      // Examples: ("db.owner.T", 1) gives "T" and ("db.owner.T", 2) gives "owner.T". A name
      // without a dot, or a partsFromEnd at least equal to the part count, comes back whole.
      char delim = '.';

      if (name.Contains(delim))
      {
        var stringAry = name.Split(delim);
        name = string.Join(delim.ToString(), stringAry.Skip(stringAry.Length - partsFromEnd).ToArray());
      }

      return name;
    }

    /// <summary>
    /// Returns fieldNameGet from the matching row with the highest ObjectID, or null when no row
    /// matches or the field is absent.
    /// </summary>
    public static object GetLastValue(IDataset dataset, string fieldNameGet, string whereClause)
    {
      object result = null;

      ITable datasetTable = dataset as ITable;

      IQueryFilter queryFilter = new QueryFilterClass() { WhereClause = whereClause };

      ITableSort tableSort = new TableSortClass();
      tableSort.Table = datasetTable;
      tableSort.QueryFilter = queryFilter;
      tableSort.Fields = string.Format("{0}, {1}", datasetTable.OIDFieldName, fieldNameGet);
      // Descending ObjectID order puts the wanted row first, so only one row is read.
      tableSort.set_Ascending(datasetTable.OIDFieldName, false);

      using (ComReleaser comReleaser = new ComReleaser())
      {
        //Setridi data podle Esri.OID od nejvetsiho po nejmensi
        tableSort.Sort(null);
        //Ziska se kurzor pres pole, serazene podle Esri.OID od nejvetsiho po nejmensi
        ICursor searchCursor = tableSort.Rows;
        comReleaser.ManageLifetime(searchCursor);

        IRow row = searchCursor.NextRow();

        if (row != null)
        {
          int sourceFieldNamePos = row.Fields.FindField(fieldNameGet);
          if (sourceFieldNamePos != -1)
          {
            result = row.get_Value(sourceFieldNamePos);
          }
        }
      }

      return result;
    }

    /// <summary>
    /// Zkontroluje zda hodnota v dato poli datasetu existuje.
    /// </summary>
    /// <param name="dataset">datovy feature ci tabulka</param>
    /// <param name="fieldName">nazev kontrolovaneho pole</param>
    /// <param name="fieldValue">kontrolovana hodnota</param>
    /// <returns></returns>
    public static bool CheckIfValueExists(IDataset dataset, string fieldName, string fieldValue)
    {
      ITable datasetTable = dataset as ITable;

      IQueryFilter queryFilter = new QueryFilterClass();

      // Values that parse as long go in unquoted. Others are quoted with inner single quotes
      // doubled, so a'b becomes 'a''b'.
      if (long.TryParse(fieldValue, out long id))
      {
        queryFilter.WhereClause = string.Format("{0} = {1}", GetDbFieldName(dataset, fieldName), fieldValue);
      }
      else
      {
        queryFilter.WhereClause = string.Format("{0} = '{1}'", GetDbFieldName(dataset, fieldName), fieldValue == null ? fieldValue : fieldValue.Replace("'", "''"));
      }

      // SubFields uses fieldName as given, while the where clause uses the stored spelling.
      queryFilter.SubFields = fieldName;

      ICursor cursor = datasetTable.Search(queryFilter, true);

      using (ComReleaser releaser = new ComReleaser())
      {
        releaser.ManageLifetime(cursor);

        if (cursor.NextRow() != null)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }

    public static bool CheckIfDatasetEmpty(IDataset dataset)
    {
      // A null filter selects all rows, but only the first one is fetched.
      var cursor = (dataset as ITable).Search(null, true);

      using (ComReleaser releaser = new ComReleaser())
      {
        releaser.ManageLifetime(cursor);

        if (cursor.NextRow() != null)
        {
          return false;
        }
        else
        {
          return true;
        }
      }
    }

    /// <summary>
    /// Zkopíruje prvky ze zdrojové datové sady do cílové datové sady podle zadaných atributů. 
    /// Chybejici atributy jsou ignorovány ve zdroji i v destinaci. Počet atributů destinace
    /// musí odpovídat nebo musí být větší než zdroj.
    /// </summary>
    /// <param name="sourceDataset">zdrojový prvek</param>
    /// <param name="queryFilter">atributový filtr pro zdrojovou datovou sadu</param>
    /// <param name="targetDataset">datová sada, kam se budou vkládat prvky</param>
    public static void CopyFeatures(IDataset sourceDataset, IQueryFilter queryFilter, IDataset targetDataset)
    {
      // Only tables and feature classes are copied. Other dataset types do nothing.
      if (sourceDataset.Type == esriDatasetType.esriDTTable)
      {
        using (ComReleaser comReleaser = new ComReleaser())
        {
          ITable sourceTable = sourceDataset as ITable;
          ICursor readCursor = sourceTable.Search(queryFilter, true);
          comReleaser.ManageLifetime(readCursor);

          ITable targetTable = targetDataset as ITable;
          ICursor insertCursor = targetTable.Insert(true);
          comReleaser.ManageLifetime(insertCursor);

          // One buffer is reused for every row. The matched fields are the same each time, so each
          // insert overwrites all of them.
          IRowBuffer targetFeatureBuffer = targetTable.CreateRowBuffer();
          comReleaser.ManageLifetime(targetFeatureBuffer);

          // Source fields are keyed by upper-case name, so matching ignores case. Target fields
          // that are not editable or not found in the source are left unset.
          Dictionary<string, int> sourceFields = new Dictionary<string, int>();

          for (int i = 0; i < sourceTable.Fields.FieldCount; i++)
          {
            IField field = sourceTable.Fields.get_Field(i);
            sourceFields.Add(field.Name.ToUpper(), i);
          }

          IRow sourceRow = null;

          while ((sourceRow = readCursor.NextRow()) != null)
          {
            for (int i = 0; i < targetFeatureBuffer.Fields.FieldCount; i++)
            {
              IField targetField = targetFeatureBuffer.Fields.get_Field(i);
              if (targetField.Editable && sourceFields.ContainsKey(targetField.Name.ToUpper()))
              {
                int sourceIndex = sourceFields[targetField.Name.ToUpper()];

                if (sourceIndex > -1)
                {
                  targetFeatureBuffer.set_Value(i, sourceRow.get_Value(sourceIndex));
                }
              }
            }
            insertCursor.InsertRow(targetFeatureBuffer);
          }

          // Flush pushes the buffered inserts before the ComReleaser frees the cursor.
          insertCursor.Flush();
        }
      }
      else if (sourceDataset.Type == esriDatasetType.esriDTFeatureClass)
      {
        using (ComReleaser comReleaser = new ComReleaser())
        {
          IFeatureClass sourceFC = sourceDataset as IFeatureClass;
          IFeatureCursor readCursor = sourceFC.Search(queryFilter, true);
          comReleaser.ManageLifetime(readCursor);

          IFeatureClass targetFC = targetDataset as IFeatureClass;
          IFeatureClassLoad targetFCL = (IFeatureClassLoad)targetFC;
          ISchemaLock targetSL = (ISchemaLock)targetFC;

          try
          {
            _logger.Trace("Nastavuji zamek schematu na Exclusive...");
            // Load-only mode needs the exclusive schema lock. If either step fails, the copy still
            // runs in normal mode.
            targetSL.ChangeSchemaLock(esriSchemaLock.esriExclusiveSchemaLock);
            targetFCL.LoadOnlyMode = true;
          }
          catch (Exception)
          {
            _logger.Warn("Nastaveni Load Only modu se nezdarilo.");
          }
          
          IFeatureCursor insertCursor = targetFC.Insert(true);
          comReleaser.ManageLifetime(insertCursor);
          IFeatureBuffer targetFeatureBuffer = targetFC.CreateFeatureBuffer();
          comReleaser.ManageLifetime(targetFeatureBuffer);

          Dictionary<string, int> sourceFields = new Dictionary<string, int>();

          for (int i = 0; i < sourceFC.Fields.FieldCount; i++)
          {
            IField field = sourceFC.Fields.get_Field(i);
            sourceFields.Add(field.Name.ToUpper(), i);
          }

          IFeature sourceFeature = null;

          while ((sourceFeature = readCursor.NextFeature()) != null)
          {
            for (int i = 0; i < targetFeatureBuffer.Fields.FieldCount; i++)
            {
              IField targetField = targetFeatureBuffer.Fields.get_Field(i);
              if (targetField.Editable && sourceFields.ContainsKey(targetField.Name.ToUpper()))
              {
                int sourceIndex = sourceFields[targetField.Name.ToUpper()];

                if (sourceIndex > -1)
                {
                  targetFeatureBuffer.set_Value(i, sourceFeature.get_Value(sourceIndex));
                }
              }
            }
            insertCursor.InsertFeature(targetFeatureBuffer);
          }

          insertCursor.Flush();
          // Load-only mode is switched off before the lock is returned to shared.
          targetFCL.LoadOnlyMode = false;
          targetSL.ChangeSchemaLock(esriSchemaLock.esriSharedSchemaLock);
        }
      }
    }
  }
}
