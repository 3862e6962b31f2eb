/*
 * Builds one full-text-search address string for each address-point record. The constructor sets
 * the source feature type, the output field and dataset names, and four join groups. Each group is
 * a chain of lookups that starts at the address point and names the fields to pull from the
 * referenced tables. CalcFieldValue then takes the gathered values as a dictionary keyed
 * "Dataset.Field" and composes them into "street or place and number, optional district, postal
 * code and town". The join groups and the keys read in CalcFieldValue must stay in step, because a
 * key that is absent quietly becomes an empty string.
 */
using System;
using System.Collections.Generic;

using RALRARIX.DotNet2Esri.Interfaces;
using RALRARIX.DotNet2Esri.FtsFields;
using RALRARIX.VFR.Xml2DotNet.VfrFeatures;

namespace RALRARIX.Vfr2Esri.FtsFields
{
  public class FtsFieldAddressDef: IFtsFieldCalcDef
  {
      /// <summary>
      /// Vfr2EsriManager.GetFtsCalcDefs compares this type against the feature types imported in
      /// the run, so this definition is used after an import only if address points were imported.
      /// </summary>
      public Type FtsFeatureType { get; set; }
      public string FtsFieldName { get; set; }
      public string FtsDatasetName { get; set; }
      /// <summary>
      /// Each inner list is a chain: the lookup type of each step is the join type of the step
      /// before it. The groups are separate paths out of the same source record.
      /// </summary>
      public List<List<FtsTablesJoinDef>> JoinGroups { get; set; }

      public FtsFieldAddressDef()
      {
          // Zdrojova třída adresních míst následovaná odkazovanými třídami ulic, stav objektů, castobce, obce, momc, mop
          FtsFeatureType = typeof(AdresniMistoFeature);
          FtsFieldName = "Adresa";
          FtsDatasetName = "AdresniMisto";
          JoinGroups = new List<List<FtsTablesJoinDef>>();
          // Direct hop from address point to street, which supplies Ulice.Nazev. The address
          // point's own house-number and postal-code columns are listed as lookup fields here.
          JoinGroups.Add(new List<FtsTablesJoinDef>() { new FtsTablesJoinDef(typeof(AdresniMistoFeature),    // lookup table
                                                                             typeof(UliceFeature),          // join tytpe
                                                                             new List<string>() { "CisloDomovni", "CisloOrientacni", "CisloOrientacniPismeno", "Psc" }, // lookup fields
                                                                             new List<string>() { nameof(UliceFeature.Nazev)}     // join fields
                                                                           )
          });
          // Path address point → building → part of municipality → municipality. It supplies the
          // building type code, CastObce.Nazev and Obec.Nazev, which CalcFieldValue compares to
          // choose the wording.
          JoinGroups.Add(new List<FtsTablesJoinDef>() {
                                                                            new FtsTablesJoinDef(typeof(AdresniMistoFeature),   // lookup table
                                                                             typeof(StavebniObjektFeature),          // join tytpe
                                                                             null,
                                                                             new List<string>() { nameof(StavebniObjektFeature.TypStavebnihoObjektuKod) }    // join fields
                                                                           ),
                                                                            new FtsTablesJoinDef(typeof(StavebniObjektFeature),   // lookup table
                                                                             typeof(CastObceFeature),          // join tytpe
                                                                             null,
                                                                             new List<string>() { nameof(CastObceFeature.Nazev) }    // join fields
                                                                           ),
                                                                           new FtsTablesJoinDef(typeof(CastObceFeature),    // lookup table
                                                                             typeof(ObecFeature),          // join tytpe
                                                                             null,
                                                                             new List<string>() { nameof(ObecFeature.Nazev)}     // join fields
                                                                           )
          });
          // Address point → building → Momc → Mop. The first two steps pull no fields and serve
          // only as hops to reach the Mop name.
          JoinGroups.Add(new List<FtsTablesJoinDef>() {
                                                                           new FtsTablesJoinDef(typeof(AdresniMistoFeature),   // lookup table
                                                                             typeof(StavebniObjektFeature),          // join tytpe
                                                                             null,
                                                                             null    // join fields
                                                                           ),
                                                                            new FtsTablesJoinDef(typeof(StavebniObjektFeature),   // lookup table
                                                                             typeof(MomcFeature),          // join tytpe
                                                                             null,
                                                                             null    // join fields
                                                                           ),
                                                                           new FtsTablesJoinDef(typeof(MomcFeature),    // lookup table
                                                                             typeof(MopFeature),          // join tytpe
                                                                             null,
                                                                             new List<string>() { nameof(MopFeature.Nazev)}     // join fields
                                                                           )
          });
            // Address point → building → parcel → cadastral territory. It supplies
            // KatastralniUzemi.Nazev, which is used only as the second part when a MOP name
            // exists.
            JoinGroups.Add(new List<FtsTablesJoinDef>() {
                                                                           new FtsTablesJoinDef(typeof(AdresniMistoFeature),   // lookup table
                                                                             typeof(StavebniObjektFeature),          // join tytpe
                                                                             null,
                                                                             null    // join fields
                                                                           ),
                                                                            new FtsTablesJoinDef(typeof(StavebniObjektFeature),   // lookup table
                                                                             typeof(ParcelaFeature),          // join tytpe
                                                                             null,
                                                                             null    // join fields
                                                                           ),
                                                                           new FtsTablesJoinDef(typeof(ParcelaFeature),    // lookup table
                                                                             typeof(KatastralniUzemiFeature),          // join tytpe
                                                                             null,
                                                                             new List<string>() { nameof(KatastralniUzemiFeature.Nazev)}     // join fields
                                                                           )
          });
      }

      /// <summary>
      /// Reads each needed value by its "Dataset.Field" key, defaulting to an empty string. It then
      /// builds three parts and joins them with ", ", leaving out the middle part when it is blank.
      /// </summary>
      public string CalcFieldValue(Dictionary<string, string> fieldValues)
      {
          // Dopočet polí z odkazovaných tabulek

          // Název ulice
          string streetName = string.Empty;
          // nameof gives only the member name, so the key is "Ulice.Nazev". The dataset prefix is
          // written out by hand and must match the name the value dictionary uses.
          string streetNameKey = string.Format("{0}.{1}", "Ulice", nameof(UliceFeature.Nazev));
          if (fieldValues.ContainsKey(streetNameKey))
          {
              streetName = (Convert.IsDBNull(fieldValues[streetNameKey])) ? "" : fieldValues[streetNameKey];
          }

          // Číslo popisné v AM
          string csDomAM = string.Empty;
          string csDomKey = string.Format("{0}.{1}", "AdresniMisto", nameof(AdresniMistoFeature.CisloDomovni));
          if (fieldValues.ContainsKey(csDomKey))
          {
              csDomAM = (Convert.IsDBNull(fieldValues[csDomKey])) ? "" : fieldValues[csDomKey];
          }

          // Číslo orientační v témž AM
          string csOrAM = string.Empty;
          string csOrKey = string.Format("{0}.{1}", "AdresniMisto", nameof(AdresniMistoFeature.CisloOrientacni));
          if (fieldValues.ContainsKey(csOrKey))
          {
              csOrAM = (Convert.IsDBNull(fieldValues[csOrKey])) ? "" : fieldValues[csOrKey];
          }

          // Číslo orientační v témž AM - pozicní znak
          string csOrPAM = string.Empty;
          string csOrPKey = string.Format("{0}.{1}", "AdresniMisto", nameof(AdresniMistoFeature.CisloOrientacniPismeno));
          if (fieldValues.ContainsKey(csOrPKey))
          {
              csOrPAM = (Convert.IsDBNull(fieldValues[csOrPKey])) ? "" : fieldValues[csOrPKey];
          }

          // PSČ
          string psc = string.Empty;
          string pscKey = string.Format("{0}.{1}", "AdresniMisto", nameof(AdresniMistoFeature.Psc));
          if (fieldValues.ContainsKey(pscKey))
          {
              psc = (Convert.IsDBNull(fieldValues[pscKey])) ? "" : fieldValues[pscKey];
          }

          // Typ stav objektu (1 - stavba, 2 cislo evidenční)
          string typStavObj = string.Empty;
          // The prefix is "StavebniObjektDefinicniBod", not the feature class name. The value
          // dictionary must carry the type code under that dataset name, or typStavObj stays empty
          // and neither "č.ev." nor "č.p." is added.
          string typStavObjKey = string.Format("{0}.{1}", "StavebniObjektDefinicniBod", nameof(StavebniObjektFeature.TypStavebnihoObjektuKod));
          if (fieldValues.ContainsKey(typStavObjKey))
          {
              typStavObj = (Convert.IsDBNull(fieldValues[typStavObjKey])) ? "" : fieldValues[typStavObjKey];
          }

          // Název castObce
          string castObceName = string.Empty;
          string castObceKey = string.Format("{0}.{1}", "CastObce", nameof(CastObceFeature.Nazev));
          if (fieldValues.ContainsKey(castObceKey))
          {
              castObceName = (Convert.IsDBNull(fieldValues[castObceKey])) ? "" : fieldValues[castObceKey];
          }

          // Název katastrálního územi (new, response to request in mail from 07.05.2018)
          string katUzName = string.Empty;
          string katUzNameKey = string.Format("{0}.{1}", "KatastralniUzemi", nameof(KatastralniUzemiFeature.Nazev));
          if (fieldValues.ContainsKey(katUzNameKey))
          {
              katUzName = (Convert.IsDBNull(fieldValues[katUzNameKey])) ? "" : fieldValues[katUzNameKey];
          }

          // Název obce
          string obceName = string.Empty;  
          string obceNameKey = string.Format("{0}.{1}", "Obec", nameof(ObecFeature.Nazev));
          if (fieldValues.ContainsKey(obceNameKey))
          {
              obceName = (Convert.IsDBNull(fieldValues[obceNameKey])) ? "" : fieldValues[obceNameKey];
          }

          // Název MOP (zjištěno jednáním 04.05.2018 - za normálních okolností je prázdný)
          string mopName = string.Empty;
          // The MOP name is looked up under "MopDefinicniBod". An empty result sends the second
          // part to the part-of-municipality name and the third part to the municipality name.
          string mopKey = string.Format("{0}.{1}", "MopDefinicniBod", nameof(MopFeature.Nazev));
          if (fieldValues.ContainsKey(mopKey))
          {
              mopName = (Convert.IsDBNull(fieldValues[mopKey])) ? "" : fieldValues[mopKey];
          }
    
            string fts1 = "";    // první sférický
            string fts2 = "";    // druhý sférický - pokud existuje
            string fts3 = "";    // Druhá odlišná návěst (pomocný)
            string addressNumber = "";                  // 2. Zjištění, která adresa se bude zobrazovat (doh. pomocných pro účely prokládání Adresy)
                                
                                
            // A letter is appended only together with an orientation number. For example, 12, 5,
            // "a" gives "12/5a"; 12, "", "a" gives "12", because the letter alone is dropped.
            if (!string.IsNullOrEmpty(csOrAM) && !string.IsNullOrEmpty(csOrPAM))
            {
                addressNumber = csDomAM + "/" + csOrAM + csOrPAM;
            }
            else if (!string.IsNullOrEmpty(csOrAM))
            {
                addressNumber = csDomAM + "/" + csOrAM;
            }
            else
            {
                addressNumber = csDomAM;
            }

            // Type code "2" adds its prefix before the first part is chosen, so it appears in
            // every variant of the first part, e.g. "č.ev. 12".
            if (typStavObj == "2")
            {
                addressNumber = "č.ev. " + addressNumber;
            }

            // Street name comes first if present. Otherwise the part-of-municipality name is used
            // if it differs from the municipality name. Otherwise the number stands alone, with
            // "č.p. " added for type "1". For example, no street, both names "Lhota", type 1,
            // number 12 gives "č.p. 12". Two empty names also count as equal and reach this last
            // branch.
            if (!string.IsNullOrEmpty(streetName))
            {
                fts1 = streetName + " " + addressNumber;
            }
            else if (castObceName != obceName)
            {
                fts1 = castObceName + " " + addressNumber;
            }
            else
            {
                if (typStavObj == "1")
                {
                    addressNumber = "č.p. " + addressNumber;
                }
                fts1 = addressNumber;
            }

            // There is a second part only when a street exists and the part-of-municipality name
            // differs from the municipality name. The cadastral territory name is used instead of
            // the part name when a MOP name is present.
            if (!string.IsNullOrEmpty(streetName) && obceName != castObceName)
            {
                // Změny z požadavku na URIAN
                if (!string.IsNullOrEmpty(mopName))
                {
                    fts2 = katUzName;
                }
                else
                {
                    fts2 = castObceName;
                }
            }
            else
            {
                fts2 = "";
            }

            // The postal code is always first here, so an empty code leaves a leading space, e.g.
            // " Brno". With no MOP or municipality name, the code stands alone.
            if (!string.IsNullOrEmpty(mopName))
            {
                fts3 = psc + " " + mopName;
            }
            else if (!string.IsNullOrEmpty(obceName))
            {
                fts3 = psc + " " + obceName;
            }
            else
            {
                fts3 = psc;
            }

            // Trim drops a second part made only of whitespace. For example, "Hlavní 12", "",
            // "11000 Praha" gives "Hlavní 12, 11000 Praha"; a non-blank second part gives three
            // comma-separated parts.
            if (!string.IsNullOrEmpty(fts2.Trim()))
            {
                return $"{fts1}, {fts2}, {fts3}";
            }
            else
            {
                return $"{fts1}, {fts3}";
            }
        }
    }
}
