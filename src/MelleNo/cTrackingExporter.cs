/*
 * Exports rhino tracking positions to a file the user picks. The constructor shows a save dialog
 * and, if it is confirmed, builds one combined table with getTrackingData. It then writes that
 * table as an Excel worksheet, a shapefile with a projection file, or KML, depending on the chosen
 * extension. getTrackingData opens the configured database and looks up rhino names for the
 * current reserve and rhino type. It also reads per-rhino tracking rows, keyed by the numeric
 * names of the .db files under a trackingdata folder.
 */
using ClosedXML.Excel;
using RhinoDatabase;
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace MelleNo
{
    public class cTrackingExporter
    {
        private DataTable trackingData;
        /// <summary>
        /// Created in getTrackingData and used there for both the name lookup and the per-rhino
        /// tracking queries.
        /// </summary>
        private cDatabase data;
        /// <summary>
        /// When allDates is true, from and Until are ignored and no date range is passed to the
        /// database. Cancelling the dialog leaves trackingData unset and writes nothing.
        /// </summary>
        public cTrackingExporter(DateTime from,DateTime Until, bool allDates) 
        {
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Excel Workbook (*.xlsx)|*.xlsx|ESRI Shapefile (*.shp)|*.shp",
                DefaultExt = "xlsx",
                AddExtension = true
            };
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                trackingData = getTrackingData(from,Until,allDates);
                string filePath = saveFileDialog.FileName;
                // The extension is lower-cased so that a name such as "Track.XLSX" still reaches
                // the ".xlsx" case.
                string ext = Path.GetExtension(filePath).ToLower();
                switch (ext)
                {
                    case ".xlsx":
                        {
                          try
                            {
                                using (var workbook = new XLWorkbook())
                                {
                                    // The worksheet takes its columns and rows from the combined
                                    // table, including the RhinoName column added during
                                    // collection.
                                    workbook.Worksheets.Add(trackingData, "RhinoTrackingData");
                                    workbook.SaveAs(saveFileDialog.FileName);
                                }
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Unable to write to xlsx file. Make sure its not already open in excel");
                            }
                            break;
                        }

                    case ".shp":
                        {
                            try
                            {
                                ShapeFileExporter.ExportDataTableToShapefile(this.trackingData, filePath, "Longitude", "Latitude");
                                // The projection file is written only after the shapefile export
                                // returns without throwing.
                                ShapeFileExporter.WriteProjectionFile(filePath);
                            }
                            catch (ArgumentException ex)
                            {
                                // Argument errors from the shapefile exporter are shown with their
                                // own message.
                                MessageBox.Show(ex.Message);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Unable to write to shapefile. Make sure its not already open in a GIS applicaton");
                            }
                        
                            break;
                        }
                    case ".kml":
                        {
                            try
                            {
                                KMLWriter.ExportDataTableToKml(trackingData, filePath, "Longitude", "Latitude", "RhinoName", "SightingDate", false);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show("Unable to write to kml file. Make sure its not already open");
                            }
                            break;
                        }

                    default:
                        MessageBox.Show("Unsupported file type.");
                        break;

                }
            }
        }
       private DataTable getTrackingData(DateTime from, DateTime Until, bool allDates)
       {
            data = new cDatabase(GlobalVars.Current.databaselocation);
            DataTable dataTable = new DataTable();
            DataTable rhinoIds = data.getrhinoIDs(GlobalVars.Current.reserve, GlobalVars.Current.rhinotype);
        // Files are found under a trackingdata folder next to the executable, searched
        // recursively.
        string path = Directory.GetParent(Application.ExecutablePath)?.ToString() + "\\trackingdata";
        try
        {
             string[] filePaths = Directory.GetFiles(path, "*.db", SearchOption.AllDirectories);
             int? start = null, end = null;
                if (!allDates)
                {
                    // Unix seconds since 1970-01-01. For example, from = 1970-01-02 gives start =
                    // 86400.
                    start = (int)(from - new DateTime(1970, 1, 1)).TotalSeconds;
                    end = (int)(Until - new DateTime(1970, 1, 1)).TotalSeconds;
                }
                foreach (string filePath in filePaths)
                {
                    // Only files whose names parse as numbers are read, so "12.db" becomes rhino
                    // 12 and "notes.db" is skipped.
                    if (double.TryParse(Path.GetFileNameWithoutExtension(filePath), out _))
                    {
                        double rhinoID = Convert.ToDouble(Path.GetFileNameWithoutExtension(filePath));
                        DataTable rhinoTrackingData = data.getTrackingData(rhinoID, start, end);
                        // Yields null when the rhino ID is missing from the lookup table, leaving
                        // RhinoName empty for that rhino's rows.
                        string rhinoName = rhinoIds.AsEnumerable()
                            .Where(row => row.Field<int>("RhinoID") == Convert.ToInt32(rhinoID))
                            .Select(row => row.Field<string>("RhinoName"))
                            .FirstOrDefault();
                        rhinoTrackingData.Columns.Add("RhinoName", typeof(string));
                        if (rhinoTrackingData != null)
                        {
                            if (dataTable.Columns.Count == 0)
                            {
                                // The first rhino's table sets the combined schema. ImportRow then
                                // copies each later row by matching column names.
                                dataTable = rhinoTrackingData.Clone();
                            }

                            foreach (DataRow sourceRow in rhinoTrackingData.Rows)
                            {
                                sourceRow["RhinoName"] = rhinoName;

                                dataTable.ImportRow(sourceRow);
                            }
                        }
                    }
                }
               
            }
            catch (Exception ex)
            {

                throw;
            }
            // Renames the coordinate columns after all rows are merged, so every row ends up under
            // the same names.
            if (dataTable.Columns.Contains("lat")) { dataTable.Columns["lat"].ColumnName = "latitude"; };
            if (dataTable.Columns.Contains("lon")) { dataTable.Columns["lon"].ColumnName = "longitude"; };

            return dataTable;
        }
    }
}
