/*
 * Imports rhino genetic marker readings from an Excel sheet into a local SQLite database, and
 * holds application settings and map point data. cGeneticData opens or creates the database when
 * it is constructed. getData lets the user pick a workbook and loads it into a DataTable.
 * checkMarkers registers new marker names from its column headers, checkSamples deletes samples
 * that are already stored, and importSamples then writes each sample with its allele pairs.
 * Calling checkSamples before importSamples is what lets a re-import replace earlier readings
 * rather than add them twice. GlobalVars loads and saves AppSettings as JSON.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
    /// <summary>
    /// Pairs a marker name with the index of its first allele column in the imported sheet;
    /// importSamples reads that index and the next one.
    /// </summary>
    public class cMarker
    {
        public int ID { get; set; }
        public string Name { get; set; }
        
        public cMarker(int id, string name)
        {
            ID = id;
            Name = name;
        }
    }

    public class cGeneticData
    {
        /// <summary>
        /// Lookup of known rhinos; importSamples expects a string column RhinoName and an int
        /// column RhinoID.
        /// </summary>
        DataTable rhinos;
        SQLiteConnection connection;

        public cGeneticData(DataTable rhinos)
        {
            // The database folder sits under the current working directory, not beside the
            // executable, so the file used depends on where the program is started;
            // CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(Directory.GetCurrentDirectory() + "\\rhinogenetics");
            connection = new SQLiteConnection("Data Source=" + Directory.GetCurrentDirectory() + "\\rhinogenetics\\genetics.db; Version = 3; New = True; Compress = True; ");
            connection.Open();
            // Tables are created only when missing, so existing data survives each construction.
            new SQLiteCommand("CREATE TABLE IF NOT EXISTS tblSample (SampleID TEXT, RhinoID INT); CREATE TABLE IF NOT EXISTS tblMarker (MarkerID TEXT, Position INT); "
                + "CREATE TABLE IF NOT EXISTS tblMarkerReading (SampleID TEXT, MarkerID TEXT, Allele1 INT, Allele2 INT)", connection).ExecuteNonQuery();
            this.rhinos = rhinos;
        }

        public void close()
        {
            connection.Close();
        }

        public DataTable rhinoIDs()
        {
            return rhinos;
        }

        public DataTable getData()
        {
            // If the dialog is cancelled or the file is missing, callers get this empty table
            // rather than null; load errors are shown in a message box, not thrown.
            DataTable table = new DataTable();
            OpenFileDialog openFileDialog = new OpenFileDialog
            {
                Filter = "Excel Files (*.xlsx)|*.xlsx",
                Title = "Select an Excel File"
            };

            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                string filePath = openFileDialog.FileName;
                if (File.Exists(filePath))
                {
                    try
                    {
                        using (var dr = Sylvan.Data.Excel.ExcelDataReader.Create(filePath))
                        {
                            // Column names come from the reader and later serve as marker names
                            // and as the SampleID and RhinoName keys.
                            table = new DataTable(dr.WorksheetName);
                            table.Load(dr);
                        }
                    }
                    catch (IOException ex)
                    {
                        MessageBox.Show("The file is currently in use or cannot be accessed.\n" + ex.Message);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error loading Excel file:\n" + ex.Message);
                    }
                }
                else
                {
                    MessageBox.Show("File does not exist.");
                }
            }

            return table;
        }

        public List<cMarker> checkMarkers(DataTable geneticData)
        {
            // Existing markers are read once before the loop, so each check sees the database as
            // it was before this call.
            DataTable existingMarkers = queryTable("Select MarkerID from tblMarker");

            List<cMarker> markers = new List<cMarker>();

            // Columns 0 and 1 are skipped; from index 2 every even column starts a marker whose
            // second allele is the next column. For example, with six columns, indexes 2 and 4
            // become markers, while 3 and 5 are read only later, as second alleles.
            for (int i = 2; i < geneticData.Columns.Count; i++)
            {
                var v = geneticData.Columns[i].ColumnName;

                if (i % 2 == 0)
                { 
                    markers.Add(new cMarker(i, v));

                    checkMarker(v, existingMarkers);
                }
            }
            return markers;
        }

        public void checkSamples(DataTable geneticData)
        {
            // Every sample in the sheet that is already stored is deleted here, clearing the way
            // for importSamples to insert it again.
            DataTable existingSamples = queryTable("Select SampleID from tblSample");

            foreach (var row in geneticData.Rows.Cast<DataRow>())
            {
                checkSample(row["SampleID"].ToString(), existingSamples);
            }
        }

        public DataTable queryTable(string queryString)
        {
            SQLiteDataAdapter SDA = new SQLiteDataAdapter(queryString, connection);
            DataTable dt = new DataTable();
            SDA.Fill(dt);
            return dt;
        }

        private void checkMarker(string markerName, DataTable existingMarker)
        {
            // Matching is exact string equality, so names that differ only in case or spacing
            // count as new.
            bool markerExists = existingMarker.AsEnumerable().Any(r => r.Field<string>("MarkerID") == markerName);

            if (!markerExists)
            {
                SQLiteCommand cmd = new SQLiteCommand(
                    "INSERT INTO tblMarker (MarkerID, Position) VALUES (@MarkerID, @Position)",connection
                );
                cmd.Parameters.AddWithValue("@MarkerID", markerName);
                cmd.Parameters.AddWithValue("@Position", 1);

                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch (Exception ex)
                {
                    throw new Exception(ex.Message);
                }
            }
        }

        public void checkSample(string sampleName, DataTable existingSamples)
        {
            // Samples that are not yet stored are left alone; nothing is inserted here.
            bool exist = existingSamples.AsEnumerable().Any(r => r.Field<string>("SampleID") == sampleName);

            if (exist)
            {
                deleteSample(sampleName);
            }
        }

        public void importSamples(DataTable geneticSamples, List<cMarker> markers)
        {
            foreach (DataRow row in geneticSamples.Rows)
            {

                // Rows whose RhinoName has no match in the rhinos table are skipped without
                // notice, so neither the sample nor its readings are written.
                var foundRow = rhinos.AsEnumerable().FirstOrDefault(r => r.Field<string>("RhinoName") == row["RhinoName"].ToString());

                if (foundRow != null)
                {
                    int rhinoID = foundRow.Field<int>("RhinoID");

                    SQLiteCommand cmd = new SQLiteCommand(
                        "INSERT INTO tblSample (SampleID, RhinoID) VALUES (@SampleID, @RhinoID)", connection);

                    cmd.Parameters.AddWithValue("@SampleID", row["SampleID"].ToString());
                    cmd.Parameters.AddWithValue("@RhinoID", rhinoID);
                    cmd.ExecuteNonQuery();

                    foreach (var item in markers)
                    {
                        // Values are trimmed and parsed as integers, and an empty or non-numeric
                        // cell becomes NULL. For example, " 152 " is stored as 152, while a blank
                        // cell is stored as NULL.
                        string val1Str = row[item.ID]?.ToString()?.Trim();
                        string val2Str = row[item.ID + 1]?.ToString()?.Trim();

                        object dal1 = int.TryParse(val1Str, out int val1) ? (object)val1 : DBNull.Value;
                        object dal2 = int.TryParse(val2Str, out int val2) ? (object)val2 : DBNull.Value;

                        // One reading row is written per marker per sample, holding both alleles.
                        cmd = new SQLiteCommand(
                            "INSERT INTO tblMarkerReading (SampleID, MarkerID,Allele1, Allele2) VALUES (@SampleID, @MarkerID, @Allele1,@Allele2)", connection);

                        cmd.Parameters.AddWithValue("@SampleID", row["SampleID"].ToString());
                        cmd.Parameters.AddWithValue("@MarkerID", item.Name);
                        cmd.Parameters.AddWithValue("@Allele1", dal1);
                        cmd.Parameters.AddWithValue("@Allele2", dal2);
                        cmd.ExecuteNonQuery();
                    }
                }

            }
        }

        /// <summary>
        /// Removes the sample row and all of its marker readings; an unknown name deletes nothing.
        /// </summary>
        public void deleteSample(string sampleName)
        {
            SQLiteCommand cmd = new SQLiteCommand(
            "Delete from tblSample WHERE SampleID = @SampleID", connection);
            cmd.Parameters.AddWithValue("@SampleID", sampleName);
            cmd.ExecuteNonQuery();

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }

            cmd = new SQLiteCommand(
            "Delete from tblMarkerReading WHERE SampleID = @SampleID", connection);
            cmd.Parameters.AddWithValue("@SampleID", sampleName);
            cmd.ExecuteNonQuery();

            try
            {
                cmd.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                throw new Exception(ex.Message);
            }
        }
    }

    public class AppSettings
    {
        public short reserve { get; set; }
        public string map { get; set; }
        public double mapLat { get; set; }
        public double mapLon { get; set; }
        public bool brepsite { get; set; }   
        public string reservename { get; set; }
        public string databaselocation { get; set; }
        public bool validshapefile { get; set; }
        public string shapefileloc { get; set; }
        public string dateformat { get; set; }
        public string rhinotype { get; set; }
        public bool loggedin { get; set; }
        public string erurl { get; set; }
        public string ertoken { get; set; }
        public bool importagesex { get; set; }
        public string reporttitle { get; set; }
        public bool overwritegreenorange { get; set; }
        public int green { get; set; }

        public int orange { get; set; }

        public string defaultspecies { get; set; }
    }
    public static class GlobalVars
    {
        /// <summary>
        /// Null until Load runs, so Load must be called before any setting is read.
        /// </summary>
        public static AppSettings Current { get; private set; }

        public static void Load()
        {
            if (File.Exists("appsettings.json"))
            {
                var json = File.ReadAllText("appsettings.json");
                Current = Newtonsoft.Json.JsonConvert.DeserializeObject<AppSettings>(json);
                // The stored databaselocation is always overwritten with rhino.mdb in the
                // executable's folder, so a value saved in the JSON never takes effect.
                Current.databaselocation = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\rhino.mdb";
            }
            else
            {
                // Without a settings file, every setting starts at its type's default.
                Current = new AppSettings();
                Current.databaselocation = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\rhino.mdb";
            }

        }

        public static void Save()
        {
            string json = Newtonsoft.Json.JsonConvert.SerializeObject(Current, Newtonsoft.Json.Formatting.Indented);
            // Overwrites the whole file with the current settings, indented for reading.
            File.WriteAllText("appsettings.json", json);
        }
    }

    /// <summary>
    /// Holds two double values, dds and dde, and a color string; the default constructor sets both
    /// to zero and the color to an empty string.
    /// </summary>
    public class cGPSPoint
    {
        private double _dds;
        private double _dde;
        private string _color;

        public double dds
        {
            get
            {
                return _dds;
            }
            set
            {
                _dds = value;
            }
        }

        public double dde
        {
            get
            {
                return _dde;
            }
            set
            {
                _dde = value;
            }
        }

        public string color
        {
            get
            {
                return _color;
            }
            set
            {
                _color = value;
            }
        }

        public cGPSPoint()
        {
            _dde = 0.0f;
            _dds = 0.0f;
            _color = "";
        }

        public cGPSPoint(double dds, double dde, string color)
        {
            _dde = dde;
            _dds = dds;
            _color = color;
        }
    }


}
