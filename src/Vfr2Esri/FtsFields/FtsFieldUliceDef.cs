/*
 * Builds a full-text-search value for each street as "street name, municipality name". The
 * constructor sets one join from the street to its municipality, and CalcFieldValue reads both
 * names from a dictionary keyed "Dataset.Field", treating a missing key as an empty string.
 */
using System;
using System.Collections.Generic;

using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.FtsFields;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;

namespace RALRARIX.Vfr2Esri.FtsFields
{
  public class FtsFieldUliceDef: IFtsFieldCalcDef
  {
      public Type FtsFeatureType { get; set; }
      public string FtsFieldName { get; set; }
      public string FtsDatasetName { get; set; }
      public List<List<FtsTablesJoinDef>> JoinGroups { get; set; }

      public FtsFieldUliceDef()
      {
          // Zdrojova třída ulic následovaná odkazovanou třídou Obec.
          FtsFeatureType = typeof(UliceFeature);
          FtsFieldName = "Ulice";
          FtsDatasetName = "Ulice";
          JoinGroups = new List<List<FtsTablesJoinDef>>();
          // This is one step from street to municipality, pulling Obec.Nazev. The lookup list also
          // names Nazev.
          JoinGroups.Add(new List<FtsTablesJoinDef>() { new FtsTablesJoinDef(typeof(UliceFeature),   // lookup table
                                                                             typeof(ObecFeature),          // join tytpe
                                                                             new List<string>() { nameof(ObecFeature.Nazev)}, // lookup fields
                                                                             new List<string>() { nameof(ObecFeature.Nazev)}     // join fields
                                                                           )
          });
      }

      public string CalcFieldValue(Dictionary<string, string> fieldValues)
      {
          // Dopočet polí z odkazovaných tabulek

          // Názevulice
          string streetName = string.Empty;
          string streetNameKey = string.Format("{0}.{1}", "Ulice", nameof(UliceFeature.Nazev));
          if (fieldValues.ContainsKey(streetNameKey))
          {
              streetName = (Convert.IsDBNull(fieldValues[streetNameKey])) ? "" : fieldValues[streetNameKey];
          }

          // Název Obce
          string obceName = string.Empty;
          string obceNameKey = string.Format("{0}.{1}", "Obec", nameof(ObecFeature.Nazev));
          if (fieldValues.ContainsKey(obceNameKey))
          {
              obceName = (Convert.IsDBNull(fieldValues[obceNameKey])) ? "" : fieldValues[obceNameKey];
          }
          // The comma separator is always written, so a missing street gives ", Brno" and a
          // missing municipality gives "Hlavní, ".
          return $"{streetName}, {obceName}";
      }
  }
}
