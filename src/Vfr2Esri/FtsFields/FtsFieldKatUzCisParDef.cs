/*
 * Builds a full-text-search value for each parcel by following one join from the parcel to its
 * cadastral territory and writing "territory name, space, parcel number". CalcFieldValue reads
 * both values from a dictionary keyed "Dataset.Field", and a missing key becomes an empty string.
 */
using System;
using System.Collections.Generic;
using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.FtsFields;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;


namespace RALRARIX.Vfr2Esri.FtsFields
{
  public class FtsFieldKatUzCisParDef: IFtsFieldCalcDef
  {
      public Type FtsFeatureType { get; set; }
      public string FtsFieldName { get; set; }
      public string FtsDatasetName { get; set; }
      public List<List<FtsTablesJoinDef>> JoinGroups { get; set; }

      public FtsFieldKatUzCisParDef()
      {
          // Zdrojova třída parcel následovaná odkazovaným nadřazeným katastrálním územím.
          FtsFeatureType = typeof(ParcelaFeature);
          FtsFieldName = "KatastralniUzemiCisloParcely";
          FtsDatasetName = "ParcelaDefinicniBod";
          JoinGroups = new List<List<FtsTablesJoinDef>>();
          // This is a single one-step group. The parcel's own number is carried as a lookup field,
          // and the territory name is pulled.
          JoinGroups.Add(new List<FtsTablesJoinDef>() { new FtsTablesJoinDef(typeof(ParcelaFeature),       // lookup table
                                                                             typeof(KatastralniUzemiFeature),     // join tytpe
                                                                             new List<string>() { "CisloParcely" }, // lookup fields
                                                                             new List<string>() { nameof(KatastralniUzemiFeature.Nazev) }     // join fields
)
          });
      }

      public string CalcFieldValue(Dictionary<string, string> fieldValues)
      {
          // Dopočet polí z odkazovaných tabulek
          string katUzName = string.Empty;
          string katUzNameKey = string.Format("{0}.{1}", "KatastralniUzemi", nameof(KatastralniUzemiFeature.Nazev));
          if (fieldValues.ContainsKey(katUzNameKey))
          {
              katUzName = (Convert.IsDBNull(fieldValues[katUzNameKey])) ? "" : fieldValues[katUzNameKey];
          }

          string parCisName = string.Empty;
          // The parcel number is read under the same dataset name set in FtsDatasetName, with its
          // field name written out by hand.
          string parCisNameKey = string.Format("{0}.{1}", "ParcelaDefinicniBod", "CisloParcely");
          if (fieldValues.ContainsKey(parCisNameKey))
          {
              parCisName = (Convert.IsDBNull(fieldValues[parCisNameKey])) ? "" : fieldValues[parCisNameKey];
          }

          // A single space joins the two values. A missing value leaves a stray space, e.g. "Brno
          // " or " 123".
          return $"{katUzName} {parCisName}";
      }
  }
}
