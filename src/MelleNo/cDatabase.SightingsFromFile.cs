/*
 * Builds cSighting objects from tabular data, one per sighting ID, each holding one cRhinoSighting
 * per row. sightingsfromtext reads a file through tabToDataTable, sorts by SightingID and groups
 * runs of equal IDs, taking the sighting fields from the first row of each run.
 * sightingsfromDataTable groups rows by ID with GroupBy and lets later rows fill in or overwrite
 * the sighting fields. Both map age class, sex and condition score the same way, storing an empty
 * string or "Unknown" for values outside the accepted set.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Serialization;

namespace MelleNo
{
    public partial class cDatabase
    {
        /// <summary>
        /// Returns whatever was built before any exception: an error reading the file or a missing
        /// column leaves the loop through the outer catch, so the list may be partial or empty.
        /// </summary>
        public List<cSighting> sightingsfromtext(string location)
        {
            IFormatProvider culture = new System.Globalization.CultureInfo("en-GB", true);
            List<cSighting> sightings = new List<cSighting>();
            int sightid = 0;
            try
            {
                DataTable unsorted = tabToDataTable(location); ;
                DataView dt = unsorted.DefaultView;
                // Sorting puts rows with the same SightingID next to each other, which the loop
                // needs, since it starts a new sighting whenever the ID differs from the previous
                // valid row's.
                dt.Sort = "[SightingID] ASC";
                DataTable sorted = dt.ToTable();
                for (int s = 0; s < sorted.Rows.Count; s++)
                {
                    bool go = true;
                    // Rows whose SightingID does not convert to an int, such as a blank one, are
                    // skipped entirely.
                    try { int x = Convert.ToInt32(sorted.Rows[s]["SightingID"].ToString()); go = true; } catch (Exception e) { go = false; }
                    if (go)
                    {
                        // The s == 0 test makes the first row start a sighting even when its ID
                        // equals sightid's initial 0.
                        if (Convert.ToInt32(sorted.Rows[s]["SightingID"].ToString()) != sightid || s == 0)
                        {
                            cSighting newsight = new cSighting();
                            // Each failed parse leaves the field at its default; the date must be
                            // exactly yyyy-MM-dd, e.g. 2021-03-07, while DDE and DDS are read with
                            // the current culture's number format.
                            try { newsight.date = DateTime.ParseExact(sorted.Rows[s]["Date"].ToString(), "yyyy-MM-dd", culture); } catch (Exception e) { }
                            try { newsight.dde = Convert.ToDouble(sorted.Rows[s]["DDE"].ToString()); } catch (Exception e) { }
                            try { newsight.dds = Convert.ToDouble(sorted.Rows[s]["DDS"].ToString()); } catch (Exception e) { }
                            newsight.location = sorted.Rows[s]["LocationName"].ToString();
                            newsight.source = sorted.Rows[s]["Source"].ToString();
                            newsight.comment = sorted.Rows[s]["Comment"].ToString();
                            cRhinoSighting rhinosight = new cRhinoSighting();
                            rhinosight.importid = sorted.Rows[s]["RhinoName"].ToString();

                            // Only age classes A to F, in either case, are kept; anything else
                            // becomes empty.
                            string ageclass = sorted.Rows[s]["Age"].ToString().ToUpper();
                            if (ageclass == "F" || ageclass == "E" || ageclass == "D" || ageclass == "C" || ageclass == "B" || ageclass == "A")
                            { rhinosight.age = ageclass; }
                            else { rhinosight.age = ""; }
                            string gender = sorted.Rows[s]["Sex"].ToString().ToUpper();
                            // A matched word is stored with only its first letter upper case, e.g.
                            // "male" becomes "MALE" and then "Male"; any other value, blank
                            // included, is stored as "Unknown".
                            if (gender == "FEMALE" || gender == "MALE" | gender == "UNKNOWN")
                            { rhinosight.sex = gender[0].ToString().ToUpper() + gender.ToLower().Substring(1); }
                            else { rhinosight.sex = "Unknown"; }
                            try
                            {
                                string score = sorted.Rows[s]["ConditionScore"].ToString().ToUpper();
                                // Scores must equal one of these strings, 1 to 5 in half steps, so
                                // "4.0" or " 4" gives an empty score.
                                if (score == "5" || score == "4.5" || score == "4" || score == "3.5" || score == "3" || score == "2.5" || score == "2" || score == "1.5" || score == "1")
                                { rhinosight.conditionscore = score; }
                                else { rhinosight.conditionscore = ""; }
                            }
                            catch (Exception e) { rhinosight.conditionscore = ""; }
                            sightid = Convert.ToInt32(sorted.Rows[s]["SightingID"].ToString());
                            newsight.addrhino(rhinosight);
                            // groupsize rises by one for each rhino added, here and in the branch
                            // below.
                            newsight.groupsize++;
                            sightings.Add(newsight);

                        }
                        else
                        {
                            // Later rows of a run only add a rhino to the last sighting; their
                            // date, position and text columns are not read.
                            cRhinoSighting rhinosight = new cRhinoSighting();
                            rhinosight.importid = sorted.Rows[s]["RhinoName"].ToString();
                            string ageclass = sorted.Rows[s]["Age"].ToString().ToUpper();
                            if (ageclass == "F" || ageclass == "E" || ageclass == "D" || ageclass == "C" || ageclass == "B" || ageclass == "A")
                            { rhinosight.age = ageclass; }
                            else { rhinosight.age = ""; }
                            string gender = sorted.Rows[s]["Sex"].ToString().ToUpper();
                            if (gender == "FEMALE" || gender == "MALE" | gender == "UNKNOWN")
                            { rhinosight.sex = gender[0].ToString().ToUpper() + gender.ToLower().Substring(1); }
                            else { rhinosight.sex = "Unknown"; }
                            try
                            { string score = sorted.Rows[s]["ConditionScore"].ToString().ToUpper(); if (score == "5" || score == "4.5" || score == "4" || score == "3.5" || score == "3" || score == "2.5" || score == "2" || score == "1.5" || score == "1") { rhinosight.conditionscore = score; } else { rhinosight.conditionscore = ""; } }
                            catch (Exception e) { rhinosight.conditionscore = ""; }
                            sightings[sightings.Count - 1].addrhino(rhinosight);
                            sightings[sightings.Count - 1].groupsize++;

                        }
                    }
                }
            }
            catch (Exception e) { }
            return sightings;
        }

        public List<cSighting> sightingsfromDataTable(DataTable unsorted)
        {
            List<cSighting> sightings = new List<cSighting>();

            // SightingID must be a string column for Field<string>. GroupBy keeps groups in the
            // order each ID first appears and collects rows with the same ID wherever they stand,
            // so no sorting is needed.
            var grouped = unsorted.AsEnumerable().GroupBy(row => row.Field<string>("SightingID"));

            foreach (var group in grouped)
            {
                cSighting newsight = new cSighting();
                string[] inputFormats = { "yyyy-MM-dd", "dd/MM/yyyy" };

                // Process each row within the group
                foreach (DataRow row in group)
                {

                    try
                    {
                        // TryParseExact does not throw. The date is taken from the last row in
                        // the group whose date parses; a blank or invalid one leaves it in place.
                        if (System.DateTime.TryParseExact(row["SightingDate"].ToString(), inputFormats,
                            System.Globalization.CultureInfo.InvariantCulture,
                            System.Globalization.DateTimeStyles.None, out DateTime dateTimeValue))
                            newsight.date = dateTimeValue;
                    } catch (Exception e) { }
                    // Position and text fields are read from every row: a later row with a value
                    // replaces an earlier one, while a failed parse or empty text keeps the
                    // previous value, and a missing column is ignored.
                    try { newsight.dde = Convert.ToDouble(row["Longitude"].ToString()); } catch (Exception e) { }
                    try { newsight.dds = Convert.ToDouble(row["Latitude"].ToString()); } catch (Exception e) { }
                    try { if (row["LocationName"].ToString() != "") { newsight.location = row["LocationName"].ToString(); } } catch (Exception e) { }
                    try { if (row["Source"].ToString() != "") {  newsight.source = row["Source"].ToString();} } catch (Exception e) { }
                    try { if (row["Comment"].ToString() != "") {  newsight.comment = row["Comment"].ToString(); } } catch (Exception e) { }
                    cRhinoSighting rhinosight = new cRhinoSighting();
                    
                    // RhinoName, Age and Sex are read outside any try, so a missing column among
                    // them ends the method with an exception instead of a partial list.
                    rhinosight.importid = row["RhinoName"].ToString();
                    string ageclass = row["Age"].ToString().ToUpper();
                    if (ageclass == "F" || ageclass == "E" || ageclass == "D" || ageclass == "C" || ageclass == "B" || ageclass == "A")
                    { rhinosight.age = ageclass; }
                    else { rhinosight.age = ""; }
                    string gender = row["Sex"].ToString().ToUpper();
                    // Single-letter codes are accepted here as well, and stored as the full word:
                    // "f" becomes "Female".
                    if (gender == "FEMALE" || gender == "MALE" | gender == "UNKNOWN"
                        | gender == "F" || gender == "M" | gender == "U")
                    { gender = gender == "F" ? "FEMALE" : gender == "M" ? "MALE" : gender == "U" ? "UNKNOWN" : gender; rhinosight.sex = gender[0].ToString().ToUpper() + gender.ToLower().Substring(1); }
                    else { rhinosight.sex = "Unknown"; }
                    // Condition scores follow the same exact-string rule as in sightingsfromtext.
                    try
                    { string score = row["ConditionScore"].ToString().ToUpper(); if (score == "5" || score == "4.5" || score == "4" || score == "3.5" || score == "3" || score == "2.5" || score == "2" || score == "1.5" || score == "1") { rhinosight.conditionscore = score; } else { rhinosight.conditionscore = ""; } }
                    catch (Exception e) { rhinosight.conditionscore = ""; }
                    newsight.addrhino(rhinosight);
                    newsight.groupsize++;
                }
                // Each group yields one sighting, so the result has one entry per distinct
                // SightingID.
                sightings.Add(newsight);
            }
            return sightings;
        }

        
    }
}
