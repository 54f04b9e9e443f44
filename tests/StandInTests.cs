/*
 * Drives the program's import and export paths end to end. Sighting rows come from a tab-delimited
 * text file, a hand-built DataTable or an Excel sheet, and are grouped into sightings by
 * SightingID, with values such as sex, age, condition score and date normalised or blanked. A
 * DataTable of points is written to a shapefile, with its projection file, and read back. A park
 * polygon written as a shapefile then feeds sighting validation through the shared GlobalVars
 * settings, so that a sighting outside it is flagged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ClosedXML.Excel;
using MelleNo;
using RhinoDatabase;
using NetTopologySuite.Features;
using NetTopologySuite.Geometries;
using Xunit;

namespace MelleNo.Tests
{
    /// <summary>
    /// The imports and exports that run on the replaced outside libraries, driven through the
    /// program's own code.
    /// </summary>
    public class StandInTests
    {
        /// <summary>
        /// Each call makes a new folder named by a fresh GUID under the system temp path, so files
        /// written by one test can never clash with another's.
        /// </summary>
        private static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "rhinotest", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void TabFileImportGroupsRowsBySightingId()
        {
            // The file mixes good and bad input. Sighting 2 is split by a row with the non-numeric
            // ID X and by a blank line, and the expected two sightings show that both are skipped
            // and the two ID 2 rows still merge.
            string file = Path.Combine(TempDir(), "sightings.txt");
            File.WriteAllLines(file, new[]
            {
                "SightingID\tDate\tDDE\tDDS\tLocationName\tSource\tComment\tRhinoName\tSex\tAge\tConditionScore",
                "2\t2021-03-08\t31.5\t-24.2\tDam\tRanger\t\"with a\ttab\"\tBeta\tfemale\tc\t3",
                "1\t07/03/2021\tx\t-24.1\tRidge\tRanger\tnone\tAlpha\tmALE\tG\t4.0",
                "X\t2021-03-09\t31\t-24\tNowhere\tRanger\t\tGhost\tMale\tA\t3",
                "",
                "2\t2021-03-08\t31.5\t-24.2\tDam\tRanger\t\tGamma\tF\tA\t 3",
            });

            // No database file is prepared here, and the test expects the parse to need only the
            // text file.
            List<cSighting> sightings = new cDatabase("unused.mdb").sightingsfromtext(file);

            // Sighting 1 is expected first even though ID 2 comes first in the file.
            Assert.Equal(2, sightings.Count);
            cSighting first = sightings[0], second = sightings[1];
            Assert.Null(first.date);            // only yyyy-MM-dd is read
            Assert.Equal(0, first.dde);         // a bad DDE leaves it unset
            Assert.Equal(-24.1, first.dds);
            // The sex word is matched without regard to case and rewritten as Male.
            Assert.Equal("Male", first.rhinosatsighting[0].sex);
            // G is not taken as an age, so it is blanked rather than rejected with its row.
            Assert.Equal("", first.rhinosatsighting[0].age);
            // 4.0 is blanked in this import, while the DataTable import below keeps 2.5.
            Assert.Equal("", first.rhinosatsighting[0].conditionscore);
            Assert.Equal(new DateTime(2021, 3, 8), second.date);
            // The quoted field keeps its inner tab and loses its quotes, so the quotes stop the
            // tab from splitting the column.
            Assert.Equal("with a\ttab", second.comment);
            // The group size counts the two rows that share ID 2 (Beta and Gamma).
            Assert.Equal(2, second.groupsize);
            Assert.Equal(new[] { "Beta", "Gamma" }, second.rhinosatsighting.Select(r => r.importid));
            // Female is kept, but the single letter F in the text import becomes Unknown, unlike M
            // in the DataTable import below.
            Assert.Equal(new[] { "Female", "Unknown" }, second.rhinosatsighting.Select(r => r.sex));
            Assert.Equal(new[] { "C", "A" }, second.rhinosatsighting.Select(r => r.age));
            Assert.Equal(new[] { "3", "" }, second.rhinosatsighting.Select(r => r.conditionscore));
        }

        /// <summary>
        /// Builds an all-string table whose column names are the ones sightingsfromDataTable reads;
        /// each row array must give all eleven values in this column order.
        /// </summary>
        private static DataTable RawSightings(params string[][] rows)
        {
            var table = new DataTable();
            foreach (string c in new[] { "SightingID", "SightingDate", "Latitude", "Longitude", "LocationName", "Source", "Comment", "RhinoName", "Sex", "Age", "ConditionScore" })
                table.Columns.Add(c, typeof(string));
            foreach (string[] r in rows)
                table.Rows.Add(r);
            return table;
        }

        [Fact]
        public void RawDataTableGroupsByIdWhereverTheRowsStand()
        {
            // Sighting 7 is split by a row for sighting 8, and its second row leaves the date,
            // latitude, location and comment blank.
            DataTable table = RawSightings(
                new[] { "7", "07/03/2021", "-24.5", "31.2", "Dam", "Ranger", "first", "Alpha", "M", "b", "2.5" },
                new[] { "8", "not a date", "-24.6", "31.3", "Ridge", "Pilot", "", "Beta", "female", "E", "5" },
                new[] { "7", "", "", "31.4", "", "", "", "Gamma", "unknown", "x", "6" });

            List<cSighting> sightings = new cDatabase("unused.mdb").sightingsfromDataTable(table);

            Assert.Equal(2, sightings.Count);
            cSighting seven = sightings[0];
            Assert.Equal(new DateTime(2021, 3, 7), seven.date);   // day first; a blank date keeps the earlier one
            Assert.Equal(-24.5, seven.dds);                         // a blank latitude keeps the earlier one
            // A later non-blank longitude, 31.4, replaces the earlier 31.2, while blank cells
            // leave earlier values alone.
            Assert.Equal(31.4, seven.dde);
            Assert.Equal("Dam", seven.location);
            Assert.Equal("first", seven.comment);
            Assert.Equal(2, seven.groupsize);
            Assert.Equal(new[] { "Male", "Unknown" }, seven.rhinosatsighting.Select(r => r.sex));
            // Age b is upper-cased to B, while x is blanked.
            Assert.Equal(new[] { "B", "" }, seven.rhinosatsighting.Select(r => r.age));
            // 2.5 is kept as text and 6 is blanked.
            Assert.Equal(new[] { "2.5", "" }, seven.rhinosatsighting.Select(r => r.conditionscore));
            Assert.Null(sightings[1].date);   // an unreadable date
            Assert.Equal("Female", sightings[1].rhinosatsighting[0].sex);
        }

        [Fact]
        public void ExcelSheetIsReadWithItsFirstRowAsColumnNames()
        {
            // The sheet has a header row and two data rows for the same SightingID. The first row
            // gives a real date cell and numbers, the second gives only the ID, a text date and a
            // rhino name.
            string file = Path.Combine(TempDir(), "raw.xlsx");
            using (var book = new XLWorkbook())
            {
                IXLWorksheet sheet = book.Worksheets.Add("Patrol");
                string[] head = { "SightingID", "SightingDate", "Latitude", "Longitude", "LocationName", "Source", "Comment", "RhinoName", "Sex", "Age", "ConditionScore" };
                for (int c = 0; c < head.Length; c++) sheet.Cell(1, c + 1).Value = head[c];
                sheet.Cell(2, 1).Value = 12;
                sheet.Cell(2, 2).Value = new DateTime(2022, 5, 4);
                sheet.Cell(2, 3).Value = -24.25;
                sheet.Cell(2, 4).Value = 31.75;
                sheet.Cell(2, 5).Value = "Dam";
                sheet.Cell(2, 8).Value = "Alpha";
                sheet.Cell(2, 9).Value = "Female";
                sheet.Cell(2, 11).Value = 3.5;
                sheet.Cell(3, 1).Value = 12;
                sheet.Cell(3, 2).Value = "2022-05-04";
                sheet.Cell(3, 8).Value = "Beta";
                book.SaveAs(file);
            }

            // The first sheet's name becomes the table name and its first row the column names.
            DataTable table = new cDataReader().returnData(file);

            Assert.Equal("Patrol", table.TableName);
            Assert.Equal(11, table.Columns.Count);
            Assert.Equal(2, table.Rows.Count);
            // A cell never written comes back as DBNull.
            Assert.Equal(DBNull.Value, table.Rows[0]["Comment"]);
            List<cSighting> sightings = new cDatabase("unused.mdb").sightingsfromDataTable(table);
            Assert.Single(sightings);
            // The real date cell and the text date 2022-05-04 agree, so merging the rows gives one
            // date.
            Assert.Equal(new DateTime(2022, 5, 4), sightings[0].date);
            Assert.Equal(-24.25, sightings[0].dds);
            Assert.Equal(31.75, sightings[0].dde);
            Assert.Equal(new[] { "Alpha", "Beta" }, sightings[0].rhinosatsighting.Select(r => r.importid));
            // The numeric cell 3.5 ends up as the string 3.5.
            Assert.Equal("3.5", sightings[0].rhinosatsighting[0].conditionscore);
        }

        [Fact]
        public void ShapefileExportWritesEachPointWithItsColumns()
        {
            var table = new DataTable();
            table.Columns.Add("RhinoName");
            table.Columns.Add("observation_date");
            table.Columns.Add("observation_time");
            table.Columns.Add("Latitude", typeof(double));
            table.Columns.Add("Longitude", typeof(double));
            // Beta has no latitude, so only Alpha and Gamma can become points.
            table.Rows.Add("Alpha", "2021-03-07", "06:30", -24.5, 31.25);
            table.Rows.Add("Beta", "2021-03-08", "17:05", DBNull.Value, 31.5);
            table.Rows.Add("Gamma", "2021-03-09", "12:00", -24.75, 31.75);
            string shp = Path.Combine(TempDir(), "sightings.shp");

            // The longitude column is passed before the latitude column, giving X then Y.
            ShapeFileExporter.ExportDataTableToShapefile(table, shp, "Longitude", "Latitude");
            // The projection file is written alongside the .shp and must name WGS 84.
            ShapeFileExporter.WriteProjectionFile(shp);

            Assert.True(File.Exists(Path.ChangeExtension(shp, ".shx")));
            Assert.Contains("WGS 84", File.ReadAllText(Path.ChangeExtension(shp, ".prj")));
            var features = NetTopologySuite.IO.Esri.Shapefile.ReadAllFeatures(shp, null);
            Assert.Equal(2, features.Length);                       // the row without a latitude is left out
            Assert.Equal(31.75, features[1].Geometry.Coordinate.X);
            Assert.Equal(-24.75, features[1].Geometry.Coordinate.Y);
            Assert.Equal("Gamma", features[1].Attributes["RhinoName"]);
            // dBase field names hold at most ten characters, so observation_date is cut to
            // observatio, and observation_time, which would cut to the same name, is expected as
            // observat1.
            Assert.Equal("2021-03-09", features[1].Attributes["observatio"]);
            Assert.Equal("12:00", features[1].Attributes["observat1"]);

            // Without a row that has both coordinates there is nothing to write, and it says so.
            table.Rows.RemoveAt(2);
            // Index 2 is removed before index 0 so that the first removal does not shift Gamma's
            // position. Only Beta, without a latitude, is left.
            table.Rows.RemoveAt(0);
            var refused = Assert.Throws<ArgumentException>(() => ShapeFileExporter.ExportDataTableToShapefile(table, Path.Combine(TempDir(), "none.shp"), "Longitude", "Latitude"));
            Assert.Equal("No row has both a longitude and a latitude.", refused.Message);
        }

        [Fact]
        public void ShapefileBoundaryFlagsOnlySightingsOutsideThePark()
        {
            TestDb.Fresh();
            string shp = Path.Combine(TempDir(), "park.shp");
            // The ring spans longitude 31.0 to 31.5 and latitude -24.5 to -24.0, and repeats its
            // first point to close it.
            var park = new GeometryFactory().CreatePolygon(new[] {
                new Coordinate(31.0, -24.5), new Coordinate(31.0, -24.0), new Coordinate(31.5, -24.0),
                new Coordinate(31.5, -24.5), new Coordinate(31.0, -24.5) });
            NetTopologySuite.IO.Esri.Shapefile.WriteAllFeatures(
                new[] { new Feature(park, new AttributesTable { { "name", "park" } }) }, shp, null, null);
            // Both globals must be set for validation to test against the park file.
            GlobalVars.Current.validshapefile = true;
            GlobalVars.Current.shapefileloc = shp;
            var sightings = new List<cSighting>();
            // At latitude -24.25, longitude 31.25 falls inside the park and 31.75 outside it.
            foreach (double lon in new[] { 31.25, 31.75 })
            {
                var s = new cSighting { date = new DateTime(2021, 3, 7), location = "Dam", dde = lon, dds = -24.25 };
                s.addrhino(new cRhinoSighting { importid = "Nobody", sex = "Male", age = "A" });
                s.groupsize = 1;
                sightings.Add(s);
            }

            // The finally block turns boundary checking off again even if an assertion fails, so
            // later tests do not validate against this park.
            try
            {
                using (var form = new frmSighting(sightings, "test", "Black"))
                {
                    TestDb.Call(form, "validatesightings");
                    string[] lines = TestDb.Get<ListBox>(form, "lbValidation").Items.Cast<string>().ToArray();
                    // Validation lines are numbered from 1 in list order, so Sighting : 1 is the
                    // inside point and must carry no park message.
                    Assert.DoesNotContain(lines, l => l.StartsWith("Sighting : 1 ") && l.Contains("outside of park"));
                    Assert.Contains(lines, l => l.StartsWith("Sighting : 2 ") && l.Contains("Sighting outside of park"));
                }
            }
            finally
            {
                GlobalVars.Current.validshapefile = false;
            }
        }
    }
}
