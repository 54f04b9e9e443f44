/*
 * Reads tabular files into a DataTable and writes a DataTable out as CSV, as KML placemarks, or as
 * a point shapefile with a WGS 84 projection file. The KML and shapefile exporters walk the
 * table's rows, skip rows missing either coordinate, and turn the rest into point features whose
 * attributes are every column's value as text. The KML exporter collects every feature first and
 * only then opens the output file, so a row that fails to convert stops the export before anything
 * is written. WriteProjectionFile is a separate call, and given the same path as the shapefile
 * export it puts the .prj beside the other shapefile files.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using ClosedXML.Excel;
using Ionic.Zip;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using NetTopologySuite.IO;
using PlantUml.Net;
using RestSharp;
using Sylvan.Data.Csv;
using Sylvan.Data.Excel;

namespace RhinoDatabase
{
    public static class CSVWriter
    {
        /// <summary>
        /// Overwrites any existing file (append is false) and writes UTF-8 with a byte order mark.
        /// The header row and every data row list the columns in the table's own column order, each
        /// field passed through EscapeCsv.
        /// </summary>
        public static void ExportDataTableToCsv(DataTable table, string filePath)
        {
            using (var writer = new StreamWriter(filePath, false, Encoding.UTF8))
            {
                // Write headers
                var headers = string.Join(",", table.Columns.Cast<DataColumn>().Select(col => EscapeCsv(col.ColumnName)));
                writer.WriteLine(headers);

                // Write values
                foreach (DataRow row in table.Rows)
                {
                    var values = table.Columns.Cast<DataColumn>()
                                        .Select(col =>
                                        {
                                            // DBNull becomes an empty field, so a null cell and an
                                            // empty string are written the same way.
                                            var value = row[col] == DBNull.Value ? "" : row[col].ToString();
                                            return EscapeCsv(value);
                                        });
                    writer.WriteLine(string.Join(",", values));
                }
            }
        }

        /// <summary>
        /// Quotes a field only when it has to. For example, say "hi", ok has its quotes doubled to
        /// say ""hi"", ok, and because it holds a comma it is then wrapped as "say ""hi"", ok". A
        /// plain value such as R12 comes back unchanged.
        /// </summary>
        private static string EscapeCsv(string value)
        {
            // The doubling must come before the wrapping, or the two wrapping quotes would be
            // doubled as well.
            if (value.Contains("\""))
                value = value.Replace("\"", "\"\"");

            if (value.Contains(",") || value.Contains("\"") || value.Contains("\n") || value.Contains("\r"))
                value = $"\"{value}\"";

            return value;
        }
    }

    public class cDataReader
    {
        /// <summary>
        /// The reader is chosen by the lowercased extension, so "DATA.CSV" and "data.csv" take the
        /// same branch. DataTable.Load builds the columns from the reader's schema.
        /// </summary>
        public System.Data.DataTable returnData(string location) //logic for reading different data based on format
        {
            System.Data.DataTable dt;
            switch (Path.GetExtension(location).ToLower())
            {
                // The .tsv, .csv and .txt branches and the default branch all call
                // CsvDataReader.Create with the same default options, so these files are read
                // identically.
                case ".tsv":
                    using (var reader = CsvDataReader.Create(location)) //Tab delim based file reader.
                    {
                        dt = new DataTable();
                        dt.Load(reader);
                    }
                    break;
                case ".csv":
                    using (var reader = CsvDataReader.Create(location)) //CSV based reader
                    {
                        dt = new DataTable();
                        dt.Load(reader);
                    }
                    break;
                case ".txt":
                    using (var reader = CsvDataReader.Create(location)) //CSV based reader
                    {
                        dt = new DataTable();
                        dt.Load(reader);
                    }
                    break;
                case ".xlsx":
                    using (var reader = ExcelDataReader.Create(location)) //Excel reader For .xlsx files
                    {
                        // The table takes the name of the worksheet the reader is on when loading
                        // starts.
                        dt = new DataTable(reader.WorksheetName);
                        dt.Load(reader);
                    }
                    break;
                case ".xls":
                    using (var reader = ExcelDataReader.Create(location)) //Excel reader For legacy .xls files
                    {
                        dt = new DataTable(reader.WorksheetName);
                        dt.Load(reader);
                    }
                    break;
                default:
                    using (var reader = CsvDataReader.Create(location)) //if all else is borked fail over to the CSVDataReader
                    {
                        dt = new DataTable();
                        dt.Load(reader);
                    }
                    break;
            }
            return dt;
        }
    }

    public class KMLWriter
    {
        /// <summary>
        /// Builds one point feature per usable row, names it from the optional rhino and date
        /// columns, and hands the whole list to WriteKml.
        /// </summary>
        public static void ExportDataTableToKml(DataTable table, string outputPath, string longitudeColumn, string latitudeColumn, 
                                                string rhinoColumn = null, string dateTimeColumn = null, bool reverseColumns = false)
        {
            // Both columns are checked before any row is read, so a wrong column name throws
            // before any output file is created.
            if (!table.Columns.Contains(longitudeColumn) || !table.Columns.Contains(latitudeColumn))
                throw new ArgumentException("Longitude or Latitude column not found.");

            var factory = new GeometryFactory();
            var features = new List<IFeature>();

            foreach (DataRow row in table.Rows)
            {
                //Continue      Go behind. Stop current iteration go to next loop element.
                //Break (loop)  Ends the entire loop and goes to a statement after the loop.
                if (row[longitudeColumn] == DBNull.Value || row[latitudeColumn] == DBNull.Value)
                    continue;

                double lon = Convert.ToDouble(row[longitudeColumn]);
                double lat = Convert.ToDouble(row[latitudeColumn]);

                var point = factory.CreatePoint(new Coordinate(lon, lat));

                var attributes = new AttributesTable();
                foreach (DataColumn col in table.Columns)
                {
                    // Every column, the coordinate columns included, is copied as text. DBNull
                    // turns into an empty string.
                    attributes.Add(col.ColumnName, row[col]?.ToString() ?? "");
                }


                Feature feature = new Feature(point, attributes);

            List<string> nameParts = new List<string>();
                    

                // A rhino column that is not in the table is ignored rather than reported.
                if(rhinoColumn != null && table.Columns.Contains(rhinoColumn))
                {
                    nameParts.Add(row[rhinoColumn]?.ToString());
                }

                // The date is not added again when it is the same column as the rhino column, nor
                // when the cell is empty.
                if (dateTimeColumn != null && table.Columns.Contains(dateTimeColumn) && dateTimeColumn != rhinoColumn && row[dateTimeColumn] != DBNull.Value)
                {
                    // A date cell that Convert.ToDateTime cannot read throws and ends the export.
                    nameParts.Add(Convert.ToDateTime(row[dateTimeColumn]).ToString("yyyy-MM-dd"));
                }

                if (reverseColumns)
                {
                    nameParts.Reverse();
                }

                // The parts are joined with " - ". For example, rhino R12 seen on 2023-05-01 gives
                // "R12 - 2023-05-01", or "2023-05-01 - R12" when reversed. With neither column the
                // name is empty. A column of the table's own named "name" keeps its value as the name.
                if (!feature.Attributes.Exists("name"))
                    feature.Attributes.Add("name", string.Join(" - ", nameParts));

                features.Add(feature);
            }

            // The date column's name is passed on so that WriteKml can find that attribute again
            // and emit a TimeStamp.
            WriteKml(features, outputPath, dateTimeColumn);
        }

        private static void WriteKml(IEnumerable<IFeature> features, string outputPath, string dateTimeColumn = null)
        {
            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true
            };

            using (XmlWriter writer = XmlWriter.Create(outputPath, settings))
            {
                writer.WriteStartDocument();
                // Elements after this one are written in the KML 2.2 namespace.
                writer.WriteStartElement("kml", "http://www.opengis.net/kml/2.2");
                writer.WriteStartElement("Document");

                foreach (var feature in features)
                {
                    var point = feature.Geometry as Point;
                    // Features without point geometry produce no placemark.
                    if (point == null) continue;

                    writer.WriteStartElement("Placemark");

                    // Name element
                    if (feature.Attributes.Exists("name"))
                        writer.WriteElementString("name", feature.Attributes["name"].ToString());

                    // TimeStamp element (if dateTimeColumn was provided)
                    if (dateTimeColumn != null && feature.Attributes.Exists(dateTimeColumn))
                    {
                        // The date is parsed again from its text attribute. ToUniversalTime treats
                        // a value of unspecified kind as local time, so 2023-05-01 10:00 read on a
                        // machine at UTC+2 is written as 2023-05-01T08:00:00Z.
                        if (DateTime.TryParse(feature.Attributes[dateTimeColumn]?.ToString(), out DateTime dateTime))
                        {
                            writer.WriteStartElement("TimeStamp");
                            writer.WriteElementString("when", dateTime.ToUniversalTime().ToString("yyyy-MM-ddTHH:mm:ssZ"));
                            writer.WriteEndElement();
                        }
                    }

                    // ExtendedData with other attributes
                    var attributeNames = feature.Attributes.GetNames();
                    if (attributeNames.Length > 0)
                    {
                        writer.WriteStartElement("ExtendedData");
                        foreach (var name in attributeNames)
                        {
                            if (name == "name") continue; // Already handled

                            writer.WriteStartElement("Data");
                            writer.WriteAttributeString("name", name);
                            writer.WriteElementString("value", feature.Attributes[name]?.ToString() ?? "");
                            writer.WriteEndElement();
                        }
                        writer.WriteEndElement();
                    }

                    // Point element
                    writer.WriteStartElement("Point");
                    // KML expects longitude first, then latitude, then altitude. The altitude is
                    // fixed at 0.
                    writer.WriteElementString("coordinates", $"{point.X},{point.Y},0");
                    writer.WriteEndElement();

                    writer.WriteEndElement(); // Placemark
                }

                writer.WriteEndElement(); // Document
                writer.WriteEndElement(); // kml
                writer.WriteEndDocument();
            }
        }

    }

    /// <summary>
    /// Holds status, timestamp, species and a list of sightings as plain settable properties. No
    /// logic is attached to it here.
    /// </summary>
    public class cResonseWrapper
    {
        public string status { get; set; }
        public string timestamp { get; set; }
        public string species { get; set; }
        public List<MelleNo.cSighting> data { get; set; }
    }


    public class ShapeFileExporter
    {
        /// <summary>
        /// Writes a fixed WGS 84 (EPSG 4326) definition, matching the SRID that
        /// ExportDataTableToShapefile gives its geometry factory.
        /// </summary>
        public static void WriteProjectionFile(string shapefilePath)
        {
            string wktContent = "GEOGCS[\"WGS 84\",\r\n    DATUM[\"WGS_1984\",\r\n        SPHEROID[\"WGS 84\",6378137,298.257223563,\r\n            AUTHORITY[\"EPSG\",\"7030\"]],\r\n        AUTHORITY[\"EPSG\",\"6326\"]],\r\n    PRIMEM[\"Greenwich\",0,\r\n        AUTHORITY[\"EPSG\",\"8901\"]],\r\n    UNIT[\"degree\",0.0174532925199433,\r\n        AUTHORITY[\"EPSG\",\"9122\"]],\r\n    AUTHORITY[\"EPSG\",\"4326\"]]";

            // For example, "out/sightings.shp" becomes "out/sightings.prj". A path with no
            // extension gets ".prj" appended.
            string prjPath = Path.ChangeExtension(shapefilePath, ".prj");

            File.WriteAllText(prjPath, wktContent);
        }

        /// <summary>
        /// Converts usable rows to points with text attributes whose keys fit within 10 characters,
        /// then writes the shapefile set from the given path.
        /// </summary>
        public static void ExportDataTableToShapefile(DataTable table, string shapefilePath, string longitudeColumnName, string latitudeColumnName)
        {
            if (!table.Columns.Contains(longitudeColumnName) || !table.Columns.Contains(latitudeColumnName))
                throw new ArgumentException("Longitude or latitude column not found.");

            // SRID 4326 marks the coordinates as WGS 84 longitude and latitude, the same system
            // written to the .prj file.
            var geometryFactory = new GeometryFactory(new PrecisionModel(), 4326);
            var features = new List<IFeature>();

            foreach (DataRow row in table.Rows)
            {
                if (row[longitudeColumnName] == DBNull.Value || row[latitudeColumnName] == DBNull.Value)
                    continue;

                double lon = Convert.ToDouble(row[longitudeColumnName]);
                double lat = Convert.ToDouble(row[latitudeColumnName]);
                var point = geometryFactory.CreatePoint(new Coordinate(lon, lat));

                var attributes = new AttributesTable();

                foreach (DataColumn col in table.Columns)
                {
                    string originalKey = col.ColumnName;
                    // Names of 10 characters or fewer are kept whole. Longer names are cut to
                    // their first 10 characters.
                    string shortKey = originalKey.Length > 10 ? originalKey.Substring(0, 10) : originalKey;

                    //ensure unique names since we have a limit on 10char colum names
                    int suffix = 1;
                    string baseKey = shortKey;
                    while (attributes.Exists(shortKey))
                    {
                        // For example, Observation_Date and Observation_Time both cut to
                        // Observatio. The first keeps it, and the second becomes Observat1. A
                        // third clash tries Observat1, finds it taken, and ends as Observat2. The
                        // base is cut to 8 characters so that a suffix still leaves the name
                        // short.
                        shortKey = baseKey.Substring(0, Math.Min(8, baseKey.Length)) + suffix.ToString();
                        suffix++;
                    }

                    // Each row runs the same columns in the same order, so every feature ends up
                    // with the same set of keys.
                    attributes.Add(shortKey, row[col]?.ToString() ?? "");
                }

                var feature = new Feature(point, attributes);
                features.Add(feature);
            }
            // The columns are taken from the first feature, so there must be one.
            if (features.Count == 0)
                throw new ArgumentException("No row has both a longitude and a latitude.");
            // Write to shapefile
            var writer = new ShapefileDataWriter(Path.ChangeExtension(shapefilePath, null), geometryFactory)
            {
                Header = ShapefileDataWriter.GetHeader(features[0], features.Count)
            };

            // Path.ChangeExtension with null strips the extension and gives the writer a base
            // name. GetHeader builds the attribute fields from the first feature alone, which
            // holds because every feature shares its keys.
            writer.Write(features);
        }
    }
}
